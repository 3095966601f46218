/*
 * Sets up and starts the weighing terminal: crash handlers first, then server settings from
 * app.config into Common, then the login form on an STA thread.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using log4net;
using Cyvalix.WmsWeigh.Models;

namespace Cyvalix.WmsWeigh
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs first so that failures in the later startup steps also reach a handler.
            ExceptionHandle();
            // AppSettings gives null for a missing key, and HttpService would then build URLs from
            // the relative path alone.
            Common.Appid = ConfigurationManager.AppSettings["Appid"];
            Common.BaseUrl = ConfigurationManager.AppSettings["BaseUrl"];

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmLogin());
        }

        private static void ExceptionHandle()
        {
            Application.ThreadException += (o, e) =>
            {
                // Empty catch, so an error while showing the box or logging cannot escape from
                // inside the handler.
                try
                {
                    MessageBox.Show($"应用程序出现异常：{e.Exception.Message}。请联系管理员", "系统异常");
                    // The logger is named after the event-args type, not the class that threw.
                    var logger = LogManager.GetLogger(e.GetType());
                    logger.Fatal(e.Exception.Message, e.Exception);
                }
                catch { }
            };

            AppDomain.CurrentDomain.UnhandledException += (o, e) =>
            {
                try
                {
                    MessageBox.Show("应用程序出现未处理的异常，请联系管理员", "系统异常");
                    var logger = LogManager.GetLogger(e.GetType());
                    logger.Fatal(e.ExceptionObject);
                }
                catch { }
            };
        }
    }
}
