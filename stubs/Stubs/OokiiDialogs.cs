// Stand-in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog (served by no registry, and WPF does
// not run here): hands on to Windows Forms' FolderBrowserDialog.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public class VistaFolderBrowserDialog
    {
        public bool ShowNewFolderButton { get; set; }

        public string SelectedPath { get; set; }

        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog { ShowNewFolderButton = ShowNewFolderButton, SelectedPath = SelectedPath ?? string.Empty })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
