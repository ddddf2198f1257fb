using System.ComponentModel;
using System.Windows.Forms;

namespace GalviDex.Base
{
    /// <summary>
    /// Base of the framework's forms: the database and language they work with. When it loads, a
    /// form takes its MDI options and, with a translator, its captions from the language.
    /// </summary>
    public class WTForm : Form
    {
        public WTForm()
        {
        }

        /// <summary>
        /// The form's captions come from wtl.
        /// </summary>
        public WTForm(WTDataProvider wtdp, WTLanguage wtl)
        {
            WTDP = wtdp;
            WTLang = wtl;
            Translator = new FormTranslator(wtl, this);
        }

        public WTDataProvider WTDP { get; set; }

        public WTLanguage WTLang { get; set; }

        public FormTranslator Translator { get; set; }

        /// <summary>
        /// True while the designer shows the form, where it has no database.
        /// </summary>
        public bool IsDesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (Site != null && Site.DesignMode); }
        }

        /// <summary>
        /// The controls tagged "/T" get their captions.
        /// </summary>
        public virtual void Translate()
        {
            if (Translator != null)
                Translator.Translate(this, true, true);
        }

        /// <summary>
        /// How the form shows beside the application's main window; as it is by default.
        /// </summary>
        protected virtual void SetMDIOptions()
        {
        }

        protected override void OnLoad(System.EventArgs e)
        {
            if (!IsDesignMode)
            {
                SetMDIOptions();
                Translate();
            }
            base.OnLoad(e);
        }
    }

    /// <summary>
    /// Sets a form's captions from a language's texts: those whose Object is the name of the form
    /// the translator was made for, and whose Name is the form's or a control's name. Where the
    /// language has no text, the caption stays.
    /// </summary>
    public class FormTranslator
    {
        private readonly WTLanguage wtl;
        private readonly Form textsOf;

        public FormTranslator(WTLanguage wtl, Form form)
        {
            this.wtl = wtl;
            textsOf = form;
        }

        /// <summary>
        /// The form's caption and, with controls, its controls' (nested ones included); with
        /// taggedOnly only those of controls whose Tag is "/T".
        /// </summary>
        public void Translate(Form form, bool controls, bool taggedOnly)
        {
            SetCaption(form);
            if (controls)
                TranslateControls(form, taggedOnly);
        }

        private void TranslateControls(Control parent, bool taggedOnly)
        {
            foreach (Control control in parent.Controls)
            {
                if (!taggedOnly || "/T".Equals(control.Tag))
                    SetCaption(control);
                TranslateControls(control, taggedOnly);
            }
        }

        private void SetCaption(Control control)
        {
            string text = wtl == null ? "" : wtl.GetEntry(textsOf.Name, control.Name, true).Caption;
            if (text.Length > 0)
                control.Text = text;
        }
    }
}
