/*
 * Builds and shows a modal message box. Show sets up the window, adds an icon, a read-only text
 * box sized to the text, and a row of buttons built by GetButtons, then sizes the window to fit
 * and runs ShowDialog. The BUT_ fields hold the captions of the OK, Cancel, Yes and No buttons, so
 * they must be changed before Show, which is when GetButtons reads them; Retry, Abort and Ignore
 * keep fixed captions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Controls
{
    /// <summary>
    /// Message box whose button captions can be changed. A button returns the DialogResult of its
    /// place (the BUT_YES button returns Yes), whatever its caption says.
    /// </summary>
    public class CMessageBox : Form
    {
        public string BUT_OK = "OK";
        public string BUT_CANCEL = "Cancel";
        public string BUT_YES = "Yes";
        public string BUT_NO = "No";

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;

            PictureBox pic = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32) };
            Icon sysIcon = GetIcon(icon);
            if (sysIcon != null)
            {
                pic.Image = sysIcon.ToBitmap();
            }
            // 56 is the 12 margin, the 32 icon and a 12 gap; without an icon the text starts at
            // the left margin.
            int textLeft = sysIcon != null ? 56 : 12;

            // Long texts (stack traces) scroll inside a read-only box that can be copied from.
            Size textSize = TextRenderer.MeasureText(text, Font, new Size(560, 0), TextFormatFlags.WordBreak);
            // Width is the measured width plus 20, at least 200; height is the measured height
            // plus 6, capped at 400, with a scroll bar only above that. A text measuring 560 by
            // 900 gives a 580 by 400 box that scrolls.
            TextBox txt = new TextBox
            {
                Multiline = true, ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = BackColor, TabStop = false,
                Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine),
                Location = new Point(textLeft, 12),
                Size = new Size(Math.Max(textSize.Width + 20, 200), Math.Min(textSize.Height + 6, 400)),
                ScrollBars = textSize.Height > 400 ? ScrollBars.Vertical : ScrollBars.None
            };

            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            List<Button> list = new List<Button>();
            foreach (KeyValuePair<string, DialogResult> b in GetButtons(buttons))
            {
                Button btn = new Button { Text = b.Key, DialogResult = b.Value, AutoSize = true, MinimumSize = new Size(80, 26) };
                list.Add(btn);
                // Esc and the close box return Cancel, or OK when OK is the only button; YesNo and
                // AbortRetryIgnore get no cancel button.
                if (b.Value == DialogResult.Cancel || (buttons == MessageBoxButtons.OK))
                {
                    CancelButton = btn;
                }
            }
            // The panel lays out right to left, so reversing keeps GetButtons' order from left to
            // right. The last entry is then the first button from GetButtons (OK, Yes, Retry or
            // Abort), which becomes the Enter button.
            list.Reverse();
            pnlButtons.Controls.AddRange(list.ToArray());
            AcceptButton = list[list.Count - 1];
            // Without a cancel button the close box is hidden, so the user has to pick one of the
            // buttons.
            ControlBox = CancelButton != null;

            Controls.Add(pic);
            Controls.Add(txt);
            Controls.Add(pnlButtons);
            // Each button needs about 92 pixels, so three buttons make the window at least 296
            // wide even for a short text.
            ClientSize = new Size(Math.Max(txt.Right + 12, list.Count * 92 + 20), Math.Max(txt.Bottom, pic.Bottom) + 12 + pnlButtons.Height);
            ActiveControl = (Control)AcceptButton;
            return ShowDialog();
        }

        private KeyValuePair<string, DialogResult>[] GetButtons(MessageBoxButtons buttons)
        {
            KeyValuePair<string, DialogResult> ok = new KeyValuePair<string, DialogResult>(BUT_OK, DialogResult.OK),
                cancel = new KeyValuePair<string, DialogResult>(BUT_CANCEL, DialogResult.Cancel),
                yes = new KeyValuePair<string, DialogResult>(BUT_YES, DialogResult.Yes),
                no = new KeyValuePair<string, DialogResult>(BUT_NO, DialogResult.No),
                retry = new KeyValuePair<string, DialogResult>("Retry", DialogResult.Retry);
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { ok, cancel };
                case MessageBoxButtons.YesNo: return new[] { yes, no };
                case MessageBoxButtons.YesNoCancel: return new[] { yes, no, cancel };
                case MessageBoxButtons.RetryCancel: return new[] { retry, cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[] { new KeyValuePair<string, DialogResult>("Abort", DialogResult.Abort), retry, new KeyValuePair<string, DialogResult>("Ignore", DialogResult.Ignore) };
                default: return new[] { ok };
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                // Any other icon value leaves the picture empty, and the text then starts at the
                // left margin.
                default: return null;
            }
        }
    }
}
