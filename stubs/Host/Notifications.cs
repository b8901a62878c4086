// Stand-in for the IDE's notification pop-up: the window shows the latest one in its status bar; each is
// kept in Log.
using System;
using System.Collections.Generic;

namespace Host
{
    public sealed class Notifications
    {
        public List<string> Log { get; } = new List<string>();

        public event Action<string> Shown;

        public void Show(string title, string message)
        {
            var text = title + ": " + message;
            Log.Add(text);
            Shown?.Invoke(text);
        }
    }
}
