/*
 * Checks ImageMerge.MergeImages with solid-colour sources on a solid grey background, so the
 * colour at a point shows which source, if any, covers it.
 */
using System.Drawing;
using System.Linq;

using Torrimex.Navsuite.Common.Enumerations;
using Xunit;

namespace Torrimex.Navsuite.Common.ImageLoader.Tests
{
    public class ImageMergeTests
    {
        /// <summary>
        /// Builds a width by height bitmap filled with one colour, disposing the Graphics before
        /// the bitmap is returned.
        /// </summary>
        private static Bitmap Solid(Color colour, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(colour);
            }

            return bitmap;
        }

        [Theory]
        [MemberData(nameof(Layouts.Probes), MemberType = typeof(Layouts))]
        public void MergeImagesPutsEachSourceWhereTheCommentsSay(DisplayType displayType, int[] probes)
        {
            // Takes one 10 by 10 source per probe triple; for example, TwoSides has nine ints,
            // giving three sources: red, green and blue.
            Bitmap[] sources = Layouts.Colours.Take(probes.Length / 3).Select(c => Solid(c, 10, 10)).ToArray();

            Layouts.AssertLaidOut(ImageMerge.MergeImages(sources, Solid(Layouts.Background, 120, 120), displayType), probes);
        }

        [Fact]
        public void MergeImagesLeavesTheLastColumnOfAnOddWidthToTheBackground()
        {
            Bitmap[] sources = Layouts.Colours.Take(3).Select(c => Solid(c, 10, 10)).ToArray();

            // At width 121, column 119 is expected to show source 0 on the right half, while
            // column 120 keeps the background.
            Bitmap merged = ImageMerge.MergeImages(sources, Solid(Layouts.Background, 121, 120), DisplayType.TwoSides);

            Layouts.AssertColour(Layouts.Colours[0], merged.GetPixel(119, 60));
            Layouts.AssertColour(Layouts.Background, merged.GetPixel(120, 60));
        }

        [Fact]
        public void MergeImagesGivesNullWithoutSourcesOrBackground()
        {
            Bitmap background = Solid(Layouts.Background, 120, 120);

            // A null source array, an empty one, or a null background each give null instead of an
            // image.
            Assert.Null(ImageMerge.MergeImages(null, background, DisplayType.One));
            Assert.Null(ImageMerge.MergeImages(new Bitmap[0], background, DisplayType.One));
            Assert.Null(ImageMerge.MergeImages(new[] { background }, null, DisplayType.One));
        }
    }
}
