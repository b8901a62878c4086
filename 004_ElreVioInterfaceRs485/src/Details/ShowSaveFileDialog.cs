/*
 * Asks the user for one save path and raises OperationCanceledException on any result other than
 * OK.
 */
using System;
using System.Windows.Forms;
using ElreVio.InterfaceRs485.Adapters;

namespace ElreVio.InterfaceRs485.Details
{
    sealed class ShowSaveFileDialog : IShowSaveFileDialog
    {
        public string Show(string filter, string dialogBoxTitle)
        {
            // OverwritePrompt makes the user confirm before an existing file is chosen, which
            // matters because the write service truncates it.
            var saveFileDlg = new SaveFileDialog
                              {
                                  Filter = filter, 
                                  Title = dialogBoxTitle, 
                                  OverwritePrompt = true
                              };
            if (saveFileDlg.ShowDialog() != DialogResult.OK)
            {
                throw new OperationCanceledException();
            }
            return saveFileDlg.FileName;
        }
    }
}
