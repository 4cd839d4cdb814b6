using System.Drawing;

using Torrimex.Navsuite.Common.Enumerations;

namespace Torrimex.Navsuite.Common.ImageLoader
{
    /// <summary>
    /// All members are static and the private constructor stops instances; every merge returns a
    /// new bitmap and leaves both inputs unchanged.
    /// </summary>
    public class ImageMerge
    {
        private ImageMerge()
        {
            
        }

        /// <summary>
        /// Merges two images together. one is the image to appear where it's required, and
        /// the other is the background image.
        /// </summary>
        /// <param name="mergeSource">the array of images used to fill in the required locations</param>
        /// <param name="mergeTarget">the background image, which provides where there is no source</param>
        /// <param name="displayType">the display type</param>
        /// <returns>the merged image</returns>
        public static Bitmap MergeImages(Bitmap[] mergeSource, Bitmap mergeTarget, DisplayType displayType)
        {
            Bitmap tmpBitmap = null;

            // Null or empty sources, or no background, give null rather than a plain copy of the
            // background.
            if (mergeSource == null || mergeSource.Length < 1 || mergeTarget == null)
            {
                return tmpBitmap;
            }

            // Each source is copied so the scaled copies made by the layouts never share state
            // with the caller's bitmaps; a null entry stays null, and a layout that reads it
            // throws.
            Bitmap[] tmpBitmaps = new Bitmap[mergeSource.Length];

            // create target array of bitmaps.
            for (int i = 0; i < tmpBitmaps.Length; i++)
            {
                if (mergeSource[i] != null)
                {
                    tmpBitmaps[i] = new Bitmap(mergeSource[i]);
                }
            }
            
            // put together the images
            switch(displayType)
            {
                case DisplayType.One:
                    tmpBitmap = MergeOneOnly(tmpBitmaps, mergeTarget);
                    break;
                case DisplayType.OneSide:
                    tmpBitmap = MergeOneToOne(tmpBitmaps, mergeTarget);
                    break;
                case DisplayType.TwoSides:
                    tmpBitmap = MergeTwoToOne(tmpBitmaps, mergeTarget);
                    break;
                case DisplayType.ThreeSides:
                    tmpBitmap = MergeThreeToOne(tmpBitmaps, mergeTarget);
                    break;
                case DisplayType.FourEqual:
                    tmpBitmap = MergeFourEqual(tmpBitmaps, mergeTarget);
                    break;
            }

            // The layouts only read the copies, so they are released once the merge is done.
            foreach (Bitmap copy in tmpBitmaps)
            {
                if (copy != null)
                {
                    copy.Dispose();
                }
            }

            return tmpBitmap;
        }
        
        /// <summary>
        /// Merges the only one.
        /// </summary>
        /// <param name="mergeSource">The merge source.</param>
        /// <param name="mergeTarget">The merge target.</param>
        /// <returns>merged image</returns>
        private static Bitmap MergeOneOnly (Bitmap[] mergeSource, Bitmap mergeTarget)
        {
            // The source is scaled to the full background size, so every background pixel is
            // overwritten and the background only sets the size.
            Color sourcePixel = new Color();
            Bitmap tempBitmap = new Bitmap(mergeTarget);
            
            using (Bitmap imageOne = new Bitmap(mergeSource[0], new Size(tempBitmap.Width, tempBitmap.Height)))
            {
                for (int x = 0; x < imageOne.Width; x++)
                {
                    for (int y = 0; y < imageOne.Height; y++)
                    {
                        sourcePixel = imageOne.GetPixel(x, y);
                        tempBitmap.SetPixel(x, y, sourcePixel);
                    }
                }
            }

            return tempBitmap;
        }

        /// <summary>
        /// Merges the one to one.
        /// </summary>
        /// <param name="mergeSource">The merge source.</param>
        /// <param name="mergeTarget">The merge target.</param>
        /// <returns>merged image</returns>
        private static Bitmap MergeOneToOne(Bitmap[] mergeSource, Bitmap mergeTarget)
        {
            Color sourcePixel = new Color();
            Bitmap tempBitmap = new Bitmap(mergeTarget);
            // With odd widths the last column keeps the background; for example a width of 121
            // gives halves of 60 and one background column at x = 120.
            int imageWidth = tempBitmap.Width / 2;
            int imageHeight = tempBitmap.Height;

            using(Bitmap imageOne = new Bitmap(mergeSource[0], new Size(imageWidth, imageHeight)))
            using (Bitmap imageTwo = new Bitmap(mergeSource[1], new Size(imageWidth, imageHeight)))
            {
                for (int x = 0; x < imageWidth; x++)
                {
                    for (int y = 0; y < imageHeight; y++)
                    {
                        sourcePixel = imageOne.GetPixel(x, y);
                        // The first source goes on the right half and the second on the left, the
                        // reverse of their order in the array.
                        tempBitmap.SetPixel(x + imageWidth, y, sourcePixel);

                        sourcePixel = imageTwo.GetPixel(x, y);
                        tempBitmap.SetPixel(x, y, sourcePixel);
                    }
                }
            }

            return tempBitmap;
        }

