/*
 * Hands out 16-bit ids for screens, screen transitions, themes, variables, action groups and
 * dynamic string groups, and reports which variables are in use and whether one is read-write. Ids
 * are either assigned in bulk with an id generator or registered one at a time through the Add
 * methods.
 */
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using System;
using System.Collections.Generic;

namespace ElreVio.BinaryVisualizationFormat
{
    public interface ICommonVisualizationEntitiesManager
    {
        ushort GetTransitionForScreen(Guid guid);

        ushort GetScreenId(Guid guid);

        ushort GetThemeId(int id);

        ushort GetVariableId(Guid guid);

        bool IsVariableReadWrite(Guid guid);

        IEnumerable<IVariable> VariablesInUse { get; }

        void AssignIdsToVisualizationEntities(IEnumerable<IGraphicScreen> screens, ITheme globalStyle, IIdGenerator idGenerator);
        void AddActionGroupWithId(IActionGroup group, UInt16 id);
        UInt16 GetActionGroupId(IActionGroup group);
        ushort GetStringGroupId(IDynamicStringGroup group);
        void AddStringGroupWithId(IDynamicStringGroup group, ushort id);
        void AddIdForScreensTransitions(IGraphicScreen screen, ushort id);
    }
}
