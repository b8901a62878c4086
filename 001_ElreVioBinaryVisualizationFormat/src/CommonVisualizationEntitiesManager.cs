/*
 * Holds the numeric ids that the binary visualization uses for screens, variables, screen
 * transitions, action groups and dynamic string groups, keyed by model objects or Guids.
 * AssignIdsToVisualizationEntities fills the screen and variable tables from one shared id
 * generator. It must run before any screen or variable lookup, because those two tables are null
 * until then. Callers register action group, string group and transition ids through the Add
 * methods, and other formatters read them back later. Variable lookups also report whether the
 * merged binding is read-write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat
{
    /// <summary>
    /// Manages shared visualization entities across screens and devices
    /// </summary>
    public class CommonVisualizationEntitiesManager : ICommonVisualizationEntitiesManager
    {
        private readonly IVariableSelector _selector;

        /// <summary>
        /// This is a lazy sequence. Each enumeration re-runs the binding scan and repeats every
        /// selector lookup.
        /// </summary>
        public IEnumerable<IVariable> VariablesInUse { get; private set; }

        private readonly Dictionary<Guid, ushort> _transitionToVid = new Dictionary<Guid, ushort>();
        private readonly Dictionary<int, ushort> _themesToVid = new Dictionary<int, ushort>();
        private readonly Dictionary<IActionGroup, ushort> _actionGroupToVid = new Dictionary<IActionGroup, ushort>();
        private readonly Dictionary<IDynamicStringGroup, ushort> _stringGroupToVid = new Dictionary<IDynamicStringGroup, ushort>();
        /// <summary>
        /// Pairs each variable's id with its read-write flag. It stays null until
        /// AssignIdsToVisualizationEntities runs.
        /// </summary>
        private Dictionary<Guid, (ushort id, bool isReadWrite)> _varIdTable;
        private Dictionary<Guid, ushort> _screensToVid;


        /// <summary>
        /// Uses the dictionary indexer, so an unknown Guid throws KeyNotFoundException instead of
        /// returning a default id.
        /// </summary>
        public ushort GetVariableId(Guid guid) => _varIdTable[guid].id;

        public bool IsVariableReadWrite(Guid guid)
        {
            return _varIdTable[guid].isReadWrite;
        }

        public ushort GetScreenId(Guid guid) => _screensToVid[guid];

        public ushort GetThemeId(int id) => _themesToVid[id];
        public ushort GetTransitionForScreen(Guid guid) => _transitionToVid[guid];

        public CommonVisualizationEntitiesManager(IVariableSelector selector)
        {
            _selector = selector ?? throw new ArgumentNullException(nameof(selector));
        }

        /// <summary>
        /// Registering the same group again overwrites the earlier id without error.
        /// </summary>
        public void AddActionGroupWithId(IActionGroup group, ushort id)
        {
            _actionGroupToVid[group] = id;
        }

        public ushort GetActionGroupId(IActionGroup group)
        {
            if (!_actionGroupToVid.ContainsKey(group))
                throw new ArgumentException($"{group}");
            return _actionGroupToVid[group];
        }

        public ushort GetStringGroupId(IDynamicStringGroup group)
        {
            if (!_stringGroupToVid.ContainsKey(group))
                throw new ArgumentException($"{group}");
            return _stringGroupToVid[group];
        }


        public void AddStringGroupWithId(IDynamicStringGroup group, ushort id)
        {
            _stringGroupToVid[group] = id;
        }

        /// <summary>
        /// Keyed by the screen's Id, which is the same Guid GetTransitionForScreen looks up. A
        /// second call for the same screen replaces the id.
        /// </summary>
        public void AddIdForScreensTransitions(IGraphicScreen transition, ushort id)
        {
            _transitionToVid[transition.Id] = id;
        }

        // сортировка должна быть такой,
        // чтобы после выделения памяти std/long указатель был кратен 4м
        // а после выделении памяти под std_array был кратен 2м
        private IEnumerable<IVariable> SortVariablesBySizeInDescendingOrder(IEnumerable<IVariable> variableDescriptors)
        {
            var stdArr = new List<IVariable>();
            var intArr = new List<IVariable>();
            var arrayArr = new List<IVariable>();

            foreach (var variableDescriptor in variableDescriptors)
            {
                switch (variableDescriptor.Type)
                {
                    case VariableType.StdInt:
                        intArr.Add(variableDescriptor);
                        break;
                    case VariableType.StdArray:
                        arrayArr.Add(variableDescriptor);
                        break;
                    case VariableType.StdFloat:
                    case VariableType.String:
                        stdArr.Add(variableDescriptor);
                        break;
                    case VariableType.Raw: break;
                }
            }

            stdArr.AddRange(arrayArr);
            stdArr.AddRange(intArr);

            return stdArr;
        }

        public void AssignIdsToVisualizationEntities(IEnumerable<IGraphicScreen> screens, 
            ITheme globalStyle, 
            IIdGenerator idGenerator)
        {
            var screensList = screens.ToList();
            // Screen ids are drawn first, in list order. With a fresh generator, three screens get
            // 1, 2 and 3. ToDictionary throws if two screens share an Id.
            _screensToVid = screensList.ToDictionary(s => s.Id, a => idGenerator.GetNextId());
            VariablesInUse = screensList.SelectAllBindedVariables().Select(v => v.WithVariable(_selector.GetVariableById(v.Id)));
            // Enumerating VariablesInUse here draws the variable ids next, continuing after the
            // screen ids (4, 5, … in the example above). The read-write flag comes from the
            // binding merge, where any read-write binding wins.
            _varIdTable =
                VariablesInUse
                .Select(v => v)
                .ToDictionary(v => v.Id, v => (idGenerator.GetNextId(), v.IsReadWrite));
        }

    }
}
