/*
 * Shows one mask as a picture box beside a label that holds its code and text on two lines. Clicks
 * on either child are passed on to the control's own handlers, which raise the Click and
 * DoubleClick events with Nr only while the control is Activated. Setting WTCPicture, or calling
 * SetNoStretch, redraws the picture: the old image is disposed and the stored bytes go through
 * WTComp to a PNG sized to the picture box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.ZendaVia.Controls
{
    /// <summary>
    /// One mask in a mask picker: its picture, code and text. When activated, a click on it gives
    /// its Nr; Selected highlights it.
    /// </summary>
    public class MaskSelectControl : UserControl
    {
        private PictureBox pic_Mask;
        private Label lbl_Mask;
        private byte[] wtcPicture;
        /// <summary>
        /// Set only by SetNoStretch and never cleared, so every later redraw requests a square
        /// picture.
        /// </summary>
        private bool noStretch;
        private bool selected;
        /// <summary>
        /// The setters replace null with "", so Code and Text never return null.
        /// </summary>
        private string code = "";
        private string text = "";

        public MaskSelectControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only an activated control answers clicks.
        /// </summary>
        public bool Activated { get; set; }

        public int Nr { get; set; }

        public string Code
        {
            get { return code; }
            set { code = value ?? ""; ShowCodeAndText(); }
        }

        public override string Text
        {
            get { return text; }
            set { text = value ?? ""; ShowCodeAndText(); }
        }

        /// <summary>
        /// The stored picture (MasksSubPic), drawn through the picture converter.
        /// </summary>
        public byte[] WTCPicture
        {
            get { return wtcPicture; }
            set { wtcPicture = value; ShowPicture(); }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                BackColor = value ? SystemColors.Highlight : SystemColors.Control;
                // The label's text colour changes along with the background so that it stays
                // readable on the highlight colour.
                lbl_Mask.ForeColor = value ? SystemColors.HighlightText : SystemColors.ControlText;
            }
        }

        /// <summary>
        /// The picture keeps a square in the middle instead of filling the control's width.
        /// </summary>
        public void SetNoStretch()
        {
            noStretch = true;
            pic_Mask.SizeMode = PictureBoxSizeMode.CenterImage;
            ShowPicture();
        }

        /// <summary>
        /// These hide Control's events, so their subscribers receive Nr, while base.OnClick still
        /// raises the inherited events.
        /// </summary>
        public new event EventHandler<MaskSelectControlEventArgs> Click;
        public new event EventHandler<MaskSelectControlEventArgs> DoubleClick;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Activated && Click != null)
                Click(this, new MaskSelectControlEventArgs(Nr));
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (Activated && DoubleClick != null)
                DoubleClick(this, new MaskSelectControlEventArgs(Nr));
        }

        /// <summary>
        /// The base control may set Text before the label exists.
        /// </summary>
        private void ShowCodeAndText()
        {
            if (lbl_Mask != null)
                lbl_Mask.Text = code + Environment.NewLine + text;
        }

        private void ShowPicture()
        {
            // The old image is detached and disposed before anything else, so a null or empty
            // picture leaves the box blank instead of showing a stale image.
            Image old = pic_Mask.Image;
            pic_Mask.Image = null;
            if (old != null)
                old.Dispose();
            if (wtcPicture == null || wtcPicture.Length == 0)
                return;
            WTComp comp = new WTComp();
            comp.setConfigForBitmaps();
            comp.set_bin_data(wtcPicture);
            // With noStretch the 240x70 box asks for a 70x70 picture, which CenterImage keeps in
            // the middle; otherwise the picture is 240x70 and fills the box.
            int width = noStretch ? pic_Mask.Height : pic_Mask.Width;
            using (MemoryStream png = new MemoryStream(comp.get_png(width, pic_Mask.Height, 100)))
                pic_Mask.Image = new Bitmap(png);
        }

        private void InitializeComponent()
        {
            this.pic_Mask = new PictureBox();
            this.lbl_Mask = new Label();
            this.SuspendLayout();
            // 
            // pic_Mask
            // 
            this.pic_Mask.Location = new Point(3, 3);
            this.pic_Mask.Name = "pic_Mask";
            this.pic_Mask.Size = new Size(240, 70);
            this.pic_Mask.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pic_Mask.Click += (sender, e) => OnClick(e);
            this.pic_Mask.DoubleClick += (sender, e) => OnDoubleClick(e);
            // 
            // lbl_Mask
            // 
            this.lbl_Mask.Location = new Point(249, 3);
            this.lbl_Mask.Name = "lbl_Mask";
            this.lbl_Mask.Size = new Size(130, 70);
            this.lbl_Mask.Click += (sender, e) => OnClick(e);
            this.lbl_Mask.DoubleClick += (sender, e) => OnDoubleClick(e);
            // 
            // MaskSelectControl
            // 
            this.Controls.Add(this.pic_Mask);
            this.Controls.Add(this.lbl_Mask);
            this.Margin = new Padding(0, 0, 0, 2);
            this.Name = "MaskSelectControl";
            this.Size = new Size(382, 76);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Carries the Nr of the mask that was clicked; it cannot be changed after construction.
    /// </summary>
    public class MaskSelectControlEventArgs : EventArgs
    {
        public int Nr { get; private set; }

        public MaskSelectControlEventArgs(int nr)
        {
            Nr = nr;
        }
    }
}
