using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;

namespace ElreVio.Tests.InputOutput
{
    // The start as its window joins the input/output elements: a project on the device stand-in, its
    // messages kept, an element added and shown with its property grid.
    internal sealed class Start : IDisposable
    {
        public Start()
        {
            Project = new Project(new ModuleHost(Messages, new Notifications(), Device), Modules.All);
            Form = new MainForm(Project);
            Form.Show();
        }

        public Device Device { get; } = new Device();

        public Messages Messages { get; } = new Messages((text, buttons, owner) => DialogResult.OK);

        public Project Project { get; }

        public MainForm Form { get; }

        public InputOutputElement Add(string moduleName)
        {
            var element = Project.AddElement(Project.Points.Single(point => point.ModuleName == moduleName));
            Form.ShowElement(element);
            return element;
        }

        /// <summary>Saves the project and opens it in a new start.</summary>
        public Project Reopen()
        {
            var path = System.IO.Path.GetTempFileName();
            Project.Save(path);
            var project = new Project(new ModuleHost(new Messages((text, buttons, owner) => DialogResult.OK), new Notifications(), new Device()), Modules.All).Open(path);
            System.IO.File.Delete(path);
            return project;
        }

        public void Dispose() => Form.Dispose();

        public static T Find<T>(InputOutputElement element, string name) where T : Control
            => (T)element.Container.Content.Controls.Find(name, true).Single();

        /// <summary>The focus leaves the box: its Validating handlers run, then, where they let it go, its Validated ones; true when they keep the focus.</summary>
        public static bool Leave(Control box)
        {
            var args = new CancelEventArgs();
            typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { args });
            if (!args.Cancel)
            {
                typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
            }
            return args.Cancel;
        }

        /// <summary>The property rows of the shown element's property grid.</summary>
        public IEnumerable<GridItem> GridRows()
        {
            var root = All(Form).OfType<ElementPropertyGrid>().Single().SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            return root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>());
        }

        /// <summary>The text of the row's edit box in the shown element's property grid, the row selected the first time (the box shows the value it had then).</summary>
        public string InGridBox(string label)
        {
            Application.DoEvents();
            var grid = All(Form).OfType<ElementPropertyGrid>().Single();
            if (grid.SelectedGridItem.Label != label)
            {
                grid.SelectedGridItem = GridRows().Single(item => item.Label == label);
            }
            return All(grid).OfType<TextBox>().Single(box => box.Visible).Text;
        }

        /// <summary>A text entered in a row of the shown element's property grid, as Mono's grid sets it; the window follows.</summary>
        public void InGrid(string label, string text)
        {
            var row = GridRows().Single(item => item.Label == label);
            row.GetType().GetMethod("SetValue").Invoke(row, new object[] { text, null });
            Application.DoEvents();
        }

        /// <summary>The toolbar's command, clicked.</summary>
        public void Click(string command) => All(Form).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).Single(item => item.Text == command).PerformClick();

        private static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        /// <summary>The names of the properties that the property grid shows.</summary>
        public static string[] Shown(object properties)
            => TypeDescriptor.GetProperties(properties, new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n).ToArray();

        /// <summary>Types a text into the property grid: the property's converter reads it, the property takes the result.</summary>
        public static TypeConverter SetInGrid(object properties, string name, string text)
        {
            var property = TypeDescriptor.GetProperties(properties)[name];
            var converter = property.Converter;
            property.SetValue(properties, converter.ConvertFrom(new GridContext(properties, property), CultureInfo.InvariantCulture, text));
            return converter;
        }

        private sealed class GridContext : ITypeDescriptorContext
        {
            public GridContext(object instance, PropertyDescriptor property)
            {
                Instance = instance;
                PropertyDescriptor = property;
            }

            public IContainer Container => null;

            public object Instance { get; }

            public PropertyDescriptor PropertyDescriptor { get; }

            public object GetService(Type serviceType) => null;

            public void OnComponentChanged()
            {
            }

            public bool OnComponentChanging() => true;
        }
    }
}
