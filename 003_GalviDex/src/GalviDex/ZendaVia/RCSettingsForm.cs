/*
 * Edits revision-tracking settings, adding check boxes for tool components, tool assemblies and
 * tool lists to the base mode dialog. Refresh copies the three flags into the boxes before the
 * base sets the mode buttons, and UpdateRCSettings writes them back before the base stores the
 * mode.
 */
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
  public partial class RCSettingsForm : RCWinNCSettingsForm
  {
    #region ------------- Constructors ------------

    private RCSettingsForm()
    {
      // The base constructor has already built gbx_RTMode and the buttons, which this
      // InitializeComponent then moves and resizes.
      InitializeComponent();
    }

    public RCSettingsForm(WTDataProvider wtdp, WTLanguage wtlang, RevisionControlSettings rcs)
      : base(wtdp, wtlang, rcs)
    {
      InitializeComponent();
    }

    private static RCSettingsForm instance;
    /// <summary>
    /// Kept apart from the base class's instance; while a live form exists, the arguments are
    /// ignored.
    /// </summary>
    public static RCSettingsForm GetInstance(WTDataProvider wtdp, WTLanguage wtlang, RevisionControlSettings rcs)
    {
      if (instance == null || instance.IsDisposed)
      {
        instance = new RCSettingsForm(wtdp, wtlang, rcs);
      }
      return instance;
    }

    #endregion

    #region ------------- Events ------------------

    public override void Refresh()
    {
      chk_Parts.Checked = ((RevisionControlSettings)RCSettings).TrackParts;
      chk_Tools.Checked = ((RevisionControlSettings)RCSettings).TrackTools;
      chk_Toollists.Checked = ((RevisionControlSettings)RCSettings).TrackToolLists;
      
      base.Refresh();
    }

    protected override void UpdateRCSettings()
    {
      ((RevisionControlSettings)RCSettings).TrackParts = chk_Parts.Checked;
      ((RevisionControlSettings)RCSettings).TrackTools = chk_Tools.Checked;
      ((RevisionControlSettings)RCSettings).TrackToolLists = chk_Toollists.Checked;
      
      base.UpdateRCSettings();
    }

    #endregion
  }
}
