// Stand-in for the GongSolutions.Wpf.DragDrop library (not on NuGet here): the handler of drops on an items control.
namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }
}
