/*
 * Keeps every transition in one in-memory list, with no duplicate checks on add. Queries return
 * lazy views over that live list, so callers must snapshot them before changing the repository.
 * Removal matches items by Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions
{
    internal class TransitionsRepository : ITransitionsRepository
    {
        public IEnumerable<ITransition> ScreensTransitions => _allTransitions;
        public IEnumerable<ITransitionByVariable> ScreensTransitionByVariables => _allTransitions.OfType<ITransitionByVariable>();

        public void Add(ITransition transition)
        {
            _allTransitions.Add(transition);
        }

        public void Add(IEnumerable<ITransition> transitions)
        {
            _allTransitions.AddRange(transitions);
        }

        public IEnumerable<ITransition> GetTransitionsForScreen(IGraphicScreen screen)
        {
            // Matches by reference, whereas the Guid overload below matches any screen object
            // carrying the same Id.
            return _allTransitions.Where(t => t.Source == screen);
        }

        public IEnumerable<ITransition> GetTransitionsForScreen(Guid screenId)
        {
            return _allTransitions.Where(t => t.Source.Id == screenId);
        }

        public void Remove(ITransition transition)
        {
            // Only the first equal entry is removed, while the overload below removes every
            // occurrence.
            _allTransitions.Remove(transition);
        }

        public void Remove(IEnumerable<ITransition> transitions)
        {
            // Any item in transitions that is not stored is ignored.
            _allTransitions.RemoveAll(each => transitions.Contains(each));
        }

        public void RemoveTransitionsForScreen(IGraphicScreen screen)
        {
            // ToList materializes the lazy query before RemoveAll changes the list it reads.
            var currentTransitions = GetTransitionsForScreen(screen).ToList();
            _allTransitions.RemoveAll(t => currentTransitions.Contains(t));
        }

        private readonly List<ITransition> _allTransitions = new List<ITransition>();
    }
}
