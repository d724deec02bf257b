// Stand-in for the phone's picture picker: here a plain file chooser for picture files.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
    /// <summary>
    /// Lets the user choose a picture file.
    /// </summary>
    public class SelectPictureDialog : IDisposable
    {
        /// <summary>
        /// Form the chooser is shown over; may be null.
        /// </summary>
        public Form Owner
        {
            get; set;
        }

        /// <summary>
        /// Caption of the chooser.
        /// </summary>
        public string Title
        {
            get; set;
        }

        /// <summary>
        /// Full path of the picture chosen; set when ShowDialog returns OK.
        /// </summary>
        public string FileName
        {
            get; set;
        }

        /// <summary>
        /// Shows the chooser and returns OK when a file was chosen, else Cancel.
        /// </summary>
        public DialogResult ShowDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Pictures (*.png;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files (*.*)|*.*";
                dialog.CheckFileExists = true;
                dialog.Multiselect = false;

                if (!string.IsNullOrEmpty(this.Title))
                {
                    dialog.Title = this.Title;
                }

                DialogResult result = (this.Owner != null) ? dialog.ShowDialog(this.Owner) : dialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    this.FileName = dialog.FileName;
                }

                return result;
            }
        }

        /// <summary>
        /// Nothing is held between calls; kept so callers can use a using block.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
