using System;
using AlneNex.SlimData;
using System.IO;
using System.Xml;
using System.Drawing;
using AlneNex.Windows.Forms.Mobile;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace AlneNex.RateThings
{
	/// <summary>
	/// Represents an image file.
	/// </summary>
	public class ImageFile : UniqueItem
	{
		private Dictionary<Size, Image> m_cachedImages = new Dictionary<Size, Image>();
		private Size m_size = Size.Empty;
		/// <summary>
		/// With the default empty size, any positive request exceeds it, so nothing is cached until
		/// this is raised.
		/// </summary>
		public static Size MaxCachedSize = Size.Empty; // Don't cache if maxSize is greater than this size.

		/// <summary>
		/// Creates a new ImageFile.
		/// </summary>
		public ImageFile()
		{
		}

		/// <summary>
		/// Creates a new ImageFile with the specified GUID.
		/// </summary>
		/// <param name="guid">GUID to use.</param>
		public ImageFile(Guid guid)
			: base(guid)
		{
		}

		private string ImageFilename
		{
			// One PNG per item in the data folder, named by its GUID, so each GUID maps to exactly
			// one file.
			get { return Path.Combine(Program.DataFolder, Guid.ToString() + ".png"); }
		}

		/// <summary>
		/// Size of the image.
		/// </summary>
		public Size Size
		{
			get { return m_size; }
		}

		/// <summary>
		/// Deletes the image file from disk.
		/// </summary>
		public void DeleteImage()
		{
			try
			{
				m_cachedImages.Clear();
				if (File.Exists(ImageFilename))
				{
					File.Delete(ImageFilename);
					// The size is reset only when a file actually existed; deleting a missing file
					// leaves it unchanged.
					m_size = Size.Empty;
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException("An unexpected error occurred deleting the image file.", ex);
			}
		}

		/// <summary>
		/// Loads the image from disk.
		/// </summary>
		/// <returns>The image loaded.</returns>
		public Image LoadImage()
		{
			try
			{
				Bitmap bitmap = new Bitmap(ImageFilename);
				// Keeps Size in step with the file on disk, which is what Save later writes.
				m_size = bitmap.Size;
				return bitmap;
			}
			catch (Exception ex)
			{
				throw new ApplicationException("An unexpected error occurred loading an image file.", ex);
			}
		}

		/// <summary>
		/// Loads the image from disk, resizing it to the size specified.
		/// </summary>
		/// <param name="maxSize">Maximum dimensions of the image.</param>
		/// <returns>The image loaded.</returns>
		public Image LoadImage(Size maxSize)
		{
			try
			{
				// Requests larger than the cache limit on either side are resized fresh each time
				// and are not stored.
				if (maxSize.Width > MaxCachedSize.Width || maxSize.Height > MaxCachedSize.Height)
					return Tools.ResizeImage(new Bitmap(ImageFilename), maxSize, true);

				Image image = null;
				if (!m_cachedImages.TryGetValue(maxSize, out image))
				{
					image = Tools.ResizeImage(new Bitmap(ImageFilename), maxSize, true);
					// Cached images are keyed by the exact requested size and stay in memory until
					// the file is saved or deleted. Callers receive the shared instance, not a copy.
					m_cachedImages.Add(maxSize, image);
				}

				return image;
			}
			catch (Exception ex)
			{
				throw new ApplicationException("An unexpected error occurred loading an image file.", ex);
			}
		}

		/// <summary>
		/// Saves the image to disk. If null, deletes the image file from disk.
		/// </summary>
		/// <param name="image">Image to save.</param>
		public void SaveImage(Image image)
		{
			// Handle null image.
			if (image == null)
			{
				DeleteImage();
				return;
			}

			try
			{
				// Resize image, if needed.
				Size maxSize = Screen.PrimaryScreen.Bounds.Size;
				// The bound is a square with the longer screen side, so an image keeps the same
				// limit in either orientation. For example, 240x320 gives a 320x320 bound.
				maxSize.Width = maxSize.Height = System.Math.Max(maxSize.Width, maxSize.Height);
				image = Tools.ResizeImage(image, maxSize, true);

				image.Save(ImageFilename, ImageFormat.Png);
				m_cachedImages.Clear();
				// The stored size is the size after resizing, not the size of the input image.
				m_size = image.Size;
			}
			catch (Exception ex)
			{
				throw new ApplicationException("An unexpected error occurred saving the image file.", ex);
			}
		}

		/// <summary>
		/// Loads the data from a XmlNode, if possible. Implemented by derived classes.
		/// </summary>
		/// <param name="node">Node to load from.</param>
		/// <returns>True if loading was successful.</returns>
		protected override bool Load(XmlNode node)
		{
			XmlAttribute attribute = node.Attributes["Height"];
			if (attribute != null)
			{
				// A missing attribute leaves that dimension at its current value; a value that is
				// not a number throws.
				m_size.Height = XmlConvert.ToInt32(attribute.Value);
			}
			attribute = node.Attributes["Width"];
			if (attribute != null)
			{
				m_size.Width = XmlConvert.ToInt32(attribute.Value);
			}

			return true;
		}

		/// <summary>
		/// Saves the data to an XmlWriter.
		/// </summary>
		/// <param name="writer">Writer to save to.</param>
		protected override void Save(XmlWriter writer)
		{
			writer.WriteAttributeString("Height", XmlConvert.ToString(m_size.Height));
			writer.WriteAttributeString("Width", XmlConvert.ToString(m_size.Width));
		}
	}
}
