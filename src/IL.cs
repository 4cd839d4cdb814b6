using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Collections.Specialized;

using Torrimex.Toolkit.ExceptionManagement;
using Torrimex.Navsuite.ImageResources;

namespace Torrimex.Navsuite.Common.ImageLoader
{
    /// <summary>
    ///     Image Load class
    /// </summary>
    public class IL
    {
        /// <summary>
        /// Resource names are this prefix, a dot, then the key, so keys passed in must not start
        /// with it; GetBitmapsAt strips exactly this prefix plus one dot from each matched name.
        /// </summary>
        private const string NAMESPACE = "Torrimex.Navsuite.Common.ImageResources";

        /// <summary>
        ///     Gets a bitmap back from the Image Resources dll
        /// </summary>
        /// <param name="imageKey">
        ///     this is the resource key i.e. "preferences.settings_off.jpg"
        /// </param>
        /// <returns>a bitmap of the image</returns>
        public static Bitmap GetBitmap(string imageKey)
        {
            try
            {
                // Example: key "preferences.settings_off.jpg" becomes
                // "Torrimex.Navsuite.Common.ImageResources.preferences.settings_off.jpg", and the
                // match is case-sensitive.
                string resource = BuildResourcePath(imageKey);

                // we have to work out what the assembly is so we can load an embedded resource
                Assembly assy = Assembly.GetAssembly(typeof(ImageResources.ImageResources));

                // this will return the path inside the assembly, but not the path to the files
                Stream stream = assy.GetManifestResourceStream(resource);

                // if the stream is not null, we return the bitmap.
                if (null != stream)
                {
                    // The stream is not disposed here because a Bitmap built from a stream needs
                    // that stream open for as long as the bitmap is used.
                    return new Bitmap(stream);
                }
            }
            catch (Exception e)
            {
                // Any failure, such as unreadable image data, is published and turned into null,
                // so callers get null both for a missing resource and for a bad one.
                ExceptionManager.Publish(e);
                return null;
            }

            // if we get here, we couldnt find the resource
            return null;
        }

        /// <summary>
        ///     Gets a list of bitmaps located within the given image key path.
        /// </summary>
        /// <remarks>
        ///     This method is useful for animated images.
        ///     Example:  If we have the resource image SomeFolder.SubFolder.GreenSelectedIcon[0-9].png
        ///     Use   A = GetBitmapsAt( "SomeFolder.SubFolder.GreenSelectedIcon" )
        ///     To get all 10 images into the hybrid dictionary.
        /// </remarks>
        /// <param name="imageKey">The image key to look for the bitmaps in.</param>
        /// <returns>A hybrid dictionary of named bitmaps.</returns>
        public static HybridDictionary GetBitmapsAt(string imageKey)
        {
            try
            {
                // we have to work out what the assembly is so we can load an embedded resource
                Assembly assy = Assembly.GetAssembly(typeof(ImageResources.ImageResources));

                // this will return the path inside the assembly, but not the path to the files
                Stream stream = null;

                HybridDictionary tmpDic = new HybridDictionary();

                string name = string.Empty;

                // Every embedded name is scanned, so the cost grows with the size of the resource
                // library rather than with the number of matches.
                string[] names = assy.GetManifestResourceNames();
                string resource = BuildResourcePath(imageKey);
                foreach (string path in names)
                {
                    // if the resource path matches the input key path.  Get the bitmap,
                    // extract the file name out of the resource string and store it in the lookup dictionary
                    // with the key file name.
                    if (path.StartsWith(resource))
                    {
                        // The dictionary key is the resource name without the namespace and its
                        // dot, for example "SomeFolder.SubFolder.GreenSelectedIcon3.png".
                        name = path.Substring(NAMESPACE.Length + 1);
                        stream = assy.GetManifestResourceStream(path);

                        // Add throws on a duplicate key, and any throw here drops the bitmaps
                        // already loaded and the caller gets null instead of a partial set.
                        tmpDic.Add(name, new Bitmap(stream));
                    }
                }

                // An empty dictionary, not null, means that nothing matched.
                return tmpDic;
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                return null;
            }
        }

        /// <summary>
        ///     Builds a resource string based on our namespace and the image key
        /// </summary>
        private static string BuildResourcePath(string imageKey)
        {
            return string.Format("{0}.{1}", NAMESPACE, imageKey);
        }
    }
}
