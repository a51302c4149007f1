/*
 * Runs the theme designer form as the main window on a single-threaded apartment thread until that
 * form closes.
 */
namespace NorleNia
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// Opens the theme designer.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new Themes.frmThemeDesigner());
        }
    }
}
