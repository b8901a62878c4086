/*
 * Looks up a drawing's modified-notification service once and caches it, so a tool pauses and
 * resumes the same instance. A null drawing or a missing service throws.
 */
using System;
using Nevron.Diagram;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization
{
    sealed class ModifiedServiceProxy
    {
        ModifiedService _service;
        internal ModifiedService GetService(NDrawingDocument drawing)
        {
            // Once cached, the drawing argument is ignored and the first service is returned.
            if (_service is not null)
                return _service;

            if (drawing is null)
                throw new ArgumentNullException(nameof(drawing));
            _service = drawing.GetServiceOfType(typeof(ModifiedService)) as ModifiedService;
            if (_service is null)
                throw new NotSupportedException(Properties.Resources.String33);
            return _service;
        }
    }
}
