using System;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.DeviceActions;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;

namespace ElreVio.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Saves a device button's actions: a transition with its screens' full names, a variable action with
    /// its variable. Opened, a transition action is a transition of its screen again.
    /// </summary>
    internal sealed class ActionGroupsConverter : IPersistenceTypeConverter
    {
        private readonly IVariableSelector _selector;
        private readonly TransitionsRepository _transitions;

        public ActionGroupsConverter(IVariableSelector selector, TransitionsRepository transitions)
        {
            _selector = selector ?? throw new ArgumentNullException(nameof(selector));
            _transitions = transitions ?? throw new ArgumentNullException(nameof(transitions));
        }

        public bool CanConvert(object modelObject) => modelObject is ActionGroup;

        public bool CanConvertBack(object persistanceObject) => persistanceObject is PersistenceAction[];

        /// <summary>
        /// A transition is saved by its screens' full names, not their ids; an action without a
        /// variable saves Variable as null.
        /// </summary>
        public object ConvertToPersistanceType(object modelObject) => ((ActionGroup)modelObject).Actions.Select(a => new PersistenceAction
        {
            Type = a.Type,
            Variable = a is IActionWithVariable v ? new PersistenceVariable(v.Variable.Id, v.Variable.Name, v.Variable.Type.ToString(), v.Variable.GetType().ToString()) : null,
            SourceScreen = (a as ITransition)?.Source.FullName,
            TargetScreen = (a as ITransition)?.Target.FullName,
        }).ToArray();

        /// <summary>
        /// Screen names turn back into ids through screenNamesMapper; the target's id is passed
        /// before the source's.
        /// </summary>
        public object ConvertToModelType(object persistanceObject, ScreenNamesMapper screenNamesMapper)
            => new ActionGroup(((PersistenceAction[])persistanceObject).Select(a => a.Type == ActionType.ScreenTransition
                ? AddTransition(new DeviceActionWithScreenTransition(screenNamesMapper.GetScreenByFullName(a.TargetScreen).Id, screenNamesMapper.GetScreenByFullName(a.SourceScreen).Id))
                : new DeviceActionWithVariable(a.Variable.Id, a.Type, _selector.GetVariableById(a.Variable.Id))));

        /// <summary>
        /// The repository gets the same object the group holds, so a later removal of the
        /// transition can also find it among the group's actions.
        /// </summary>
        private IAction AddTransition(DeviceActionWithScreenTransition transition)
        {
            _transitions.Add(transition);
            return transition;
        }
    }

    public sealed class PersistenceAction
    {
        public ActionType Type { get; set; }

        public PersistenceVariable Variable { get; set; }

        public string SourceScreen { get; set; }

        public string TargetScreen { get; set; }
    }
}
