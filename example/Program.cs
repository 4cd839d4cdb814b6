using System;
using System.Drawing;
using System.IO;

using Torrimex.Navsuite.Common.ImageLoader;
using Torrimex.Navsuite.DataCommon;

namespace Torrimex.Navsuite.Example
{
    /// <summary>
    /// Gets the favourite pages' icons and prints each one's size and file.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Prints each favourite page's icon size and the icon file written for it.
        /// </summary>
        public static void Main()
        {
            Bitmap[] icons = PageIconController.GetPageIcons();
            for (int i = 0; i < icons.Length; ++i)
            {
                string pageID = PageDataController.PageKey + Convert.ToString(i + 2).PadLeft(2, '0');
                string file = Path.GetFullPath(AppSettingsHelper.PageIconPath + pageID + ".jpg");
                Console.WriteLine("{0}: {1}x{2} icon, {3}", pageID, icons[i].Width, icons[i].Height, file);
            }
        }
    }
}
