using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Torrimex.Navsuite.Common.Enumerations;

namespace Torrimex.Navsuite.DataCommon
{
    /// <summary>
    /// Reads the pages from pages.xml, for example
    /// &lt;Pages&gt;&lt;Page ID="Page02" DisplayType="One"&gt;&lt;Application&gt;Media&lt;/Application&gt;&lt;/Page&gt;&lt;/Pages&gt;.
    /// </summary>
    public class PageDataController
    {
        /// <summary>
        /// Page IDs are this key and a two-digit number, for example "Page02".
        /// </summary>
        public const string PageKey = "Page";

        /// <summary>
        /// The number of favourite pages, Page02 to Page06.
        /// </summary>
        public const int NumFavourites = 5;

        private static readonly PageDataController _instance = new PageDataController();

        /// <summary>
        /// Gets the shared instance.
        /// </summary>
        public static PageDataController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Gets a page's display type, or null when the page or its display type is absent.
        /// </summary>
        /// <param name="pageID">the page ID</param>
        public DisplayType? GetPageDisplayType(string pageID)
        {
            XmlElement page = FindPage(pageID);
            if (page == null || !page.HasAttribute("DisplayType"))
            {
                return null;
            }

            return (DisplayType)Enum.Parse(typeof(DisplayType), page.GetAttribute("DisplayType"));
        }

        /// <summary>
        /// Gets a page's applications in document order; an empty entry is null.
        /// </summary>
        /// <param name="pageID">the page ID</param>
        public List<ApplicationType?> GetPageApplications(string pageID)
        {
            List<ApplicationType?> applications = new List<ApplicationType?>();
            XmlElement page = FindPage(pageID);
            if (page != null)
            {
                foreach (XmlElement application in page.GetElementsByTagName("Application"))
                {
                    applications.Add(application.InnerText.Length == 0
                        ? (ApplicationType?)null
                        : (ApplicationType)Enum.Parse(typeof(ApplicationType), application.InnerText));
                }
            }

            return applications;
        }

        /// <summary>
        /// Finds a page in pages.xml by its ID, or null when it isn't there.
        /// </summary>
        private static XmlElement FindPage(string pageID)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(DataDirectoryHelper.CurrentSchemaCurrentPath(DataType.Data), "pages.xml"));
            foreach (XmlElement page in document.DocumentElement.GetElementsByTagName("Page"))
            {
                if (page.GetAttribute("ID") == pageID)
                {
                    return page;
                }
            }

            return null;
        }
    }
}
