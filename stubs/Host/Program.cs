// The start: the IDE stand-in that joins the plug-in parts listed in Modules.cs (see README).
using System;
using System.Windows.Forms;

namespace Host
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var host = new ModuleHost(new Messages(), new Notifications(), new Device());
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
