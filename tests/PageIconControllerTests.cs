/*
 * Checks how PageIconController builds, saves, reads back and deletes favourite page icons, and
 * how PageDataController reads pages.xml. The constructor writes a known pages.xml and removes the
 * icon folder, so each test starts without saved icons. Each application's icon is expected to
 * show its Layouts colour, so one pixel tells which application an icon was built from.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

using Torrimex.Navsuite.Common.Enumerations;
using Torrimex.Navsuite.DataCommon;
using Xunit;

namespace Torrimex.Navsuite.Common.ImageLoader.Tests
{
    /// <summary>
    /// These tests share the icon and data folders, so they stay in one class, which xunit runs
    /// one test at a time.
    /// </summary>
    public class PageIconControllerTests
    {
        /// <summary>
        /// PageIconPath ends with a separator, so icon file names are appended to it directly.
        /// </summary>
        private readonly string _iconPath = AppSettingsHelper.PageIconPath;
        private readonly string _pagesXml = Path.Combine(DataDirectoryHelper.CurrentSchemaCurrentPath(DataType.Data), "pages.xml");

        /// <summary>
        /// Writes pages.xml with one application a favourite page, each in its own colour, and
        /// starts with no icon folder.
        /// </summary>
        public PageIconControllerTests()
        {
            string pages = "<Pages>";
            for (int i = 0; i < PageDataController.NumFavourites; ++i)
            {
                // Page02 to Page06 get Navigation, Media, Phone, Preferences and then Navigation
                // again, since i % 4 wraps over the four applications.
                pages += "<Page ID=\"Page0" + (i + 2) + "\" DisplayType=\"One\"><Application>" + (ApplicationType)(i % 4) + "</Application></Page>";
            }

            Directory.CreateDirectory(Path.GetDirectoryName(_pagesXml));
            // Page07 has no DisplayType, and its second Application element is empty; the
            // PageDataController test uses both.
            File.WriteAllText(_pagesXml, pages + "<Page ID=\"Page07\"><Application>Media</Application><Application /></Page></Pages>");
            if (Directory.Exists(_iconPath))
            {
                // Without this, icons saved by an earlier test would be read back instead of
                // built.
                Directory.Delete(_iconPath, true);
            }
        }

        [Theory]
        [MemberData(nameof(Layouts.Probes), MemberType = typeof(Layouts))]
        public void GenerateIconLaysOutTheApplicationsIcons(DisplayType displayType, int[] probes)
        {
            // Application i is the ApplicationType with value i, so source i shows Colours[i], as
            // the probes expect.
            List<ApplicationType?> applications = Enumerable.Range(0, probes.Length / 3).Select(i => (ApplicationType?)i).ToList();

            Layouts.AssertLaidOut(PageIconController.GenerateIcon(displayType, applications), probes);
        }

        [Fact]
        public void GetPageIconsBuildsAndSavesEveryIconFromPagesXml()
        {
            Bitmap[] icons = PageIconController.GetPageIcons();

            for (int i = 0; i < icons.Length; ++i)
            {
                Layouts.AssertColour(Layouts.Colours[i % 4], icons[i].GetPixel(60, 60));
                // Icon i belongs to the page numbered i + 2; for example, index 0 is saved as
                // Page02.jpg.
                Assert.True(File.Exists(_iconPath + "Page0" + (i + 2) + ".jpg"));
            }
        }

        [Fact]
        public void GetPageIconsReadsBackTheIconFiles()
        {
            PageIconController.GetPageIcons();
            // The first call has saved the icons; replacing Page03 with a 7 by 7 image shows that
            // the second call returns the file rather than a built icon.
            new Bitmap(7, 7).Save(_iconPath + "Page03.jpg");

            Assert.Equal(new Size(7, 7), PageIconController.GetPageIcons()[1].Size);
        }

        [Fact]
        public void GetPageIconsGivesTheBackgroundInEverySlotWithoutPagesXmlOrOnAnError()
        {
            File.Delete(_pagesXml);

            Bitmap[] icons = PageIconController.GetPageIcons();

            // Each slot is expected to hold its own bitmap, not one shared background.
            Assert.NotSame(icons[0], icons[1]);

            // A favourite page with no display type can't be built.
            File.WriteAllText(_pagesXml, "<Pages><Page ID=\"Page02\"><Application>Media</Application></Page></Pages>");
            // The icons built without pages.xml, and those built from a Page02 with no display
            // type, must both be all background.
            foreach (Bitmap icon in icons.Concat(PageIconController.GetPageIcons()))
            {
                Layouts.AssertColour(Layouts.Background, icon.GetPixel(60, 60));
            }
        }

        [Fact]
        public void SaveIconWritesTheIconIntoTheIconFolder()
        {
            // As in the program, GetPageIcons reads the icon folder setting first.
            PageIconController.GetPageIcons();
            PageIconController.SaveIcon("Page09", new Bitmap(7, 7));

            // Image.FromFile holds the file open until the image is disposed, which would stop the
            // folder from being deleted.
            using (Image saved = Image.FromFile(_iconPath + "Page09.jpg"))
            {
                Assert.Equal(new Size(7, 7), saved.Size);
            }
        }

        [Fact]
        public void DeleteIconsRemovesEveryIconSoTheyAreBuiltAgain()
        {
            PageIconController.GetPageIcons();
            new Bitmap(7, 7).Save(_iconPath + "Page03.jpg");

            PageIconController.DeleteIcons();

            Assert.Empty(Directory.GetFiles(_iconPath));
            // Page03 is rebuilt from pages.xml, so it shows Media's colour rather than the 7 by 7
            // file.
            Layouts.AssertColour(Layouts.Colours[1], PageIconController.GetPageIcons()[1].GetPixel(60, 60));

            // With no icon folder there is nothing to delete.
            Directory.Delete(_iconPath, true);
            PageIconController.DeleteIcons();
        }

        [Fact]
        public void PageDataControllerReadsPagesAsPagesXmlGivesThem()
        {
            Assert.Equal(DisplayType.One, PageDataController.Instance.GetPageDisplayType("Page04"));
            // The empty Application element reads as a null entry after Media.
            Assert.Equal(new ApplicationType?[] { ApplicationType.Media, null }, PageDataController.Instance.GetPageApplications("Page07"));
            Assert.Null(PageDataController.Instance.GetPageDisplayType("Page07"));
            Assert.Null(PageDataController.Instance.GetPageDisplayType("Page09"));
        }
    }
}
