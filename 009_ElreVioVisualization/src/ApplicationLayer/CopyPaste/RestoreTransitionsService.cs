/*
 * Rebinds the target screens of pasted transitions and returns only those it could rebind. A
 * transition whose screen was copied with it is pointed at that copy, found through the old-to-new
 * id map. A transition whose screen already exists in the project is pointed at the project's
 * screen. Any other transition is left out of the result. Transitions are changed in place. Every
 * input transition, kept or not, gets the host's empty variable descriptor when its condition is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.ApplicationLayer.CopyPaste;

internal class RestoreTransitionsService
{
    readonly IHostContract _host;
    readonly Dictionary<Guid, ScreenDevice> _projectScreens;


    public RestoreTransitionsService(IEnumerable<ScreenDevice> projectScreens, IHostContract host)
    {
        if (projectScreens == null)
            throw new ArgumentNullException(nameof(projectScreens));

        _host = host;
        // Keys the project screens by UniqueId for lookup in Restore; ToDictionary throws if two
        // screens share an id.
        _projectScreens = projectScreens.ToDictionary(item => item.UniqueId, item => item);
    }


    public IEnumerable<TransitionToScreen> Restore(
        IEnumerable<TransitionToScreen> listTransitions,
        IEnumerable<ScreenDevice> copingScreens,
        Dictionary<Guid,Guid> oldScreensIdToNew)
    {
        var validListTransitions = new List<TransitionToScreen>();
        // Materialized once, because the copies are searched again for each transition.
        var copingScreensList = copingScreens.ToList();

        foreach (var transition in listTransitions)
        {
            // Throws when the transition's screen value is not a ScreenDevice, for example when it
            // holds a variable descriptor.
            var oldScreen = transition.NumberScreen.Value as ScreenDevice
                ?? throw new InvalidOperationException();
            if (oldScreensIdToNew.ContainsKey(oldScreen.UniqueId))
            {
                // The mapped id must match exactly one copy: none gives InvalidOperationException
                // from the ?? throw, and more than one gives an exception from SingleOrDefault.
                var newScreen = copingScreensList.SingleOrDefault(
                    item => item.UniqueId.Equals(oldScreensIdToNew[oldScreen.UniqueId]))
                    ?? throw new InvalidOperationException();
                transition.NumberScreen.SetValue(newScreen, false);
                validListTransitions.Add(transition);
                
            }
            else if (_projectScreens.ContainsKey(oldScreen.UniqueId))
            {
                var newScreen = _projectScreens[oldScreen.UniqueId];
                transition.NumberScreen.SetValue(newScreen, false);
                validListTransitions.Add(transition);
            }

            // Runs for every transition, including those dropped from the result above.
            var condition = transition.Condition;
            if (condition.Value is null)
            {
                condition.Value = _host.EmptyVariableDescriptor;
            }
        }

        return validListTransitions;
    }
}
