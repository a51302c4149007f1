namespace NorleNia.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's images, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("NorleNia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap Save
        {
            get { return (Bitmap)ResourceManager.GetObject("Save", Culture); }
        }

        internal static Bitmap SaveAll
        {
            get { return (Bitmap)ResourceManager.GetObject("SaveAll", Culture); }
        }

        internal static Bitmap SaveFormDesign
        {
            get { return (Bitmap)ResourceManager.GetObject("SaveFormDesign", Culture); }
        }

        internal static Bitmap AlignTableCellMiddleCenter
        {
            get { return (Bitmap)ResourceManager.GetObject("AlignTableCellMiddleCenter", Culture); }
        }

        internal static Bitmap NewReport
        {
            get { return (Bitmap)ResourceManager.GetObject("NewReport", Culture); }
        }
    }
}
