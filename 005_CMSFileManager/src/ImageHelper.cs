using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;

namespace CMS.FileManager
{
    /// <summary>
    /// Image manipulation methods.
    /// </summary>
    public class ImageHelper
    {
        #region "Constants"
        /// <summary>
        /// Sentinel for GetResizedImage(int, int). A side passed as -1 is worked out from the other
        /// side so the aspect ratio is kept.
        /// </summary>
        public const int AUTOSIZE = -1;


        /// <summary>
        /// Position of a watermark on the image.
        /// </summary>
        public enum ImagePositionEnum
        {
            TopLeft, TopCenter, TopRight, MiddleLeft, Center, MiddleRight, BottomLeft, BottomCenter, BottomRight
        }


        /// <summary>
        /// Position by its name (in any case); BottomRight for an unknown name.
        /// </summary>
        public static ImagePositionEnum GetPositionEnum(string position)
        {
            ImagePositionEnum result;
            return Enum.TryParse(position, true, out result) ? result : ImagePositionEnum.BottomRight;
        }


        /// <summary>
        /// Resize mode by its name (in any case); auto for an unknown name.
        /// </summary>
        public static ImageResizeEnum GetResizeEnum(string resizeMode)
        {
            ImageResizeEnum result;
            return Enum.TryParse(resizeMode, true, out result) ? result : ImageResizeEnum.auto;
        }
        #endregion

        #region "Properties"
        private Image mImageData = null;
        /// <summary>
        /// Returns Image object representation of the data, which can be manipulated.
        /// </summary>
        public Image ImageData
        {
            get
            {
                return this.mImageData;
            }
        }


        /// <summary>
        /// Gets width of the object in pixels.
        /// </summary>
        public int ImageWidth
        {
            get
            {
                // With no image loaded, the size reads as 0. EnsureImageDimensions relies on this
                // to skip all sizing and return 0 x 0.
                if (this.mImageData == null)
                {
                    return 0;
                }

                return this.mImageData.Width;
            }
        }


        /// <summary>
        /// Gets height of the object in pixels.
        /// </summary>
        public int ImageHeight
        {
            get
            {
                if (this.mImageData == null)
                {
                    return 0;
                }

                return this.mImageData.Height;
            }
        }
        #endregion

        #region "Public methods"

