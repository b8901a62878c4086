/*
 * Creates a new adorner for the given element from a requested adorner Type, checking it against
 * five known adorner classes in turn.
 */
namespace ElreVio.LibraryGraphDisplay.Factories
{
    using System;
    using System.Windows;
    using System.Windows.Documents;
    using Controls.Adorners;

    public static class AdornerFactory
    {
        public static Adorner CreateAdorner(Type adornerType, UIElement element)
        {
            Adorner newAdorner;

            // The match is by exact Type equality, so a subclass of a listed adorner is not
            // matched and ends at the exception.
            if (adornerType == typeof(BorderAdorner))
            {
                newAdorner = new BorderAdorner(element);
            }
            else if (adornerType == typeof(ResizingAdorner))
            {
                newAdorner = new ResizingAdorner(element);
            }
            else if (adornerType == typeof(UniformResizingAdorner))
            {
                newAdorner = new UniformResizingAdorner(element);
            }
            else if (adornerType == typeof(WidthResizingOnlyAdorner))
            {
                newAdorner = new WidthResizingOnlyAdorner(element);
            }
            else if (adornerType == typeof(BindedToControlVariablesAdorner))
            {
                newAdorner = new BindedToControlVariablesAdorner(element);
            }
            else
            {
                // Any unlisted type, including a null adornerType, equals none of the typeof
                // values and lands here.
                throw new ArgumentException();
            }

            return newAdorner;
        }
    }
}
