/*
 * Handles unhandled exceptions from the UI thread and from other threads by showing an error
 * dialog that offers details, a clipboard copy or exit.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace GalviDex.Base
{
  public class WTAppExceptionHandler
  {
    string ErrorMessage;

    public WTAppExceptionHandler(string errorMessage)
    {
      ErrorMessage = errorMessage;
    }
    public void OnUIThreadException(object sender, ThreadExceptionEventArgs t)
    {
      ProcessException(t.Exception);
    }
    public void OnNonUIThreadException(object sender, UnhandledExceptionEventArgs t)
    {
      // Wraps ExceptionObject in a WTException so both handlers go through ProcessException.
      ProcessException(new WTException("Non-UI thread exception occured: {0}", t.ExceptionObject));
    }
    public void ProcessException(Exception e)
    {
      DialogResult result = DialogResult.Cancel;
      try
      {
        result = this.ShowThreadExceptionDialog(e);
      }
      catch
      {
        // If the dialog itself throws, a fallback display runs and the app exits whatever happens;
        // result stays Cancel, so the checks below do nothing.
        try
        {
          WTForms.DisplayErrorInfo(e, true, true);
        }
        finally
        {
          Application.Exit();
        }
      }
    
      // Exits the program when the user clicks Abort.
      if (result == DialogResult.Abort) 
      {
        Application.Exit();
      }
      if (result == DialogResult.Yes)
      {
        var msg = new GalviDex.Controls.CMessageBox();
        msg.BUT_OK = "OK";
        msg.BUT_CANCEL = "=>Clipboard";
        // The Cancel slot is labelled =>Clipboard, so picking it copies the product version and
        // the full exception text.
        if (msg.Show(e.ToString(), "Detailed Error:", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
        {
          Clipboard.SetText(Application.ProductVersion.ToString() + "\n\n" + e.ToString());
        }
      }
    }

    private DialogResult ShowThreadExceptionDialog(Exception e)
    {
      GalviDex.Controls.CMessageBox msg = new GalviDex.Controls.CMessageBox();
      // Labels are swapped against results; the switch maps back, so Cancel ("Abort") gives Abort,
      // No ("Yes") gives Yes, and anything else gives No.
      msg.BUT_YES = "No";
      msg.BUT_NO = "Yes";
      msg.BUT_CANCEL = "Abort";
      DialogResult result = msg.Show(ErrorMessage + "\n\n" + e.Message + "\n\nDo you want to see further Information?",
                        WTForms.DefaultMessageHeader, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
      switch (result)
      {
        case DialogResult.Cancel:
          return DialogResult.Abort;
        case DialogResult.No:
          return DialogResult.Yes;
        default:
          return DialogResult.No;
      }
    }
  }
}
