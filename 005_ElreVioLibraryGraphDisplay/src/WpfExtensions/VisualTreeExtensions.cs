using System.Windows;
using System.Windows.Media;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    /// <summary>
    /// Extends visual elements hiererarchy
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Searches given type control in visual tree recursivily
        /// </summary>
        /// <typeparam name="T">the type of search control</typeparam> 
        /// <param name="parent"> visual tree root</param> 
        /// <returns>found control</returns> 
        /// <exception cref="System.ArgumentNullException">if parent is null</exception>
        public static T GetVisualChild<T>(this DependencyObject parent) where T : Visual
        {
            T child = default(T);

            // Depth-first search: each child's whole subtree is searched before the next sibling,
            // so the first match in that order wins, not the shallowest one.
            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (var i = 0; i < numVisuals; i++)
            {
                var childVisual = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = childVisual as T;

                // Only descends when this child is not itself a T, so a matching child is returned
                // without looking inside it.
                if (child == null)
                {
                    child = childVisual.GetVisualChild<T>();
                }

                if (child != null)
                {
                    break;
                }
            }

            // Stays default (null) when the parent has no children or no match exists anywhere
            // below it.
            return child;
        }

        /// <summary>
        /// Searches given type control in visual tree recursivily
        /// </summary>
        /// <typeparam name="T">the type of search control</typeparam> 
        /// <param name="child">element which the search come from</param>
        /// <returns>found control</returns> 
        /// <exception cref="System.ArgumentNullException">if child is null</exception>
        public static T FindVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            //get parent item
            var parentObject = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            if (parentObject == null)
                return null;

            //check if the parent matches the type we're looking for
            var parent = parentObject as T;
            // Recurses once per ancestor until a T is found or the root's parent comes back null.
            return parent ?? FindVisualParent<T>(parentObject);
        }
    }
}
