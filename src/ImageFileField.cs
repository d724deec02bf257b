using System;
using System.Drawing;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	/// <summary>
	/// A field showing the picture of an <see cref="ImageFile"/>, loaded at the size it is drawn.
	/// </summary>
	class ImageFileField : Field
	{
		Image m_image;
		Size m_loadedSize;

		public ImageFileField(ImageFile imageFile)
		{
			ImageFile = imageFile;
			Alignment = ContentAlignmentEx.Center;
		}

		public ImageFile ImageFile { get; private set; }

		/// <summary>
		/// The picture as last loaded; null has it loaded again when next drawn.
		/// </summary>
		public Image Image
		{
			get { return m_image; }
			set { m_image = value; Invalidate(); }
		}

		/// <summary>
		/// The picture's size scaled down to fit a square of the width, or the thing's small image
		/// size when the picture's size is not known.
		/// </summary>
		public override Size GetPreferredSize(Graphics g, Font font, int width)
		{
			Size size = ImageFile.Size.IsEmpty ? Thing.SmallImageSize : ImageFile.Size;
			if (size.Width > width || size.Height > width)
			{
				int longest = Math.Max(size.Width, size.Height);
				size = new Size(Math.Max(1, size.Width * width / longest), Math.Max(1, size.Height * width / longest));
			}
			return size;
		}

		public override void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor)
		{
			if (m_image == null || m_loadedSize != bounds.Size)
			{
				try
				{
					m_image = ImageFile.LoadImage(bounds.Size);
					m_loadedSize = bounds.Size;
				}
				catch (ApplicationException)
				{
					return;
				}
			}
			g.DrawImage(m_image, Align(m_image.Size, bounds));
		}
	}
}
