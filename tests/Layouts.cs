using System;
using System.Collections.Generic;
using System.Drawing;

using Torrimex.Navsuite.Common.Enumerations;
using Xunit;

namespace Torrimex.Navsuite.Common.ImageLoader.Tests
{
    /// <summary>
    /// Where ImageMerge's comments put each source, shared by the merge and page icon tests.
    /// </summary>
    public static class Layouts
    {
        /// <summary>
        /// The placeholder colour of each application, in ApplicationType order.
        /// </summary>
        public static readonly Color[] Colours = { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 0, 255), Color.FromArgb(255, 255, 0) };

        public static readonly Color Background = Color.FromArgb(128, 128, 128);

        /// <summary>
        /// Each display type with a point x, y and the index of the source found there, for every
        /// source it lays out on a 120 by 120 background.
        /// </summary>
        public static IEnumerable<object[]> Probes()
        {
            yield return new object[] { DisplayType.One, new[] { 60, 60, 0 } };
            yield return new object[] { DisplayType.OneSide, new[] { 90, 60, 0, 30, 60, 1 } };
            yield return new object[] { DisplayType.TwoSides, new[] { 90, 60, 0, 30, 90, 1, 30, 30, 2 } };
            yield return new object[] { DisplayType.ThreeSides, new[] { 80, 60, 0, 20, 100, 1, 20, 60, 2, 20, 20, 3 } };
            yield return new object[] { DisplayType.FourEqual, new[] { 90, 30, 0, 90, 90, 1, 30, 90, 2, 30, 30, 3 } };
        }

        /// <summary>
        /// Checks each probed point shows its source's colour.
        /// </summary>
        public static void AssertLaidOut(Bitmap merged, int[] probes)
        {
            Assert.Equal(new Size(120, 120), merged.Size);
            for (int i = 0; i < probes.Length; i += 3)
            {
                AssertColour(Colours[probes[i + 2]], merged.GetPixel(probes[i], probes[i + 1]));
            }
        }

        /// <summary>
        /// Compares colours, allowing for JPEG's small colour error.
        /// </summary>
        public static void AssertColour(Color expected, Color actual)
        {
            Assert.True(Math.Abs(expected.R - actual.R) < 16 && Math.Abs(expected.G - actual.G) < 16
                && Math.Abs(expected.B - actual.B) < 16, "expected " + expected + ", got " + actual);
        }
    }
}
