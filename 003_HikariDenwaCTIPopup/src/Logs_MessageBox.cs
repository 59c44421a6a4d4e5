/*
 * Writes each message and its caption to the debug log, then shows it in a standard message box
 * and returns the button the user pressed.
 */
using System;
using System.Windows.Forms;

namespace Hikari_Denwa_CTI_Popup
{
    /// <summary>
    /// メッセージをログに記録してからメッセージボックスを表示する
    /// </summary>
    public static class Logs_MessageBox
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Logs_MessageBox));

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            logger.Debug(caption + " : " + text);
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
