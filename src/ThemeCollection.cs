namespace NorleNia.Themes
{
    using System.Collections.Generic;

    /// <summary>
    /// The themes in the order of the designer's list.
    /// </summary>
    public class ThemeCollection : List<Theme>
    {
        /// <summary>
        /// The theme at the zero-based index: the very object that was added.
        /// </summary>
        public Theme Item(int Index)
        {
            return this[Index];
        }
    }
}
