using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.ZendaVia
{
    /// <summary>
    /// Base of LanriNor's forms: they speak the application's language.
    /// </summary>
    public class ZendaViaForm : WTForm
    {
        public ZendaViaForm(WTDataProvider wtdp)
            : base(wtdp, WTApplication.WTLang)
        {
        }

        public void ShowErrorMessageBox(string text)
        {
            MessageBox.Show(this, text, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
