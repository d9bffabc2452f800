/*
 * Starts the Windows Forms program: enables visual styles and default text rendering before any
 * window exists, then runs Form1 until it closes.
 */
using System;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
