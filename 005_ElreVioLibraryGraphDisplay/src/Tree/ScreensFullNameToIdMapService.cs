/*
 * Translates between screen full names and screen ids through the visualization root, and reports
 * each failed lookup as InvalidOperationException.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Properties;
using System;
using System.Linq;

namespace ElreVio.LibraryGraphDisplay.Tree
{
    internal class ScreensFullNameToIdMapService : IScreensFullNameToIdMapService
    {
        private readonly IVisualizationRoot _visualizationRoot;

        public ScreensFullNameToIdMapService(IVisualizationRoot visualizationRoot)
        {
            _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
        }

        public Guid GetScreenCurrentSessionIdByName(string name)
        {
            // The string == comparison makes matching exact and case-sensitive. If several screens
            // share a name, the first one in ScreenNodes wins.
            var screenNode = _visualizationRoot.ScreenNodes.FirstOrDefault(n => n.FullName == name);

            if (screenNode == null)
            {
                throw new InvalidOperationException(string.Format(Resources.ErrorScreenWithNameNotFound, name));
            }

            return screenNode.Id;
        }

        public string GetScreenNameById(Guid screenId)
        {
            try
            {
                // A null name counts as a failure. Any exception from the lookup, including that
                // one, is rethrown as InvalidOperationException with the same message and the
                // original as inner exception.
                return _visualizationRoot.GetScreenNameById(screenId) ?? throw new InvalidOperationException("");
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(e.Message, e);
            }
        }
    }
}
