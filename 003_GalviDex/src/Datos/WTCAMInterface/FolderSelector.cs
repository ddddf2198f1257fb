/*
 * Pairs a path text box with a button that opens a folder picker and writes the chosen folder back
 * into the box; every text change calls the overridable OnValueChange hook.
 */
using System;
using System.Windows.Forms;
using Datos.TALLANOR.Util;
using GalviDex.Base;
using System.IO;
namespace Datos.WTCAMInterface
{
   public partial class FolderSelector : UserControl
   {
      public FolderSelector()
      {
         InitializeComponent();
         this.txtCurrentFolder.TextChanged += new EventHandler(OnValueChange);
      }

      protected virtual void OnValueChange(object sender, EventArgs e)
      {
      }
      public string Value
      {
         get { return txtCurrentFolder.Text; }
         set { txtCurrentFolder.Text = value; txtCurrentFolder.Refresh(); }
      }
      private void btnShowFolderSelectDialog_Click(object sender, EventArgs e)
      {
         try
         {
            // An empty box or a path to a missing directory makes the picker start in the
            // executable's folder.
            string initialFolder = (!string.IsNullOrEmpty(txtCurrentFolder.Text) && Directory.Exists(txtCurrentFolder.Text))
               ? txtCurrentFolder.Text
               : Path.GetDirectoryName(Application.ExecutablePath);

            // If this throws WTUserAbortException, the assignment below is skipped and the text
            // stays unchanged.
            string path = WTForms.AskUserForFolderPath(Environment.SpecialFolder.MyComputer, "", initialFolder);
            txtCurrentFolder.Text = path;
         }
         catch (WTUserAbortException) { }
      }
   }
}
