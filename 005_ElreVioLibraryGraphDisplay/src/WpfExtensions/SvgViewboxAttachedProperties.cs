/*
 * Lets XAML give an SvgViewbox a file path as a plain string through the attached Source property.
 * On each change, the path becomes the viewbox's Source Uri only if the file exists; otherwise
 * Source is cleared.
 */
using System;
using System.IO;
using System.Windows;
using SharpVectors.Converters;
using Brushes = System.Windows.Media.Brushes;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class SvgViewboxAttachedProperties : DependencyObject
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.RegisterAttached("Source", typeof(string), typeof(SvgViewboxAttachedProperties),
                new PropertyMetadata(default(string), OnSourceChanged));

        public static string GetSource(DependencyObject obj)
        {
            return (string)obj.GetValue(SourceProperty);
        }

        public static void SetSource(DependencyObject obj, string value)
        {
            obj.SetValue(SourceProperty, value);
        }

        private static void OnSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // On any element other than an SvgViewbox, the value is stored but has no effect.
            if (!(obj is SvgViewbox viewBox))
                return;

            var filePath = (string)e.NewValue;
            // File.Exists returns false for null or empty paths, so clearing the property also
            // clears the image. A relative path is checked against the current working directory.
            viewBox.Source = File.Exists(filePath) ? new Uri(filePath, UriKind.RelativeOrAbsolute) : null;
        }
    }
}
