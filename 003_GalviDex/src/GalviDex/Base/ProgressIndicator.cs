/*
 * Progress reporting for several WinForms targets: a no-op base, a plain ProgressBar, a bar plus a
 * caption control, a separate progress form, a form with a second detail bar, a tool strip bar and
 * a wait cursor. Callers set the range with Init, Show, report with PerformStep or SetText, then
 * Hide or Dispose, and Dispose calls Hide. Bar updates call Application.DoEvents so the UI keeps
 * repainting while long work runs on the UI thread.
 */
using System.Windows.Forms;

namespace GalviDex.Base
{
  #region Standard progress indicators deriving from IProgressIndicator
  /// <summary>
  /// Init stores the step and Dispose calls Hide; every other member does nothing, so subclasses
  /// override only what their target supports.
  /// </summary>
  public class DummyProgressIndicator : IProgressIndicator
  {
    public const int DefaultStep = 1;

    public DummyProgressIndicator() {}

    public virtual int Step { get; set; }
    public virtual void Show() { }
    public virtual void Hide() { }
    public virtual void Init(int minValue, int maxValue, int step, int initValue) { Step = step; }
    /// <summary>
    /// Shorthand for the range 0..maxValue, starting at 0 with step 1.
    /// </summary>
    public virtual void Init(int maxValue) { Init(0, maxValue, DefaultStep, 0); }
    public virtual void PerformStep(int stepSize = DefaultStep) { }
    public virtual void PerformStep(string stepDescription) { }
    public virtual void SetText(string text) { }
    public virtual void Dispose() { Hide(); }
  }
  
  public class ProgressBarIndicator : DummyProgressIndicator
  {
    protected System.Windows.Forms.ProgressBar progressBar;
    /// <summary>
    /// When false, the bar stays visible and Hide resets its value to Minimum instead.
    /// </summary>
    bool ChangeProgressbarVisibility;
    
    
    protected ProgressBarIndicator() {}
    public ProgressBarIndicator(ProgressBar pBar, bool changeProgressbarVisibility = true) 
    {
      progressBar = pBar; 
      ChangeProgressbarVisibility = changeProgressbarVisibility;
    }
    public override int Step { get { return progressBar.Step; } set { progressBar.Step = value; } }
    public override void Show() { if (ChangeProgressbarVisibility) progressBar.Visible = true; } 
    public override void Hide() { if (ChangeProgressbarVisibility) progressBar.Visible = false; else progressBar.Value = progressBar.Minimum;  } 
    public override void Init(int minValue, int maxValue, int step, int initValue) { progressBar.Minimum = minValue; progressBar.Maximum = maxValue; progressBar.Step = step; progressBar.Value = initValue; } 
    /// <summary>
    /// stepSize is written into the bar's Step on each call, so it replaces the step given to Init
    /// and stays for later steps.
    /// </summary>
    public override void PerformStep(int stepSize = DefaultStep) { progressBar.Step = stepSize; progressBar.PerformStep(); progressBar.Refresh(); Application.DoEvents(); }
  }
  
  public class ProgressBarWithText : ProgressBarIndicator
  {
    protected Control TextControl { get; set; }
    protected ProgressBarWithText() {}
    public ProgressBarWithText(ProgressBar pBar, Control textControl) : base(pBar) { TextControl = textControl; }
    public override void Show() { base.Show(); TextControl.Visible = true; }
    public override void Hide() { base.Hide(); TextControl.Visible = false; }
    /// <summary>
    /// Refresh and DoEvents show the text at once even while the UI thread is busy.
    /// </summary>
    public override void SetText(string text) { TextControl.Text = text; TextControl.Refresh(); Application.DoEvents(); }
  }
  
  public class ProgressFormIndicator : ProgressBarWithText
  {
    protected GalviDex.Controls.ProgressIndicatorForm progressForm;
    
