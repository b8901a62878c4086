/*
 * Represents a transition from a source screen to a target screen tied to a variable. The
 * constructor rejects null arguments, and each instance receives its own fresh Guid, so identical
 * screen pairs still get distinct ids. The variable can be reassigned while both screens stay
 * fixed.
 */
using System;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions
{
    internal class TransitionByVariable : ITransitionByVariable
    {
        public TransitionByVariable(IVariable variable, IGraphicScreen source, IGraphicScreen target)
        {
            Variable = variable ?? throw new ArgumentNullException(nameof(variable));
            Source = source ?? throw new ArgumentNullException(nameof(source));
            Target = target ?? throw new ArgumentNullException(nameof(target));
        }
        
        public IVariable Variable { get; set; }
        public IGraphicScreen Source { get; }
        public IGraphicScreen Target { get; }
        public Guid Id { get; } = Guid.NewGuid();

        public override string ToString()
        {
            try
            {
                // If reading a FullName throws InvalidOperationException, the label falls back to
                // the screens' titles.
                return $@"{Resources.Screen} ""{Source.FullName}"" -> {Resources.TransitionToScreen} ""{Target.FullName}""";
            }
            catch (InvalidOperationException)
            {
                return $@"{Resources.Screen} ""{Source.Title}"" -> {Resources.TransitionToScreen} ""{Target.Title}""";
            }
        }
    }
}
