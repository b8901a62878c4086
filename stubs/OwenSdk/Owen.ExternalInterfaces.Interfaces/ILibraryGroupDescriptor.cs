// Stand-in for the IDE SDK's group of library components (a library tab).
using System.Collections.Generic;
using System.Drawing;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface ILibraryGroupDescriptor
    {
        string Name { get; }

        Image Image { get; }

        Image SmallImage { get; }

        IEnumerable<ILibraryElementDescriptor> GetChildren();
    }
}
