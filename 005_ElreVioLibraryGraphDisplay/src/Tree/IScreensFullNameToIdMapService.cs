/*
 * Maps screen Guids to names and names back to Guids.
 */
using System;

namespace ElreVio.LibraryGraphDisplay.Tree
{
    public interface IScreensFullNameToIdMapService
    {
        string GetScreenNameById(Guid screenId);
        /// <summary>
        /// The Guid found by name is a current-session id.
        /// </summary>
        Guid GetScreenCurrentSessionIdByName(string name);
    }
}
