/*
 * Checks the image helper's resizing, its fitting of requested dimensions and its sorting of file
 * extensions, each against a blank PNG of known size built in memory by Load. The resize tests
 * pass a target width, height or longest side and compare the size of the returned image. The
 * dimension tests compare the two-element width and height array returned for a request.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using CMS.FileManager;

using Xunit;

namespace CMS.Tests
{
    public class ImageHelperTests
    {
        /// <summary>
        /// Encodes a blank bitmap of the given size as PNG bytes and builds the helper from that
        /// array; ToArray copies the bytes, so disposing the stream afterwards does not touch what
        /// the helper holds.
        /// </summary>
        private static ImageHelper Load(int width, int height)
        {
            using (var bmp = new Bitmap(width, height))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                return new ImageHelper(ms.ToArray());
            }
        }

        [Fact]
        public void ResizesLoadedImageKeepingRatio()
        {
            // AUTOSIZE for the width lets it follow the height: 400 by 200 scaled to height 100
            // gives a width of 400 × 100 / 200 = 200.
            var image = Load(400, 200).GetResizedImage(ImageHelper.AUTOSIZE, 100);

            Assert.Equal(new Size(200, 100), image.Size);
        }

        /// <summary>
        /// A -1 side is derived from the other side at the 2:1 ratio, so width 100 gives height 50.
        /// Both -1 keep the 400 by 200 original, and two given sides are used as they are, even
        /// though 50 by 50 changes the ratio.
        /// </summary>
        [Theory]
        [InlineData(100, -1, 100, 50)]
        [InlineData(-1, -1, 400, 200)]
        [InlineData(50, 50, 50, 50)]
        public void ResizeToWidthAndHeight(int width, int height, int expectedWidth, int expectedHeight)
        {
            Assert.Equal(new Size(expectedWidth, expectedHeight), Load(400, 200).GetResizedImage(width, height).Size);
        }

        /// <summary>
        /// The longer side is scaled to maxSide and the other side follows, so 200 by 400 with 100
        /// gives 50 by 100. A maxSide larger than the image leaves it at 400 by 200, so the image
        /// is not enlarged.
        /// </summary>
        [Theory]
        [InlineData(400, 200, 100, 100, 50)]
        [InlineData(200, 400, 100, 50, 100)]
        [InlineData(400, 200, 1000, 400, 200)]
        public void ResizeToMaxSide(int width, int height, int maxSide, int expectedWidth, int expectedHeight)
        {
            Assert.Equal(new Size(expectedWidth, expectedHeight), Load(width, height).GetResizedImage(maxSide).Size);
        }

        /// <summary>
        /// The image is 800 by 600 unless the last two values say otherwise, and zero means a value
        /// is not given. maxSide 400 alone gives 400 by 300, and a 600 by 800 image gives 300 by
        /// 400. A width of 400 alone gives a height of 300. A width of 1000 with height 300 gives
        /// 800 by 600, and 200 by 100 comes back as asked.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 400, 400, 300)]
        [InlineData(0, 0, 400, 300, 400, 600, 800)]
        [InlineData(0, 0, 1000, 800, 600)]
        [InlineData(400, 0, 0, 400, 300)]
        [InlineData(0, 300, 0, 400, 300)]
        [InlineData(1000, 300, 0, 800, 600)]
        [InlineData(200, 100, 0, 200, 100)]
        public void EnsureImageDimensions(int width, int height, int maxSide, int expectedWidth, int expectedHeight, int imageWidth = 800, int imageHeight = 600)
        {
            Assert.Equal(new[] { expectedWidth, expectedHeight }, Load(imageWidth, imageHeight).EnsureImageDimensions(width, height, maxSide));
        }

        /// <summary>
        /// Null image data leaves nothing to measure, so any request gives 0 by 0 and does not
        /// throw.
        /// </summary>
        [Fact]
        public void MissingDataLeavesNoImage()
        {
            var helper = new ImageHelper(null);

            Assert.Equal(new[] { 0, 0 }, helper.EnsureImageDimensions(100, 100, 50));
        }

        /// <summary>
        /// Extensions match with or without a leading dot and in any case; unknown text and null
        /// belong to none of the three kinds.
        /// </summary>
        [Theory]
        [InlineData(".JPG", true, false, false)]
        [InlineData("tif", true, false, false)]
        [InlineData(".Swf", false, true, false)]
        [InlineData("HTM", false, false, true)]
        [InlineData(".html", false, false, true)]
        [InlineData("txt", false, false, false)]
        [InlineData(null, false, false, false)]
        public void ClassifiesExtensions(string extension, bool image, bool flash, bool html)
        {
            Assert.Equal(new[] { image, flash, html }, new[] { ImageHelper.IsImage(extension), ImageHelper.IsFlash(extension), ImageHelper.IsHtml(extension) });
        }
    }
}
