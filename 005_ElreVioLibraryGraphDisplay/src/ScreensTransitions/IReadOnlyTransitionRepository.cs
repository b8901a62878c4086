/*
 * Splits transition storage into two layers. The read-only view exposes plain transitions,
 * by-variable transitions and per-screen lookups. The writable repository extends it with single
 * and bulk add and remove.
 */
using ElreVio.GraphicInterfaces;
using System;
using System.Collections.Generic;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions
{
    public interface IReadOnlyTransitionRepository
    {
        IEnumerable<ITransition> ScreensTransitions { get; }
        IEnumerable<ITransitionByVariable> ScreensTransitionByVariables { get; }

        /// <summary>
        /// A screen's transitions can be looked up either by the screen object or by its Guid.
        /// </summary>
        IEnumerable<ITransition> GetTransitionsForScreen(IGraphicScreen screen);
        IEnumerable<ITransition> GetTransitionsForScreen(Guid screenId);
    }

    public interface ITransitionsRepository : IReadOnlyTransitionRepository
    {
        void Add(ITransition transition);
        void Add(IEnumerable<ITransition> transitions);
        void Remove(ITransition transition);
        void Remove(IEnumerable<ITransition> transitions);
        /// <summary>
        /// Removal for a whole screen takes only the screen object, not a Guid.
        /// </summary>
        void RemoveTransitionsForScreen(IGraphicScreen screen);
    }
}
