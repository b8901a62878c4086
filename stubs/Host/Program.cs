// The start: the IDE stand-in that joins the plug-in parts listed in Modules.cs (see README).
using System;
using System.Windows.Forms;

namespace Host
{
    internal static class Program
    {
        /// <param name="args">"--graphic-display": the device has a graphic display (its screens edited by 005) instead of the symbol display.</param>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var host = new ModuleHost(new Messages(), new Notifications(), new Device(Array.IndexOf(args, "--graphic-display") >= 0));
            var project = new Project(host, Modules.All);
            // The project starts with an element on each of the device's inputs and outputs.
            foreach (var point in project.Points)
            {
                project.AddElement(point);
            }
            Application.Run(new MainForm(project));
        }
    }
}
