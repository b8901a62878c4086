/*
 * Wraps a VisualControlModel for the graphic editor. Its position and size are copied into working
 * fields, and its view is created through ViewFactory with this instance as DataContext. Setters
 * and Resize change only those fields, and UpdateModelSizes writes them back to the model. Any
 * model property change overwrites the fields from the model again and refreshes every binding.
 * Colors and thickness come from the current theme of the SimpleIoc theme manager and switch when
 * the control is read-only. Selection controls edit mode and decorator visibility. Cleanup
 * detaches the model handler.
 */
namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls
{
    using ElreVio.LibraryGraphDisplay.Controls.Adorners;
    using ControlsProperties;
    using Factories;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Ioc;
    using GalaSoft.MvvmLight.Messaging;
    using GraphicStyles;
    using Messages;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public class VisualControlViewModel : ViewModelBase, IResizable, ISizable
    {
        private const ushort _minHeight   = 5;
        private const ushort _minWidth       = 5;
        /// <summary>
        /// With ratio 0, height is taken as given. A nonzero ratio would make Resize derive height
        /// from width.
        /// </summary>
        private const ushort _aspectRatio = 0;
        private readonly BasePropertyElement _readOnlyProperty;
        protected bool                       _isInEditMode;
        protected readonly IReadOnlyThemeManager _themeManager;
        protected double    _currentX;
        protected double    _currentY;
        protected double    _currentWidth;
        protected double    _currentHeight;
        private bool        _isSelected;

        private bool        _areDecoratorsVisible;
        /// <summary>
        /// Starts at the largest int value until a value is assigned.
        /// </summary>
        private int         _zIndex = int.MaxValue;

        /// <summary>
        /// Defaults to a single BorderAdorner. Subclasses can replace the list through the
        /// protected setter.
        /// </summary>
        public IEnumerable<Type> DecoratorTypes { get; protected set; } = new[] { typeof(BorderAdorner) };

        public VisualControlViewModel(VisualControlModel model) 
        {
            Model = model; 
            
            _currentX = Model.CoordinateX;
            _currentY = Model.CoordinateY;
            _currentWidth = Model.Width;
            _currentHeight = Model.Height;

            View = ViewFactory.CreateView(model);
            View.DataContext = this;

            model.PropertyChanged += OnModelPropertyChanged;
            // Null when the model has no ReadOnly property, in which case IsReadOnly is false.
            _readOnlyProperty = model.GetProperty("ReadOnly");
            _themeManager     = SimpleIoc.Default.GetInstance<IReadOnlyThemeManager>();
        }

        public string Name
        {
            get => Model.UserName;
            set => Model.UserName = value;
        }

        public virtual double CoordinateX
        {
            get => _currentX;
            set
            {
                if (CoordinateX == value) return;
                // Negative positions are clamped to 0.
                _currentX = Math.Max(value, 0);
                RaisePropertyChanged(() => CoordinateX);
            }
        }

        public virtual double CoordinateY 
        { 
            get => _currentY;
            set
            {
                if (CoordinateY == value) return;
                _currentY = Math.Max(value, 0);
                RaisePropertyChanged(() => CoordinateY);
            }
        }

        public double Height
        {
            get => _currentHeight;
            set
            {
                if (Height == value) return;
                // No minimum is applied here; the Resize methods enforce the 5-unit minimum.
                _currentHeight = value;
                RaisePropertyChanged(() => Height);
            }
        }

        public double Width
        {
            get => _currentWidth;
            set
            {
                if (Width == value) return;
                _currentWidth = value;
                RaisePropertyChanged(() => Width);
            }
        }

        /// <summary>
        /// Indicate whether control is in edit mode
        /// </summary>
        public virtual bool IsInEditMode
        {
            get => _isInEditMode;
            set
            {
                if (_isInEditMode == value) return;
                _isInEditMode = value;
                RaisePropertyChanged(() => IsInEditMode);
            }
        }

        public ICommand DoubleClickCommand { get; protected set; }

        public Color ForegroundColor => _themeManager.CurrentTheme.ForegroundColor;

        public virtual Color BackgroundColor => IsReadOnly ? _themeManager.CurrentTheme.ControlBackgroundReadonlyColor : _themeManager.CurrentTheme.ControlBackgroundColor;

        public virtual Color BorderColor => IsReadOnly ? _themeManager.CurrentTheme.ControlBackgroundReadonlyColor : _themeManager.CurrentTheme.ControlBorderColor;

        public virtual Color ActiveColor => _themeManager.CurrentTheme.ControlActiveColor;

        public virtual Thickness Padding => new Thickness(_themeManager.CurrentTheme.Padding);

        public virtual Thickness BorderThickness => IsReadOnly ? new Thickness(0) : new Thickness(_themeManager.CurrentTheme.ControlBorderWidth);

        public int ZIndex
        {
            get => _zIndex;
            set
            {
                if (_zIndex == value) return;
                _zIndex = value;
                RaisePropertyChanged(() => ZIndex);
            }
        }

        public Rect Dimension => new Rect(CoordinateX, CoordinateY, Width, Height);

        public uint ScreenWidth => VisualizationAdapter.ScreenWidth;

        public uint ScreenHeight => VisualizationAdapter.ScreenHeight;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Deselecting also leaves edit mode, and decorator visibility always follows the
                // selection value.
                if (!value) IsInEditMode = false;
                _isSelected = value;
                AreDecoratorsVisible = value;
            }
            
        }

        public bool AreDecoratorsVisible
        {
            get => _areDecoratorsVisible;
            private set
            {
                _areDecoratorsVisible = value;
                RaisePropertyChanged(() => AreDecoratorsVisible);
            }
        }

        public UserControl View { get; }

        public VisualControlModel Model { get; }

        public bool IsReadOnly
        {
            get
            {
                // A missing property means false. A property whose value is not a bool, including
                // null, counts as read-only.
                if (_readOnlyProperty == null) return false;

                var value = _readOnlyProperty?.Value;

                // ReSharper disable once MergeConditionalExpression
                return value is bool b ? b : true;
            }
        }

        public virtual void Resize(double x, double y, double width, double height)
        {
            // The whole request is ignored unless it is non-negative, non-empty and fits on the
            // screen. For example, on an 800-wide screen, x 700 with width 150 exceeds the 100
            // left and changes nothing.
            var check = x >= 0 && y >= 0 &&
                        width > 0 && height > 0 &&
                        width <= ScreenWidth - x &&
                        height <= ScreenHeight - y;
            if (!check) return;
                
            // Below the minimum, width becomes 5 and x moves left by the shortfall so the right
            // edge stays put. For example, x 100 with width 3 gives width 5 at x 98.
            if (width < _minWidth)
            {
                var deltaX = _minWidth - width;
                Width = _minWidth;
                CoordinateX = x - deltaX;
            }
            else
            {
                Width = width;
                CoordinateX = x;
            }
            
            if (height < _minHeight)
            {
                var deltaY = _minHeight - height;
                // Because _aspectRatio is 0, height is simply the minimum or the requested value.
                Height = Math.Abs(_aspectRatio) < 0.01 ? _minHeight : width * _aspectRatio;
                CoordinateY = y - deltaY;
            }
            else
            {
                Height = Math.Abs(_aspectRatio) < 0.01 ? height : width * _aspectRatio;
                CoordinateY = y;
            }
        }

        public void Resize(Rect rectangle)
        {
            Resize(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        public virtual void ResizeWidth(double x, uint width)
        {
            // Only x and the right edge are checked. A width of 0 passes and is raised to the
            // minimum.
            var check   = x >= 0 && width <= ScreenWidth - x;
            if (!check) return;
            
            if (width < _minWidth)
            {
                var delta = _minWidth - width;
                Width     = _minWidth;
                CoordinateX = x - delta;
            }
            else
            {
                Width     = width;
                CoordinateX = x;
            }
        }

        public void UpdateModelSizes()
        {
            // Pushes the working position and size to the model. Its change notifications then
            // reload the same values into the fields.
            Model.Resize(_currentX, _currentY, _currentWidth, _currentHeight);
        }

        protected void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _currentX = Model.CoordinateX;
            _currentY = Model.CoordinateY;
            _currentWidth = Model.Width;
            _currentHeight = Model.Height;

            // An empty property name tells bindings that every property changed, including
            // theme-derived colors. A "Name" change additionally broadcasts the model's Id and
            // Title.
            RaisePropertyChanged("");
            if (e.PropertyName == "Name")
            {
                MessengerInstance.Send(new ControlUserNameChangedMessage(Model.Id, Model.Title));
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            Model.PropertyChanged -= OnModelPropertyChanged;
        }
    }
}
