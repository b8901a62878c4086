/*
 * Shows a multi-select open-file dialog owned by the given window and returns every chosen path.
 * Any outcome other than OK becomes an OperationCanceledException, so callers never get an empty
 * array for a cancelled dialog.
 */
using System;
using System.Windows.Forms;

using ElreVio.InterfaceRs485.Adapters;

namespace ElreVio.InterfaceRs485.Details
{
    sealed class ShowOpenFileDialog : IShowOpenFileDialog
    {
        private readonly IWin32Window _owner;

        public ShowOpenFileDialog(IWin32Window owner)
        {
            _owner = owner;
        }

        public string[] Show(string initialDirectoryPath, string filter, string dialogBoxTitle)
        {
            // FilterIndex is 1-based, so the first filter pair is preselected, and
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            var openFileDlg = new OpenFileDialog
                              {
                                  InitialDirectory = initialDirectoryPath,
                                  Multiselect = true,
                                  Filter = filter,
                                  FilterIndex = 1,
                                  RestoreDirectory = true,
                                  Title = dialogBoxTitle
                              };
            // Cancel and closing the window both end up here.
            if (openFileDlg.ShowDialog(_owner) != DialogResult.OK)
            {
                throw new OperationCanceledException();
            }
            return openFileDlg.FileNames;
        }
    }
}
