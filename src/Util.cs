/*
 * Helpers for the WinForms terminal: access to the saved user settings, parsing of scale serial
 * text into grams, and sound plus message-box feedback.
 */
using System;
using System.Globalization;
using System.Linq;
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
        /// 解析电子秤数据：取最后一个完整的数据帧（前后都有分隔符），返回以克为单位的重量，没有可解析的完整帧时返回null
        /// </summary>
        /// <param name="data">串口读到的数据</param>
        /// <param name="setting">DataFormat 0正序/1倒序，WeightFormat 0千克/1克，Separator 帧分隔符</param>
        public static int? ParseWeight(string data, AppSetting setting)
        {
            // For example, with '=' the text "=1.250=0.980=0.9" splits into four pieces. The last
            // piece may be a partial frame, so frames[2] "0.980" is taken and gives 980 g. Text
            // with fewer than two separators yields null, and null data throws.
            var frames = data.Split(setting.Separator);
            if (frames.Length < 3)
                return null;
            var frame = frames[frames.Length - 2].Trim();
            if (setting.DataFormat == 1)
                frame = new string(frame.Reverse().ToArray());
            // NumberStyles.Float accepts a sign, a decimal point and an exponent, but not
            // thousands separators.
            if (!decimal.TryParse(frame, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                return null;
            // Math.Round on a decimal rounds halves to even, so 0.0005 kg becomes 0 g, and a value
            // outside the int range throws OverflowException.
            return (int)Math.Round(setting.WeightFormat == 0 ? value * 1000 : value);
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
            // The sound starts before the message box, because MessageBox.Show blocks until it is
            // dismissed.
            PlaySound(false);
            ShowMessage(message);
        }

        public static void ShowMessage(string msg)
        {
            MessageBox.Show(msg, "系统", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
