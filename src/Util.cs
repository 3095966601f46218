using System.Media;
using System.Windows.Forms;
using log4net;
using Cyvalix.WmsWeigh.Properties;

namespace Cyvalix.WmsWeigh
{
    public class Util
    {
        public static AppSetting GetDefaultAppSetting()
        {
            return AppSetting.Default;
        }

        /// <summary>
        /// 发出提示声音
        /// </summary>
        /// <param name="isSuccess"></param>
        public static void PlaySound(bool isSuccess)
        {
            (isSuccess ? SystemSounds.Asterisk : SystemSounds.Hand).Play();
        }

        /// <summary>
        /// 显示错误警告信息
        /// </summary>
        /// <param name="message"></param>
        public static void ShowErrorMessage(string message)
        {
            // The warning sound is played before the message box, because the box blocks until the
            // user closes it.
            PlaySound(false);
            ShowMessage(message);
        }

        /// <summary>
        /// Blocks the calling thread until OK is pressed, so call it only from the UI thread.
        /// </summary>
        public static void ShowMessage(string msg)
        {
            System.Windows.Forms.MessageBox.Show(msg, "系统", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
    }
}