        /// <summary>
        /// Loads an image from byte array.
        /// </summary>
        /// <param name="img">Image data</param>
        public void LoadImage(byte[] img)
        {
            // If the bytes can't be decoded, or are null, ImageData keeps its previous value and
            // nothing is thrown. Callers detect this through ImageWidth or ImageHeight being 0.
            try
            {
                MemoryStream ms = new MemoryStream(img);
                this.mImageData = new Bitmap(ms);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Determines if the extension is of a specified image type.
        /// </summary>
        /// <param name="extension">Extension to examine</param>
        /// <returns>True if extension is of a specified image file otherwise false is returned.</returns>
        public static bool IsImage(string extension)
        {
            bool result = false;

            // A null extension gives false. Leading dots are trimmed and case is ignored, so
            // ".JPG" and "jpg" both match.
            if (extension != null)
            {
                // Get the file extension in lowercase without dot (.)
                string ext = extension.ToLower().TrimStart('.');
                switch (ext)
                {
                    case "bmp":
                    case "gif":
                    case "ico":
                    case "png":
                    case "wmf":
                    case "jpg":
                    case "jpeg":
                    case "tiff":
                    case "tif":
                        result = true;
                        break;
                }
            }

            return result;
        }


        /// <summary>
        /// Determines if the extension is a SWF flash file.
        /// </summary>
        /// <param name="extension">Extension to examine.</param>
        /// <returns>true if extension is a flash file otherwise false is returned.</returns>
        public static bool IsFlash(string extension)
        {
            bool result = false;

            if (extension != null)
            {
                // Get the file extension in lowercase without dot (.)
                string ext = extension.ToLower().TrimStart('.');
                if (ext == "swf")
                {
                    result = true;
                }
            }

            return result;
        }


        /// <summary>
        /// Determines if the extension is an HTML webpage.
        /// </summary>
        /// <param name="extension">Extension to examine.</param>
        /// <returns>true if extension is an html file otherwise false is returned.</returns>
        public static bool IsHtml(string extension)
        {
            bool result = false;

            if (extension != null)
            {
                // Get the file extension in lowercase without dot (.)
                string ext = extension.ToLower().TrimStart('.');
                switch (ext)
                {
                    case "html":
                    case "htm":
                        result = true;
                        break;
                }
            }

            return result;
        }


        /// <summary>
        /// Gets the resized image, preserves the aspect ratio. One parameter might be height/width, others has it's value calculated from the ratio.
        /// If both parameters are set to autosize, the original size is used.
        /// </summary>
        /// <param name="width">Desired image width, pass -1 for autosize.</param>
        /// <param name="height">Desired image height, pass -1 for autosize.</param>
        public Image GetResizedImage(int width, int height)
        {
            // Example: height 100 on a 400 x 200 image gives rate 0.5 and width 200.
            // Convert.ToInt32 rounds to the nearest whole pixel. An image must be loaded before
            // this is called.
            if ((width == AUTOSIZE) && (height != AUTOSIZE))
            {
                double rate = Convert.ToDouble(height) / Convert.ToDouble(this.ImageData.Height);
                width = Convert.ToInt32(this.ImageData.Width * rate);
            }
            else if ((width != AUTOSIZE) && (height == AUTOSIZE))
            {
                double rate = Convert.ToDouble(width) / Convert.ToDouble(this.ImageData.Width);
                height = Convert.ToInt32(this.ImageData.Height * rate);
            }
            else if ((width == AUTOSIZE) && (height == AUTOSIZE))
            {
                // Both sizes are autosized, keep the original size
                height = this.ImageData.Height;
                width = this.ImageData.Width;
            }

            // When neither side is -1, both values are used as given, so the aspect ratio is not
            // kept in that case.
            return this.ResizeImage(width, height);
        }


        /// <summary>
        /// Gets the resized image with a specified maximal side size. Preserves the ratio.
        /// </summary>
        /// <param name="maxSideSize">Maximal side size.</param>
        public Image GetResizedImage(int maxSideSize)
        {
            int newWidth = this.ImageData.Width;
            int newHeight = this.ImageData.Height;
            double rate = 0;

            // This only shrinks. An image whose sides are both within maxSideSize is copied at its
            // original size.
            if ((maxSideSize < this.ImageData.Width) ||
                 (maxSideSize < this.ImageData.Height))
            {
                // The longer side is set to maxSideSize. Example: 800 x 600 with max 400 gives
                // rate 0.5 and 400 x 300. A square image takes the height branch, with the same
                // result.
                if (this.ImageData.Width > this.ImageData.Height)
                {
                    newWidth = maxSideSize;
                    rate = Convert.ToDouble(newWidth) / Convert.ToDouble(this.ImageData.Width);
                    newHeight = Convert.ToInt32(this.ImageData.Height * rate);
                }
                else
                {
                    newHeight = maxSideSize;
                    rate = Convert.ToDouble(newHeight) / Convert.ToDouble(this.ImageData.Height);
                    newWidth = Convert.ToInt32(this.ImageData.Width * rate);
                }
            }

            return this.ResizeImage(newWidth, newHeight);
        }


        /// <summary>
        /// Resizes the image to the given dimensions.
        /// </summary>
        /// <param name="width">New width</param>
        /// <param name="height">New height</param>
        private Image ResizeImage(int width, int height)
        {
            // Resize the image
            Image resizedImg = new Bitmap(width, height);
            Graphics g = System.Drawing.Graphics.FromImage(resizedImg);
            // SourceCopy replaces the blank bitmap's pixels, alpha included, instead of blending
            // over them.
            g.CompositingMode = CompositingMode.SourceCopy;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            ImageAttributes attrs = new ImageAttributes();

            // TileFlipXY makes bicubic sampling at the edges read mirrored pixels instead of empty
            // ones. This avoids a faint border on the resized image.
            attrs.SetWrapMode(WrapMode.TileFlipXY);

            // The whole source image, in pixels, is stretched onto the full new bitmap.
            g.DrawImage(this.ImageData,
                new Rectangle(0, 0, width, height),
                0, 0, this.ImageData.Width, this.ImageData.Height,
                GraphicsUnit.Pixel,
                attrs);

            return resizedImg;
        }


        /// <summary>
        /// Make sure the image size is within the width width and height limit. Returns a new size if needed,
        /// the value is not stored anywhere. If maxSideSize parameter is given, image is resized according to it.
        /// </summary>
        /// <param name="width">Width limit. -1 if no limit applies.</param>
        /// <param name="height">Height limit. -1 if no limit applies.</param>
        /// <param name="maxSideSize">Value of the maximal side. Width or height will be set to this value.</param>
        public int[] EnsureImageDimensions(int width, int height, int maxSideSize)
        {
            // Index 0 holds the width and index 1 the height.
            int[] newSize = new int[2];
            newSize[0] = this.ImageWidth;
            newSize[1] = this.ImageHeight;

            int newWidth = this.ImageWidth;
            int newHeight = this.ImageHeight;
            double rate = 0;

            // Check the dimensions
            if ((this.ImageWidth > 0) && (this.ImageHeight > 0))
            {
                // A positive maxSideSize takes precedence, and the width and height limits are
                // then ignored. Smaller images keep their size.
                if (maxSideSize > 0)
                {
                    if ((maxSideSize < this.ImageWidth) ||
                         (maxSideSize < this.ImageHeight))
                    {
                        if (this.ImageWidth > this.ImageHeight)
                        {
                            newWidth = maxSideSize;
                            rate = Convert.ToDouble(newWidth) / Convert.ToDouble(this.ImageWidth);
                            newHeight = Convert.ToInt32(this.ImageHeight * rate);
                        }
                        else
                        {
                            newHeight = maxSideSize;
                            rate = Convert.ToDouble(newHeight) / Convert.ToDouble(this.ImageHeight);
                            newWidth = Convert.ToInt32(this.ImageWidth * rate);
                        }
                    }
                }
                else
                {
                    // If either limit exceeds the original, both sides fall back to the original
                    // size. Example: 800 x 600 with limits 1000 x 300 gives 800 x 600.
                    newWidth = (width < 0) ? ((height < 0) ? this.ImageWidth : 0) : width;
                    newHeight = (height < 0) ? ((width < 0) ? this.ImageHeight : 0) : height;

                    // New dimensions cannot be more than the original size
                    if ((newWidth > this.ImageWidth) || (newHeight > this.ImageHeight))
                    {
                        newWidth = this.ImageWidth;
                        newHeight = this.ImageHeight;
                    }

                    // Recalculate the other parameter if one of the parameters was set to 0
                    if ((newWidth > 0) && (newHeight == 0))
                    {
                        rate = ((double) this.ImageWidth) / ((double) newWidth);
                        newHeight = (int) (this.ImageHeight / rate);
                    }
                    else if ((newWidth == 0) && (newHeight > 0))
                    {
                        rate = ((double) this.ImageHeight) / ((double) newHeight);
                        newWidth = (int) (this.ImageWidth / rate);
                    }
                }
            }

            // Save the properties
            newSize[0] = newWidth;
            newSize[1] = newHeight;

            return newSize;
        }


        public void SetRate(ref int newWidth, ref int newHeight, int maxSideSize)
        {
        }


        /// <summary>
        /// Gets modified thumbnail filename which contains the width and height
        /// </summary>
        public static string GetImagetThumbnailFileName(string guid, int width, int height) 
        {
            // Example: width 100 and height 50 append "_100_50" to the guid. No extension is
            // added.
            return guid + "_" + width + "_" + height;
        }

        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructor
        /// </summary>
        public ImageHelper()
        {
        }


        /// <summary>
        /// Constructor - Loads image at the same time
        /// </summary>
        /// <param name="imageData">Image Data</param>
        public ImageHelper(byte[] imageData)
        {
            this.LoadImage(imageData);
        }
        #endregion
    }
}
