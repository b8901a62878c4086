using System;
using ElreVio.LibraryGraphDisplay.Persistency.Transitions;

// The saved form of a visualization (or of copied screens, groups or controls), written as JSON with its
// types named: keep these names.
namespace ElreVio.LibraryGraphDisplay.Persistency
{
    public class PersistenceModel
    {
        public string Version { get; set; }

        /// <summary>
        /// The control catalogue's resource name: data of another display kind is refused.
        /// </summary>
        public string VisualizationType { get; set; }

        public PersistenceGroup[] Groups { get; set; } = new PersistenceGroup[0];

        public PersistenceScreen[] Screens { get; set; } = new PersistenceScreen[0];

        public PersistenceControl[] Controls { get; set; } = new PersistenceControl[0];

        public PersistenceDeviceButton[] DeviceButtons { get; set; }

        public PersistenceTransition[] Transitions { get; set; }

        public int? GlobalThemeId { get; set; }
    }

    public class PersistenceGroup
    {
        public string Name { get; set; }
    }

    public class PersistenceScreen
    {
        public string Name { get; set; }

        public string GroupName { get; set; }

        /// <summary>
        /// The group's name and the screen's, joined by a dot (a dot first when there is no group).
        /// </summary>
        public string FullName => GroupName + "." + Name;
    }

    /// <summary>
    /// A control: its model's full type name, its screen's full name and its properties.
    /// </summary>
    public class PersistenceControl
    {
        public string ScreenName { get; set; }

        public string Type { get; set; }

        public PersistanceProperty[] Properties { get; set; }
    }

    public class PersistenceDeviceButton
    {
        public string ScreenName { get; set; }

        public string Title { get; set; }

        public int Id { get; set; }

        public PersistanceProperty[] Properties { get; set; }
    }

    public class PersistanceProperty
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
