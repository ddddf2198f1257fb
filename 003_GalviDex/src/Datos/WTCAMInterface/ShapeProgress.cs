/*
 * Shows a fixed-size dialog with a 0 to 100 progress bar and a Cancel button; the caller moves the
 * bar itself through the public pbar field.
 */
using System.Windows.Forms;

namespace Datos.WTCAMInterface
{
    /// <summary>
    /// Progress (0..100) of the tool shapes made one tool at a time; Cancel returns DialogResult.Cancel.
    /// </summary>
    public class ShapeProgress : Form
    {
        /// <summary>
        /// Value must stay within Minimum 0 and Maximum 100, or ProgressBar throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ProgressBar pbar;

        public ShapeProgress()
        {
            Label lblText = new Label { Text = "Creating tool shapes...", Location = new System.Drawing.Point(12, 12), AutoSize = true };
            pbar = new ProgressBar { Minimum = 0, Maximum = 100, Location = new System.Drawing.Point(12, 36), Size = new System.Drawing.Size(336, 23) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(268, 70), Size = new System.Drawing.Size(80, 26) };
            Controls.AddRange(new Control[] { lblText, pbar, btnCancel });
            // Escape presses btnCancel, so under ShowDialog both Escape and the button close the
            // dialog with DialogResult.Cancel.
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(360, 108);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Tool shapes";
        }
    }
}
