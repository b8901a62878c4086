/*
 * Holds the title, image, message, footer, button captions and visibility values that a message
 * box view binds to. Content is set once, through the three-argument constructor or init setters,
 * while the captions start from resource strings and keep public setters. The OK button's
 * visibility is derived from the Yes/No flag rather than stored.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace ElreVio.MessageBox
{
    public class MainViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        public string OkCaption { get; set; } = Properties.Resources.OkButtonText;
        public string CancelCaption { get; set; } = Properties.Resources.CancelButtonText;


        public string Title { get; init; }

        public ImageSource Image { get; init; }

        public string MessageData { get; init; }

        public string FooterData { get; init; }

        public Visibility YesNoButtonsVisible { get; init; } = Visibility.Collapsed;

        /// <summary>
        /// The OK button shows whenever the Yes/No buttons are not Visible: Visible gives Collapsed
        /// here, while Collapsed or Hidden gives Visible.
        /// </summary>
        public Visibility OkButtonVisible => YesNoButtonsVisible != Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
        public Visibility CancelButtonVisible { get; init; } = Visibility.Collapsed;

        public Visibility FooterVisible { get; init; } = Visibility.Collapsed;

        public int MaxHeight {  get; init; }

        /// <summary>
        /// Marked design-only; it leaves Title, Image, MessageData and FooterData null.
        /// </summary>
        [DesignOnly(true)]
        public MainViewModel()
        {
        }

        public MainViewModel(string title, string data, ImageSource imageSource)
        {
            MessageData = data;
            Title = title;
            Image = imageSource;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
