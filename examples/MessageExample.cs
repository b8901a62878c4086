using System;
using System.Windows;
using ElreVio.MessageBox;

namespace Examples
{
    /// <summary>
    /// 006: a Yes/No message with a title, the text and a message height; prints the answer. WPF: runs on
    /// Windows.
    /// Usage: message TEXT
    /// </summary>
    internal static class MessageExample
    {
        public static int Run(string[] args)
        {
            var viewModel = new MainViewModel("Question", args[0], null) { MaxHeight = 300, YesNoButtonsVisible = Visibility.Visible };
            Console.WriteLine(new MainPresenter(viewModel).ShowDialog() == true ? "Yes" : "No");
            return 0;
        }
    }
}
