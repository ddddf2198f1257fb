using System;
using System.IO;
using System.Windows.Forms;

namespace GalviDex.Base
{
    /// <summary>
    /// Standard dialogs of the framework.
    /// </summary>
    public static class WTForms
    {
        /// <summary>
        /// Caption of the framework's message boxes: the name of the running program.
        /// </summary>
        public static string DefaultMessageHeader
        {
            get { return Path.GetFileNameWithoutExtension(Application.ExecutablePath); }
        }

        /// <summary>
        /// Lets the user pick a folder below root, starting at initialFolder.
        /// Throws WTUserAbortException when the user cancels.
        /// </summary>
        public static string AskUserForFolderPath(Environment.SpecialFolder root, string description, string initialFolder)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.RootFolder = root;
                dlg.Description = description;
                dlg.SelectedPath = initialFolder;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    throw new WTUserAbortException();
                }
                return dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Plain message box with the error, used when the framework's own error dialog cannot be shown.
        /// </summary>
        public static void DisplayErrorInfo(Exception e, bool showInnerExceptions, bool showStackTrace)
        {
            string text = e.Message;
            for (Exception inner = e.InnerException; showInnerExceptions && inner != null; inner = inner.InnerException)
            {
                text += "\n\n" + inner.Message;
            }
            if (showStackTrace)
            {
                text += "\n\n" + e.StackTrace;
            }
            MessageBox.Show(text, DefaultMessageHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Asks a yes/no question; a null caption gives DefaultMessageHeader.
        /// </summary>
        public static DialogResult ShowYesNoMessageBox(string text, string caption = null)
        {
            return MessageBox.Show(text, caption ?? DefaultMessageHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
