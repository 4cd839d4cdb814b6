using System;
using System.IO;
using Torrimex.Navsuite.Common.Enumerations;
using System.Drawing;
using Torrimex.Navsuite.DataCommon;
using System.Collections.Generic;

namespace Torrimex.Navsuite.Common.ImageLoader
{
    /// <summary>
    /// Home page icon class 
    /// </summary>
    public class PageIconController
    {
        private const string FILE_EXTENSION = ".jpg";
        private static string _iconPath = string.Empty;

        /// <summary>
        /// Gets the page icons. if the icons have already been created, simply retrieves them, otherwise they will be created.
        /// </summary>
        public static Bitmap[] GetPageIcons()
        {
            // The path is read once and then kept for the process, so later changes to the setting
            // are not seen here; SaveIcon also writes through this cached value.
            if (_iconPath.Length == 0)
            {
                _iconPath = AppSettingsHelper.PageIconPath;
            }

            // Each slot i maps to page number i + 2, so the first page key read is PageKey
            // followed by "02".
            Bitmap[] pageIcons = new Bitmap[PageDataController.NumFavourites];
            RetrieveOrCreateIcons(_iconPath, pageIcons);

            return pageIcons;
        }

        /// <summary>
        /// Deletes all page icons any error is ignored the dir will be over written if it exists.
        /// </summary>
        public static void DeleteIcons()
        {
            // This reads the setting directly rather than the cached path, so it can clear a
            // different folder if the setting has changed since the first load.
            if (!Directory.Exists(AppSettingsHelper.PageIconPath))
            {
                return;
            }

            string[] iconArray = Directory.GetFiles(AppSettingsHelper.PageIconPath);
            foreach (string file in iconArray)
            {
                try
                {
                    // Each failed delete is ignored on its own, so a locked file does not stop the
                    // rest from being removed.
                    File.Delete(file);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Retrieves the icons if they already exist, creates them if they don't, regenerates the icons
        /// if any do not exist, and falls back to default icons if any error occurs.
        /// </summary>
        /// <param name="iconPath">the icon path.</param>
        /// <param name="pageIcons">the output page icon array</param>
        private static void RetrieveOrCreateIcons(string iconPath, Bitmap[] pageIcons)
        {
            if (string.IsNullOrEmpty(iconPath))
            {
                GetDefaultIcons(pageIcons);
                return;
            }

            DirectoryInfo dir = new DirectoryInfo(iconPath);
            if (!dir.Exists)
            {
                try
                {
                    // A failed create is ignored; the later save then throws and the default icons
                    // are used.
                    dir.Create();
                }
                catch (Exception)
                {
                }
            }

            string pageXmlPath = Path.Combine(DataDirectoryHelper.CurrentSchemaCurrentPath(DataType.Data), "pages.xml");

            // check if the pages.xml file exists - we don't want to regenerate the icons if there's no file
            // as that will result in the page names not being shown properly
            FileInfo pagesXMLFile = new FileInfo(pageXmlPath);
            // Without pages.xml the icons are not built or read, so page names do not show
            // wrongly; defaults are returned and nothing is cached.
            if (!pagesXMLFile.Exists)
            {
                GetDefaultIcons(pageIcons);
                return;
            }

            // check if icon does not exist - i.e. if the app version has been updated
            bool regenerateIcon = false;
            for (int i = 0; i < pageIcons.Length; ++i)
            {
                // Example: slot 0 is checked as PageKey + "02.jpg". One missing file causes all
                // the icons to be rebuilt, not only that one.
                String nextPath = PageDataController.PageKey + Convert.ToString(i + 2).PadLeft(2, '0') + FILE_EXTENSION;
                FileInfo iconFile = new FileInfo(Path.Combine(iconPath, nextPath));
                if (!iconFile.Exists)
                {
                    regenerateIcon = true;
                    break;
                }
            }

            if (regenerateIcon)
            {
                // If a build or a save fails partway, the icons already built are replaced by
                // defaults, though the files written before the failure stay on disk.
                try
                {
                    // Regenerate icon 
                    RegenerateIcons(pageIcons);
                    SaveIcons(pageIcons);
                }
                catch (Exception)
                {
                    GetDefaultIcons(pageIcons);
                }
            }
            else
            {
                // Retrieve icon if it exists
                try
                {
                    // The path is joined by plain concatenation, unlike the Path.Combine check
                    // above, so the icon path setting must end with a separator for both to refer
                    // to the same files.
                    String tempPath = iconPath + PageDataController.PageKey;
                    for (int i = 0; i < pageIcons.Length; ++i)
                    {
                        // The file is copied into a new bitmap and the loaded one disposed, so the
                        // file on disk is not left locked while the icon is in use.
                        using (Bitmap iconFile = (Bitmap)Bitmap.FromFile(tempPath + Convert.ToString(i + 2).PadLeft(2, '0') + FILE_EXTENSION))
                        {
                            pageIcons[i] = new Bitmap(iconFile);
                        }
                    }
                }
                catch (Exception)
                {
                    GetDefaultIcons(pageIcons);
                }
            }   
        }

        /// <summary>
        /// Gets the default background icons.
        /// </summary>
        /// <param name="pageIcons">The page icons.</param>
        private static void GetDefaultIcons(Bitmap[] pageIcons)
        {
            string baseKey = AppSettingsHelper.ImageResourceBasePath;

            for (int i = 0; i < pageIcons.Length; ++i)
            {
                // Every slot gets its own copy, and that copy is null if the resource cannot be
                // found; an icon already in the slot is released first.
                if (pageIcons[i] != null)
                {
                    pageIcons[i].Dispose();
                }

                pageIcons[i] = ImageLoader.IL.GetBitmap(baseKey + ".PageBackgrounds.Background.JPG");
            }
        }

        /// <summary>
        /// Regenerates all the page icons.
        /// </summary>
        private static void RegenerateIcons(Bitmap[] pageIcons)
        {
            string pageID;

            for (int i = 0; i < pageIcons.Length; ++i)
            {
                pageID = PageDataController.PageKey + Convert.ToString(i + 2).PadLeft(2, '0');
                // GetPageDisplayType returns a nullable value, and .Value throws if a page has no
                // display type; RetrieveOrCreateIcons then falls back to the default icons.
                pageIcons[i] = GenerateIcon(PageDataController.Instance.GetPageDisplayType(pageID).Value, 
                    PageDataController.Instance.GetPageApplications(pageID));
            }
        }

        /// <summary>
        /// Saves all the page icons.
        /// </summary>
        private static void SaveIcons(Bitmap[] pageIcons)
        {
            for (int i = 0; i < pageIcons.Length; ++i)
            {
                SaveIcon(PageDataController.PageKey + Convert.ToString(i + 2).PadLeft(2, '0'), pageIcons[i]);
            }
        }

        /// <summary>
        ///     Saves the jpg in the icon path.
        /// </summary>
        /// <param name="pageID">The Page ID.</param>
        /// <param name="pageIcon">The Page Icon.</param>
        public static void SaveIcon(string pageID, Bitmap pageIcon)
        {
            // The cached path and the page ID are joined by plain concatenation, so the folder
            // path must end with a separator.
            pageIcon.Save(_iconPath + pageID + FILE_EXTENSION, System.Drawing.Imaging.ImageFormat.Jpeg);
        }

        /// <summary>
        /// Generates an icon according to the display type and selected applications
        /// </summary>
        /// <param name="displayType">the display type, determines how the applications will be displayed</param>
        /// <param name="applications">the applications to be layed out in the new icon</param>
        public static Bitmap GenerateIcon(DisplayType displayType, List<ApplicationType?> applications)
        {
            // The array is sized from the application count, so a list shorter than the layout
            // needs throws on the assignments below.
            Bitmap[] source = new Bitmap[applications.Count];
            string baseKey = AppSettingsHelper.ImageResourceBasePath;
            
            switch(displayType)
            {
                case DisplayType.One:
                    // The size prefix picks a variant already close to the slot it fills, 120X120
                    // for a full square and 60X120 or 80X120 for a tall one, before MergeImages
                    // scales it again.
                    source[0] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[0].ToString() + FILE_EXTENSION);
                    break;
                case DisplayType.OneSide:
                    source[0] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "60X120_" + applications[0].ToString() + FILE_EXTENSION);
                    source[1] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "60X120_" + applications[1].ToString() + FILE_EXTENSION);
                    break;
                case DisplayType.TwoSides:
                    source[0] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "60X120_" + applications[0].ToString() + FILE_EXTENSION);
                    source[1] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[1].ToString() + FILE_EXTENSION);
                    source[2] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[2].ToString() + FILE_EXTENSION);
                    break;
                case DisplayType.FourEqual:
                    source[0] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[0].ToString() + FILE_EXTENSION);
                    source[1] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[1].ToString() + FILE_EXTENSION);
                    source[2] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[2].ToString() + FILE_EXTENSION);
                    source[3] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[3].ToString() + FILE_EXTENSION);
                    break;
                case DisplayType.ThreeSides:
                    source[0] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "80X120_" + applications[0].ToString() + FILE_EXTENSION);
                    source[1] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[1].ToString() + FILE_EXTENSION);
                    source[2] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[2].ToString() + FILE_EXTENSION);
                    source[3] = ImageLoader.IL.GetBitmap(baseKey + ".ApplicationIcons." + "120X120_" + applications[3].ToString() + FILE_EXTENSION);
                    break;
                default:
                    break;
            }

            // Resource names are case-sensitive, so the key ends in ".JPG" as the background does.
            Bitmap target = ImageLoader.IL.GetBitmap(baseKey + ".PageBackgrounds.Background.JPG");

            return ImageMerge.MergeImages(source, target, displayType);
        }
    }
}
