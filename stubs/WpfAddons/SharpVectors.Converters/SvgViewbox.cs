// Stand-in for the SharpVectors library (not on NuGet here): the box that shows an SVG file; the stand-in
// keeps the file's address and draws nothing (an SVG renderer is not rebuilt here).
using System;
using System.Windows.Controls;

namespace SharpVectors.Converters
{
    public class SvgViewbox : Viewbox
    {
        public Uri Source { get; set; }
    }
}
