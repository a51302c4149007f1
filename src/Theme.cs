namespace NorleNia.Themes
{
    /// <summary>
    /// A report theme in the designer's list. XmlThemeDoc holds the theme XML once it has been
    /// fetched, and stays null until then.
    /// </summary>
    public class Theme
    {
        public string Name;
        public bool IsCustomized;
        public string XmlThemeDoc;
    }
}
