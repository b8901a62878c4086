/*
 * Turns presses on a Button into press, release, short-click and long-click commands. A press
 * comes from a left mouse button down, a non-repeated Space or Enter key-down while the button has
 * focus, or a KeyboardHook key-down matching PressedKey. Each press starts a single timer and runs
 * PressedCommand. A release runs PressOverCommand and then, only if the timer is still running,
 * stops it and runs ShortClickCommand. If the timer elapses first, it disables itself and runs
 * LongClickCommand on the UI thread, so the later release produces no short click. Every command
 * gets a null parameter and runs only when CanExecute(null) returns true.
 */
using ElreVio.LibraryGraphDisplay.WpfExtensions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.Simulation.Buttons
{
    internal class ButtonClicksBehavior : Behavior<Button>
    {
        /// <summary>
        /// Most of these attached properties are read with the behavior itself as the target
        /// (GetX(this)), so they take effect when set on the behavior instance, not on the button.
        /// IsAssociatedKeyPressed is the exception and is written onto the button.
        /// </summary>
        public static readonly DependencyProperty ShortClickCommandProperty =
             DependencyProperty.RegisterAttached("ShortClickCommand", typeof(ICommand), typeof(ButtonClicksBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty LongClickCommandProperty =
            DependencyProperty.RegisterAttached("LongClickCommand", typeof(ICommand), typeof(ButtonClicksBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty PressedCommandProperty =
             DependencyProperty.RegisterAttached("PressedCommand", typeof(ICommand), typeof(ButtonClicksBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty PressOverCommandProperty =
             DependencyProperty.RegisterAttached("PressOverCommand", typeof(ICommand), typeof(ButtonClicksBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty PressedKeyProperty =
            DependencyProperty.RegisterAttached("PressedKey", typeof(Key), typeof(ButtonClicksBehavior), new PropertyMetadata(Key.None));

        public static readonly DependencyProperty IsAssociatedKeyPressedProperty =
             DependencyProperty.RegisterAttached("IsAssociatedKeyPressed", typeof(bool), typeof(ButtonClicksBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Long-click threshold in milliseconds, read once in OnAttached; later changes do not
        /// reach the timer.
        /// </summary>
        public static readonly DependencyProperty LongClickTimerProperty =
             DependencyProperty.RegisterAttached("LongClickTimer", typeof(int), typeof(ButtonClicksBehavior), new PropertyMetadata(3000));

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a worker thread, hence the Dispatcher.Invoke in
        /// OnTimerElapsed. Its Enabled flag also serves as "a short click is still possible".
        /// </summary>
        private readonly Timer _timer = new Timer();

        private Window _window;
        private KeyboardHook _hook = new KeyboardHook();
        /// <summary>
        /// Backing field for IsKeyPressed; only the KeyboardHook path sets it, so mouse and
        /// Space/Enter presses leave it false.
        /// </summary>
        private bool _isKeyPressed;

        public static ICommand GetShortClickCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(ShortClickCommandProperty);
        }

        public static void SetShortClickCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(ShortClickCommandProperty, value);
        }

        public static ICommand GetLongClickCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(LongClickCommandProperty);
        }

        public static void SetLongClickCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(LongClickCommandProperty, value);
        }

        public static ICommand GetPressedCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(PressedCommandProperty);
        }

        public static void SetPressedCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(PressedCommandProperty, value);
        }

        public static ICommand GetPressOverCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(PressOverCommandProperty);
        }

        public static void SetPressOverCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(PressOverCommandProperty, value);
        }

        public static Key GetPressedKey(DependencyObject obj)
        {
            return (Key)obj.GetValue(PressedKeyProperty);
        }

        public static void SetPressedKey(DependencyObject obj, Key value)
        {
            obj.SetValue(PressedKeyProperty, value);
        }

        public static bool GetIsAssociatedKeyPressed(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAssociatedKeyPressedProperty);
        }

        public static void SetIsAssociatedKeyPressed(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAssociatedKeyPressedProperty, value);
        }

        public static int GetLongClickTimer(DependencyObject obj)
        {
            return (int)obj.GetValue(LongClickTimerProperty);
        }

        public static void SetLongClickTimer(DependencyObject obj, int value)
        {
            obj.SetValue(LongClickTimerProperty, value);
        }

        /// <summary>
        /// Setting this also writes IsAssociatedKeyPressed on the button, so bindings on the button
        /// see the hook key state.
        /// </summary>
        public bool IsKeyPressed { get => _isKeyPressed;
            private set 
            { 
                _isKeyPressed = value;
                SetIsAssociatedKeyPressed(AssociatedObject, value);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // The System.Timers.Timer Interval setter throws for zero or less, so LongClickTimer
            // must be positive.
            _timer.Interval = GetLongClickTimer(this);
            _timer.Elapsed += OnTimerElapsed;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
            AssociatedObject.PreviewKeyUp += OnPreviewKeyUp;
            AssociatedObject.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp += OnMouseLeftButtonUp;
            _hook.KeyDown += OnKeyDown;
            _hook.KeyUp += OnKeyUp;
            // Resolved on attach. If the button is not yet in a window this is null, and it is
            // resolved again on the next _hook key.
            _window = Window.GetWindow(AssociatedObject);
        }

        private void OnKeyUp(object sender, HookEventArgs e)
        {
            _window = _window ?? Window.GetWindow(AssociatedObject);
            Key pressedKey = GetPressedKey(this);

            // A release is dropped only for a minimized window or a different key; window activity
            // is not checked here, so releasing the key after the window loses focus still ends
            // the press.
            if (_window?.WindowState == WindowState.Minimized || e.Key != pressedKey)
            {
                return;
            }

            ClickOnButtonEnded();
            IsKeyPressed = false;
        }

        private void OnKeyDown(object sender, HookEventArgs e)
        {
            _window = _window ?? Window.GetWindow(AssociatedObject);
            Key pressedKey = GetPressedKey(this);

            // IsKeyPressed filters further key-downs while the key is held, so PressedCommand and
            // the timer start once per press; a null _window (button not yet in a window) passes
            // the IsActive and WindowState checks.
            if (IsKeyPressed 
                || _window?.IsActive == false 
                || _window?.WindowState == WindowState.Minimized 
                || e.Key != pressedKey)
            {
                return;
            }

            IsKeyPressed = true;
            InitialClickOnButton();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            _timer.Elapsed -= OnTimerElapsed;
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            AssociatedObject.PreviewKeyUp -= OnPreviewKeyUp;
            AssociatedObject.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp -= OnMouseLeftButtonUp;
            // Disposing stops the timer, so a long click pending at detach time never fires.
            _timer.Dispose();
            _hook.KeyDown -= OnKeyDown;
            _hook.KeyUp -= OnKeyUp;
            _window = null;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping and clearing Enabled first is what tells ClickOnButtonEnded that the long
            // click has already happened, so the release then runs only PressOverCommand.
            _timer.Stop();
            _timer.Enabled = false;
            // Invoke blocks the timer thread until the command has run on the behavior's
            // dispatcher.
            Dispatcher.Invoke(() =>
            {
                var actionCommand = GetLongClickCommand(this);

                if (actionCommand == null)
                {
                    return;
                }

                if (actionCommand.CanExecute(null))
                {
                    actionCommand.Execute(null);
                }
            });
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // IsRepeat excludes auto-repeat, so holding Space restarts neither the timer nor
            // PressedCommand; the event is not marked handled, so the Button still processes the
            // key.
            if (!e.IsRepeat && (e.Key == Key.Space || e.Key == Key.Enter || e.Key == Key.Return))
            {
                InitialClickOnButton();
            }
        }

        private void OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.Enter || e.Key == Key.Return) 
            { 
                ClickOnButtonEnded();
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InitialClickOnButton();
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickOnButtonEnded();
        }

        private void InitialClickOnButton()
        {
            // The timer starts before PressedCommand runs, so the long-click countdown includes
            // that command's execution time.
            _timer.Start();
            var actionCommand = GetPressedCommand(this);

            if (actionCommand == null)
            {
                return;
            }

            if (actionCommand.CanExecute(null))
            {
                actionCommand.Execute(null);
            }
        }

        private void ClickOnButtonEnded()
        {
            var actionEndCommand = GetPressOverCommand(this);

            if (actionEndCommand != null && actionEndCommand.CanExecute(null))
            {
                actionEndCommand.Execute(null);
            }

            // With the default 3000 ms: a release at 1200 ms finds the timer enabled and runs
            // ShortClickCommand; a release at 3500 ms finds it disabled by OnTimerElapsed and
            // stops here. A release with no prior press also stops here.
            if (!_timer.Enabled)
            {
                return;
            }

            _timer.Stop();

            var actionCommand = GetShortClickCommand(this);

            if (actionCommand != null && actionCommand.CanExecute(null))
            {
                actionCommand.Execute(null);
            }
        }
    }
}
