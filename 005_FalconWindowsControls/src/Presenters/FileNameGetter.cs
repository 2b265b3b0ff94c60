/*
 * Implements IGetFileName by showing a modal Windows Forms save or open dialog, filtered by the
 * file type and opened in the given directory. Each method disposes its dialog and returns the
 * chosen path with Result true, or an empty name with Result false.
 */
using Falcon.Core.Interfaces;
using System.Windows.Forms;

namespace Falcon.Windows.Controls.Presenters
{
    public class FileNameGetter : IGetFileName
    {
        public FileNameResult GetFileNameForSave(FileType fileType, string defaultDirecotry)
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                // The string from FileFilter must follow the dialog's description|pattern format,
                // or setting Filter throws.
                saveFileDialog.Filter = fileType.FileFilter();
                saveFileDialog.InitialDirectory = defaultDirecotry;
                // ShowDialog blocks until the dialog closes; any result but OK, such as Cancel,
                // counts as no selection.
                DialogResult result = saveFileDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    return new FileNameResult()
                    {
                        FileName = saveFileDialog.FileName,
                        Result = true
                    };
                }
                else
                    return new FileNameResult()
                    {
                        FileName = string.Empty,
                        Result = false
                    };
            }
        }

        public FileNameResult GetFileNameForOpen(FileType fileType, string defaultDirecotry)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = fileType.FileFilter();
                openFileDialog.InitialDirectory = defaultDirecotry;
                // Same flow as saving; by default the open dialog accepts only files that exist.
                DialogResult result = openFileDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    return new FileNameResult()
                    {
                        FileName = openFileDialog.FileName,
                        Result = true
                    };
                }
                else
                    return new FileNameResult()
                    {
                        FileName = string.Empty,
                        Result = false
                    };
            }
        }
    }
}
