/*
 * Converts controls, screen nodes and group nodes to and from strings, one kind at a time: each
 * Deserialize method pairs with the Serialize overload for the same element type.
 */
using System.Collections.Generic;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.Tree.Models;

namespace ElreVio.LibraryGraphDisplay.Persistency
{
    public interface IPersistencyModelSerializer
    {
        IEnumerable<ControlModel> DeserializeControls(string data);

        IEnumerable<ScreenNode> DeserializeScreens(string data);

        IEnumerable<GroupNode> DeserializeGroups(string data);

        string Serialize(IEnumerable<ControlModel> controls);

        string Serialize(IEnumerable<ScreenNode> screens);

        string Serialize(IEnumerable<GroupNode> groupsEnumerable);
    }
}
