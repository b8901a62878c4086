// Stand-in for the IDE SDK's error of a visualization that cannot be built.
using System;

namespace Owen.ProgrammableRelay.Exceptions
{
    public class VisualizationCompilationException : Exception
    {
        public VisualizationCompilationException(string message) : base(message)
        {
        }

        public VisualizationCompilationException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
