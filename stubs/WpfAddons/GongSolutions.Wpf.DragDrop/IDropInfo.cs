// Stand-in for the GongSolutions.Wpf.DragDrop library (not on NuGet here): what is dropped, where, and the effect.
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropInfo
    {
        object Data { get; }

        int InsertIndex { get; }

        DragDropEffects Effects { get; set; }
    }
}
