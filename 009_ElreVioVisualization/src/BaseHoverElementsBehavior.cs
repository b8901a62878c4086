/*
 * Base for the element shown while the mouse hovers over a control: subclasses build that element,
 * and a shared helper deletes hover shapes from a screen document. The delete runs with the
 * document's history, modified and event sink services paused, and those services are then resumed
 * from the states saved when pausing.
 */
using Nevron.Diagram;
using Nevron.Dom;
using Owen.ExternalInterfaces;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Объект отображения, показываемый при наведении мыши.
    /// </summary>
    internal abstract class BaseHoverElementsBehavior
    {
        /// <summary>
        /// Создает объект, который будет показываться при наведении мыши.
        /// </summary>
        /// <param name="doc">Документ элемента.</param>
        /// <param name="element">Родительский элемент</param>
        internal abstract BaseElement CreateHoverElement(ScreenDrawingDocument doc, ControlElement element);

        internal static void RemoveHoverElements(ScreenDrawingDocument doc, ICollection shapes)
        {
            var servicesToPause = new INService[]
            {
                    doc.HistoryService,
                    doc.GetServiceOfType(typeof(ModifiedService)),
                    doc.EventSinkService,
            };

            // The states returned here must be handed back to ResumeServices, so the pair encloses
            // the delete.
            var states = servicesToPause.PauseServices();
            var batch = new Nevron.Diagram.Batches.NBatchDelete(doc, new NNodeList(shapes));
            // Delete runs only when the batch allows it. If it does not, nothing is removed, but
            // the services are still resumed.
            if (batch.CanDelete(false))
            {
                batch.Delete(false);
            }

            servicesToPause.ResumeServices(states);
        }
    }
}
