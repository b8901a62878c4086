using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Persistency.Converters;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;

namespace ElreVio.LibraryGraphDisplay.Persistency.Transitions
{
    /// <summary>
    /// A transition by variable as saved: the full names of its screens and its variable.
    /// </summary>
    public class PersistenceTransition
    {
        public string SourceScreen { get; set; }

        public string TargetScreen { get; set; }

        public object Variable { get; set; }
    }

    /// <summary>
    /// Saves and reads the screens' transitions by variable (a button's transition actions are saved with
    /// its actions).
    /// </summary>
    internal sealed class PersistencyTransitionsSerializer
    {
        public IEnumerable<PersistenceTransition> Serialize(IEnumerable<IGraphicScreen> screens, IPersistenceTypeConverter converter)
            => screens.SelectMany(s => s.Transitions).OfType<ITransitionByVariable>().Select(t => new PersistenceTransition
            {
                SourceScreen = t.Source.FullName,
                TargetScreen = t.Target.FullName,
                Variable = converter.ConvertToPersistanceType(t.Variable),
            });

        public IEnumerable<ITransition> Deserialize(IEnumerable<PersistenceTransition> transitions, IPersistenceTypeConverter converter, ScreenNamesMapper mapper)
            => transitions.Select(t => new TransitionByVariable((IVariable)converter.ConvertToModelType(t.Variable, mapper),
                mapper.GetScreenByFullName(t.SourceScreen), mapper.GetScreenByFullName(t.TargetScreen))).ToList();
    }
}