    /// <summary>
    /// The parameterless base constructors leave progressBar null, so all bar members are
    /// overridden to use the form's prb_Process; the form is also the text control, so SetText
    /// changes its caption.
    /// </summary>
    public ProgressFormIndicator(GalviDex.Controls.ProgressIndicatorForm progressIndicatorForm = null)
    {
      progressForm = progressIndicatorForm ?? new GalviDex.Controls.ProgressIndicatorForm();
      TextControl = progressForm;
    }
    public override int Step { get { return progressForm.prb_Process.Step; } set { progressForm.prb_Process.Step = value; } }
    public override void Show() { progressForm.Show(); progressForm.Activate(); }
    /// <summary>
    /// The form is closed, not hidden; Close disposes a form shown modelessly.
    /// </summary>
    public override void Hide() { progressForm.Close(); }
    public override void Init(int minValue, int maxValue, int step, int initValue) { progressForm.prb_Process.Minimum = minValue; progressForm.prb_Process.Maximum = maxValue; progressForm.prb_Process.Step = step; progressForm.prb_Process.Value = initValue; }
    public override void PerformStep(int stepSize = DefaultStep) { progressForm.prb_Process.Step = stepSize; progressForm.prb_Process.PerformStep(); Application.DoEvents(); }
  }
  
  public class DetailedProgressFormIndicator : ProgressFormIndicator
  {
    ProgressBarIndicator PBIndicator;
    
    /// <summary>
    /// base() sets up a plain form first, and it is replaced here by the detailed one, which the
    /// cast below relies on.
    /// </summary>
    public DetailedProgressFormIndicator(GalviDex.Controls.DetailedProgressIndicatorForm progressIndicatorForm = null) : base() 
    {
      progressForm = progressIndicatorForm ?? new GalviDex.Controls.DetailedProgressIndicatorForm();
      TextControl = progressForm;
      // Visibility changes are off, so Hide on this detail indicator only resets the detail bar's
      // value.
      PBIndicator = new ProgressBarIndicator(((GalviDex.Controls.DetailedProgressIndicatorForm)progressForm).prb_Details, false);
    }
    /// <summary>
    /// Lets callers report sub-steps on the detail bar apart from the main bar.
    /// </summary>
    public IProgressIndicator GetSecondProgressIndicator() { return PBIndicator; }
  }
  
  public class ToolStripProgressBarIndicator : DummyProgressIndicator
  {
    private System.Windows.Forms.ToolStripProgressBar progressBar;
    public ToolStripProgressBarIndicator(ToolStripProgressBar pBar) 
    {
      progressBar = pBar; 
    }
    public override int Step { get { return progressBar.Step; } set { progressBar.Step = value; } }
    public override void Show() { progressBar.Visible = true; } 
    public override void Hide() { progressBar.Visible = false; } 
    public override void Init(int minValue, int maxValue, int step, int initValue) { progressBar.Minimum = minValue; progressBar.Maximum = maxValue; progressBar.Step = step; progressBar.Value = initValue; } 
    public override void PerformStep(int stepSize = DefaultStep) { progressBar.Step = stepSize; progressBar.PerformStep(); Application.DoEvents(); }
  }
  
  public class WaitingProgressIndicator : DummyProgressIndicator
  {
    /// <summary>
    /// Returns an instance already shown, so the wait cursor is active at once; the inherited
    /// Dispose calls Hide and restores the default cursor.
    /// </summary>
    public static WaitingProgressIndicator GetInstance() { var pi = new WaitingProgressIndicator(); pi.Show(); return pi; }
    public override void Show() { Cursor.Current = Cursors.WaitCursor; }
    public override void Hide() { Cursor.Current = Cursors.Default; }
    public override void Init(int minValue, int maxValue, int step, int initValue) {}
    public override void Init(int maxValue) {}
    public override void PerformStep(int stepSize = DefaultStep) {}
    public override void SetText(string text) {}
  }
  #endregion
}