        /// <summary>
        /// Merges the two to one.
        /// </summary>
        /// <param name="mergeSource">The merge source.</param>
        /// <param name="mergeTarget">The merge target.</param>
        /// <returns>merged image</returns>
        private static Bitmap MergeTwoToOne(Bitmap[] mergeSource, Bitmap mergeTarget)
        {
            Color sourcePixel = new Color();
            Bitmap tempBitmap = new Bitmap(mergeTarget);
            int imageWidth = tempBitmap.Width / 2;
            int imageHeight = tempBitmap.Height / 2;

            // The first source fills the whole height of the right half, while the other two each
            // take one quarter of the target. With odd widths the last column keeps the background.
            using (Bitmap imageOne = new Bitmap(mergeSource[0], new Size(imageWidth, tempBitmap.Height)))
            using (Bitmap imageTwo = new Bitmap(mergeSource[1], new Size(imageWidth, imageHeight)))
            using (Bitmap imageThree = new Bitmap(mergeSource[2], new Size(imageWidth, imageHeight)))
            {
                for (int x = imageWidth; x < imageWidth * 2; x++)
                {
                    for (int y = 0; y < tempBitmap.Height; y++)
                    {
                        sourcePixel = imageOne.GetPixel(x - imageWidth, y);
                        tempBitmap.SetPixel(x, y, sourcePixel);
                    }
                }

                for (int x = 0; x < imageWidth; x++)
                {
                    for (int y = 0; y < imageHeight; y++)
                    {
                        sourcePixel = imageTwo.GetPixel(x, y);
                        // The second source goes to the lower left and the third to the upper
                        // left.
                        tempBitmap.SetPixel(x, y + imageHeight, sourcePixel);

                        sourcePixel = imageThree.GetPixel(x, y);
                        tempBitmap.SetPixel(x, y, sourcePixel);
                    }
                }
            }

            return tempBitmap;
        }

        /// <summary>
        /// Merges the three to one.
        /// </summary>
        /// <param name="mergeSource">The merge source.</param>
        /// <param name="mergeTarget">The merge target.</param>
        /// <returns>merged image</returns>
        private static Bitmap MergeThreeToOne(Bitmap[] mergeSource, Bitmap mergeTarget)
        {
            Color sourcePixel = new Color();
            Bitmap tempBitmap = new Bitmap(mergeTarget);
            int imageHeight = tempBitmap.Height / 3;
            int imageWidth = tempBitmap.Width / 3;
            // For a width of 120, the big image is 80 wide and is placed at x = 40, so it fills x
            // 40 to 119 and the small images fill x 0 to 39.
            int imageWidthBig = tempBitmap.Width * 2 / 3;
            // The big image sits at an offset of Width/3 and is 2*Width/3 wide, which never passes
            // Width; when the width is not a multiple of 3, the last column keeps the background.
            int imageHeightBig = tempBitmap.Height;

            using (Bitmap imageOne = new Bitmap(mergeSource[0], new Size(imageWidthBig, imageHeightBig)))
            using (Bitmap imageTwo = new Bitmap(mergeSource[1], new Size(imageWidth, imageHeight)))
            using (Bitmap imageThree = new Bitmap(mergeSource[2], new Size(imageWidth, imageHeight)))
            using (Bitmap imageFour = new Bitmap(mergeSource[3], new Size(imageWidth, imageHeight)))
            {
                for (int x = 0; x < imageWidthBig; x++)
                {
                    for (int y = 0; y < imageHeightBig; y++)
                    {
                        sourcePixel = imageOne.GetPixel(x, y);
                        tempBitmap.SetPixel(x + imageWidth, y, sourcePixel);
                    }
                }
                
                for (int x = 0; x < imageWidth; x++)
                {
                    for (int y = 0; y < imageHeight; y++)
                    {
                        sourcePixel = imageTwo.GetPixel(x, y);
                        // The small images stack from the bottom up: the second source is at the
                        // bottom, the third in the middle and the fourth at the top. With a height
                        // not divisible by 3, the bottom rows keep the background.
                        tempBitmap.SetPixel(x, y + imageHeight * 2, sourcePixel);

                        sourcePixel = imageThree.GetPixel(x, y);
                        tempBitmap.SetPixel(x, y + imageHeight, sourcePixel);
                        
                        sourcePixel = imageFour.GetPixel(x, y);
                        tempBitmap.SetPixel(x, y, sourcePixel);
                    }
                }
            }

            return tempBitmap;
        }

        /// <summary>
        /// Merges the four equal.
        /// </summary>
        /// <param name="mergeSource">The merge source.</param>
        /// <param name="mergeTarget">The merge target.</param>
        /// <returns>merged image</returns>
        private static Bitmap MergeFourEqual(Bitmap[] mergeSource, Bitmap mergeTarget)
        {
            Color sourcePixel = new Color();
            Bitmap tempBitmap = new Bitmap(mergeTarget);
            int imageWidth = tempBitmap.Width / 2;
            int imageHeight = tempBitmap.Height / 2;

            //quarter are merged together
            using (Bitmap imageOne = new Bitmap(mergeSource[0], new Size(imageWidth, imageHeight)))
            using (Bitmap imageTwo = new Bitmap(mergeSource[1], new Size(imageWidth, imageHeight)))
            using (Bitmap imageThree = new Bitmap(mergeSource[2], new Size(imageWidth, imageHeight)))
            using (Bitmap imageFour = new Bitmap(mergeSource[3], new Size(imageWidth, imageHeight)))
            {
                for (int x = 0; x < imageWidth; x++)
                {
                    for (int y = 0; y < imageHeight; y++)
                    {
                        sourcePixel = imageOne.GetPixel(x, y);
                        // Quadrant order: the first source is upper right, the second lower right,
                        // the third lower left and the fourth upper left.
                        tempBitmap.SetPixel(x + imageWidth, y, sourcePixel);

                        sourcePixel = imageTwo.GetPixel(x, y);
                        tempBitmap.SetPixel(x + imageWidth, y + imageHeight, sourcePixel);

                        sourcePixel = imageThree.GetPixel(x, y);
                        tempBitmap.SetPixel(x, y + imageHeight, sourcePixel);

                        sourcePixel = imageFour.GetPixel(x, y);
                        tempBitmap.SetPixel(x, y, sourcePixel);
                    }
                }
            }
            
            return tempBitmap;
        }
    }
}
