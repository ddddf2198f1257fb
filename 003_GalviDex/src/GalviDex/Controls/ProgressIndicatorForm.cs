using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Controls
{
    /// <summary>
    /// The window of a progress indicator: its title tells the step, prb_Process the progress of
    /// the whole.
    /// </summary>
    public class ProgressIndicatorForm : Form
    {
        public ProgressBar prb_Process;

        public ProgressIndicatorForm()
        {
            // The window takes its size before the bar is added, so the anchored bar keeps its width.
            ClientSize = new Size(384, 47);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            prb_Process = new ProgressBar { Location = new Point(12, 12), Size = new Size(360, 23), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(prb_Process);
        }
    }

    /// <summary>
    /// A progress window with a second bar, prb_Details, for the progress within the current step.
    /// </summary>
    public class DetailedProgressIndicatorForm : ProgressIndicatorForm
    {
        public ProgressBar prb_Details;

        public DetailedProgressIndicatorForm()
        {
            ClientSize = new Size(384, 76);
            prb_Details = new ProgressBar { Location = new Point(12, 41), Size = new Size(360, 23), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(prb_Details);
        }
    }
}
