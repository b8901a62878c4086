// Stand-in for Nevron's controller of a view: its tools and the mouse.
using System.Collections.Generic;

namespace Nevron.Diagram.WinForm
{
    public class NController
    {
        public NMouseInfo MouseInfo { get; } = new NMouseInfo();

        public List<NTool> Tools { get; } = new List<NTool>();

        /// <summary>The tool that has the mouse until the button is released.</summary>
        public NTool ActiveTool { get; set; }
    }
}
