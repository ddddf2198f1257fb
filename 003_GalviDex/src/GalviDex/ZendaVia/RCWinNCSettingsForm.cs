/*
 * Dialog that edits the tracking mode of a shared settings object in place. Load calls Refresh to
 * show the current mode. OK runs Apply, which goes through UpdateDataSource to UpdateRCSettings,
 * then closes; Cancel closes without writing. Subclasses extend both steps by overriding Refresh
 * and UpdateRCSettings.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
  public partial class RCWinNCSettingsForm : WTForm
  {
    #region ------------- Attributes -------------

    protected RevisionControlSettingsBase RCSettings;

    #endregion

    #region ------------- Constructors ------------

    public RCWinNCSettingsForm()
    {
      InitializeComponent();
    }

    public RCWinNCSettingsForm(WTDataProvider wtdp, WTLanguage wtlang, RevisionControlSettingsBase rcs)
        : this()
    {
      WTDP = wtdp;
      WTLang = wtlang;
      RCSettings = rcs;
      Translator = new FormTranslator(wtlang, this);
    }

    private static RCWinNCSettingsForm instance;
    /// <summary>
    /// Reuses one form until it is disposed; later calls ignore their arguments and keep the first
    /// settings object.
    /// </summary>
    public static RCWinNCSettingsForm GetInstance(WTDataProvider wtdp, WTLanguage wtlang, RevisionControlSettingsBase rcs)
    {
      if (instance == null || instance.IsDisposed)
      {
        instance = new RCWinNCSettingsForm(wtdp, wtlang, rcs);
      }
      return instance;
    }

    #endregion

    #region ------------- Events ------------------

    private void RCWinNCSettingsForm_Load(object sender, EventArgs e)
    {
      // Skips reading RCSettings while the form is hosted in a designer.
      if (Site != null && Site.DesignMode)
        return;
      Refresh();
    }

    public override void Translate()
    {
      Translator.Translate(this, true, false);
    }

    public override void Refresh()
    {
      rbt_FDAMode.Checked = RCSettings.TrackMode == TrackModes.FDA;
      rbt_ISOMode.Checked = RCSettings.TrackMode == TrackModes.ISO;
      rbt_NoMode.Checked = RCSettings.TrackMode == TrackModes.None;

      base.Refresh();
    }

    protected virtual void UpdateRCSettings()
    {
      // Any state other than none or ISO becomes FDA, including no button checked.
      RCSettings.TrackMode = rbt_NoMode.Checked ? TrackModes.None : 
                            (rbt_ISOMode.Checked ? TrackModes.ISO : TrackModes.FDA);
    }

    protected virtual void UpdateDataSource()
    {
      UpdateRCSettings();
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
      // Settings are written before Close, so they are stored even though the form goes away.
      btn_Apply_Click(sender, e);
      Close();
    }

    private void btn_Apply_Click(object sender, EventArgs e)
    {
      UpdateDataSource();
    }

    private void btn_Cancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void btn_UserRights_Click(object sender, EventArgs e)
    {
      // Modal, so this form waits until the user dialog closes.
      frmAppUsers frm = new frmAppUsers(WTDP);
      frm.ShowDialog();
    }

    #endregion    
  }
}
