/*
 * Checks the two image lookups by resource key: GetBitmap with one full key, and GetBitmapsAt with
 * a key prefix.
 */
using System.Drawing;

using Xunit;

namespace Torrimex.Navsuite.Common.ImageLoader.Tests
{
    public class ILTests
    {
        [Fact]
        public void GetBitmapGivesTheEmbeddedImageOrNull()
        {
            Bitmap icon = IL.GetBitmap("Standard.ApplicationIcons.80X120_Phone.jpg");

            Assert.Equal(new Size(80, 120), icon.Size);
            Layouts.AssertColour(Layouts.Colours[2], icon.GetPixel(40, 60));
            // The expected null shows that a key must match in full, its .jpg ending included.
            Assert.Null(IL.GetBitmap("Standard.ApplicationIcons.80X120_Phone"));
        }

        [Fact]
        public void GetBitmapsAtGivesEveryMatchKeyedWithoutTheNamespace()
        {
            var icons = IL.GetBitmapsAt("Standard.ApplicationIcons.120X120_");

            // Four matches are expected, one for each ApplicationType member.
            Assert.Equal(4, icons.Count);
            Assert.Equal(new Size(120, 120), ((Bitmap)icons["Standard.ApplicationIcons.120X120_Media.jpg"]).Size);
            Assert.Empty(IL.GetBitmapsAt("Standard.Missing."));
        }
    }
}
