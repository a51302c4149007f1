namespace NorleNia.HelperClass
{
    using NorleNia.Themes;

    /// <summary>
    /// State shared between the theme designer and its Save As dialog.
    /// </summary>
    public static class clsModule
    {
        public static ThemeCollection MyThemeCollection;
        public static bool SaveAsContinue;
        public static string SaveThemeAsName;
    }
}
