namespace NorleNia.CodeJock
{
    using System;
    using System.IO;
    using XtremeTaskPanel;

    /// <summary>
    /// The Codejock style file and visual themes that the client's task panels and property grids
    /// take.
    /// </summary>
    public static class NORRELIXCodeJockThemescs
    {
        public static string CodeJockThemeDll = "Theme.dll";
        public static string CodeJockIniDll = "Normal.ini";

        /// <summary>
        /// The folder of the style files, beside the program, ending in a separator.
        /// </summary>
        public static string StylesPath()
        {
            try
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles") + Path.DirectorySeparatorChar;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static StandInVisualTheme GetPropertyGridTheme
        {
            get { return StandInVisualTheme.Office; }
        }

        public static StandInVisualTheme GetTaskPanelTheme
        {
            get { return StandInVisualTheme.Office; }
        }
    }
}
