/*
 * Two one-way WPF value converters turn a System.Drawing Bitmap or Icon into a BitmapImage that
 * WPF image controls can display. Both save the icon in icon format into a memory stream, rewind
 * it, and load it with OnLoad caching, so the image is fully decoded before the stream is disposed
 * at the end of the using block. The Bitmap path first creates a native icon handle from the
 * bitmap and releases it through user32 DestroyIcon once the icon is saved. A null or wrong-typed
 * input yields null, and converting back throws NotSupportedException.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public sealed class BitmapToIconSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {            
            var bitmap = value as Bitmap;

            if (bitmap == null)
            {
                return null;
            }

            // GetHicon creates a native handle that has to be freed with DestroyIcon; the finally
            // block frees it even if saving fails.
            var iconHandle = bitmap.GetHicon();
            var icon = Icon.FromHandle(iconHandle);

            var result = new BitmapImage();
            using (var stream = new MemoryStream())
            {
                try
                {
                    icon.Save(stream);
                }
                finally
                {
                    icon.Dispose();
                    DestroyIcon(iconHandle);
                }
                // Save leaves the position at the end of the stream, and BitmapImage reads from
                // the current position.
                stream.Position = 0;

                result.BeginInit();

                result.StreamSource = stream;
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.EndInit();

                return result;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

    }

    
    public sealed class IconToIconSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var icon = value as Icon;

            if (icon == null)
            {
                return null;
            }
            
            var result = new BitmapImage();
            using (var stream = new MemoryStream())
            {
                icon.Save(stream);
                stream.Position = 0;

                result.BeginInit();

                result.StreamSource = stream;
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.EndInit();

                return result;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }    
}
