using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// Helpers for mobile forms.
	/// </summary>
	public static class Tools
	{
		/// <summary>
		/// Scales an image down to fit inside a size; an image is never enlarged.
		/// </summary>
		/// <param name="image">Image to scale; it is not disposed.</param>
		/// <param name="maxSize">Largest width and height allowed.</param>
		/// <param name="keepAspectRatio">True to keep the proportions; false to cut each side that is
		/// too long to the limit.</param>
		/// <returns>The same image when it already fits, else a new Bitmap. No side is made smaller
		/// than one pixel.</returns>
		public static Image ResizeImage(Image image, Size maxSize, bool keepAspectRatio)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			int width = image.Width;
			int height = image.Height;

			if (width <= maxSize.Width && height <= maxSize.Height)
			{
				return image;
			}

			Size newSize;

			if (keepAspectRatio)
			{
				// Compare the ratios as cross products to find the tighter side, then scale the
				// other side by the same factor; long arithmetic avoids overflow.
				if ((long)maxSize.Width * height <= (long)maxSize.Height * width)
				{
					newSize = new Size(maxSize.Width, (int)((long)height * maxSize.Width / width));
				}
				else
				{
					newSize = new Size((int)((long)width * maxSize.Height / height), maxSize.Height);
				}
			}
			else
			{
				newSize = new Size(Math.Min(width, maxSize.Width), Math.Min(height, maxSize.Height));
			}

			newSize.Width = Math.Max(1, newSize.Width);
			newSize.Height = Math.Max(1, newSize.Height);

			Bitmap bitmap = new Bitmap(newSize.Width, newSize.Height, PixelFormat.Format32bppArgb);

			try
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
					graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
					graphics.SmoothingMode = SmoothingMode.HighQuality;
					graphics.CompositingQuality = CompositingQuality.HighQuality;

					// Mirroring at the edges keeps the filter from fading the border.
					using (ImageAttributes attributes = new ImageAttributes())
					{
						attributes.SetWrapMode(WrapMode.TileFlipXY);
						graphics.DrawImage(image, new Rectangle(Point.Empty, newSize), 0, 0, width, height, GraphicsUnit.Pixel, attributes);
					}
				}
			}
			catch
			{
				bitmap.Dispose();
				throw;
			}

			return bitmap;
		}
	}
}
