using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// A part of an <see cref="ItemView"/>, docked inside it like a control.
	/// </summary>
	public abstract class Field
	{
		private ContentAlignmentEx m_alignment = ContentAlignmentEx.MiddleLeft;
		private DockStyle m_dock = DockStyle.Fill;
		private Font m_font;
		internal Field m_group;
		private ItemView m_view;

		public ContentAlignmentEx Alignment
		{
			get { return m_alignment; }
			set { m_alignment = value; Invalidate(); }
		}

		public DockStyle Dock
		{
			get { return m_dock; }
			set { m_dock = value; Invalidate(); }
		}

		/// <summary>
		/// The font of the field, or null for the font of the control showing it.
		/// </summary>
		public Font Font
		{
			get { return m_font; }
			set { m_font = value; Invalidate(); }
		}

		/// <summary>
		/// The view holding this field.
		/// </summary>
		public ItemView View
		{
			get { return m_group != null ? m_group.View : m_view; }
			internal set { m_view = value; }
		}

		/// <summary>
		/// The size the field wants when it may be at most <paramref name="width"/> wide.
		/// </summary>
		public abstract Size GetPreferredSize(Graphics g, Font font, int width);

		public abstract void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor);

		protected void Invalidate()
		{
			if (View != null) View.Invalidate();
		}

		/// <summary>
		/// Places content of the given size inside the bounds as the alignment says.
		/// </summary>
		protected Rectangle Align(Size size, Rectangle bounds)
		{
			int column = (int)m_alignment % 3;
			int row = (int)m_alignment / 3;
			return new Rectangle(
				bounds.X + (bounds.Width - size.Width) * column / 2,
				bounds.Y + (bounds.Height - size.Height) * row / 2,
				size.Width, size.Height);
		}

		/// <summary>
		/// Docks the fields inside the bounds in their order, drawing them unless
		/// <paramref name="draw"/> is false, and returns the height that they need.
		/// </summary>
		internal static int Arrange(IList<Field> fields, Graphics g, Font font, Color foreColor,
			Rectangle bounds, int spacing, bool draw)
		{
			int left = bounds.Left, top = bounds.Top, right = bounds.Right, bottom = bounds.Bottom;
			int dockedHeight = 0, fillHeight = 0;

			foreach (Field field in fields)
			{
				Font fieldFont = field.Font ?? font;
				Size size = field.GetPreferredSize(g, fieldFont, Math.Max(0, right - left));
				Rectangle rect;

				switch (field.Dock)
				{
					case DockStyle.Top:
						rect = new Rectangle(left, top, right - left, size.Height);
						top += size.Height;
						dockedHeight += size.Height;
						break;
					case DockStyle.Bottom:
						bottom -= size.Height;
						rect = new Rectangle(left, bottom, right - left, size.Height);
						dockedHeight += size.Height;
						break;
					case DockStyle.Left:
						rect = new Rectangle(left, top, size.Width, bottom - top);
						left += size.Width + spacing;
						fillHeight = Math.Max(fillHeight, size.Height);
						break;
					case DockStyle.Right:
						right -= size.Width;
						rect = new Rectangle(right, top, size.Width, bottom - top);
						right -= spacing;
						fillHeight = Math.Max(fillHeight, size.Height);
						break;
					default:
						rect = new Rectangle(left, top, right - left, bottom - top);
						fillHeight = Math.Max(fillHeight, size.Height);
						break;
				}

				if (draw && rect.Width > 0 && rect.Height > 0)
				{
					field.Draw(g, rect, fieldFont, foreColor);
				}
			}

			return dockedHeight + fillHeight;
		}
	}

	/// <summary>
	/// The fields of a view; a field added or replaced joins the view and redraws it.
	/// </summary>
	public class FieldCollection : Collection<Field>
	{
		private ItemView m_view;

		internal FieldCollection(ItemView view)
		{
			m_view = view;
		}

		protected override void InsertItem(int index, Field item)
		{
			base.InsertItem(index, item);
			Changed(item);
		}

		protected override void SetItem(int index, Field item)
		{
			base.SetItem(index, item);
			Changed(item);
		}

		private void Changed(Field field)
		{
			field.View = m_view;
			m_view.Invalidate();
		}
	}

	/// <summary>
	/// A field showing a text, wrapped to its width unless it is docked left or right.
	/// </summary>
	public class TextField : Field
	{
		private string m_text;

		public TextField(string text)
		{
			m_text = text ?? String.Empty;
		}

		public virtual string Text
		{
			get { return m_text; }
			set { m_text = value ?? String.Empty; Invalidate(); }
		}

		public override Size GetPreferredSize(Graphics g, Font font, int width)
		{
			string text = Text.Length == 0 ? " " : Text;
			SizeF size = (Dock == DockStyle.Left || Dock == DockStyle.Right) ?
				g.MeasureString(text, font) : g.MeasureString(text, font, Math.Max(1, width));
			return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
		}

		public override void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor)
		{
			using (StringFormat format = new StringFormat())
			using (SolidBrush brush = new SolidBrush(foreColor))
			{
				format.Alignment = (StringAlignment)((int)Alignment % 3);
				format.LineAlignment = (StringAlignment)((int)Alignment / 3);
				format.Trimming = StringTrimming.EllipsisCharacter;
				g.DrawString(Text, font, brush, bounds, format);
			}
		}
	}

	/// <summary>
	/// A text field showing the text of the control that shows its view.
	/// </summary>
	public class TextControlField : TextField
	{
		public TextControlField()
			: base(String.Empty)
		{
		}

		public override string Text
		{
			get { return (View != null && View.Owner != null) ? View.Owner.Text : String.Empty; }
		}
	}

	/// <summary>
	/// A field showing an image at its own size.
	/// </summary>
	public class ImageField : Field
	{
		private Image m_image;

		public ImageField(Image image)
		{
			m_image = image;
			Alignment = ContentAlignmentEx.Center;
		}

		public virtual Image Image
		{
			get { return m_image; }
			set { m_image = value; Invalidate(); }
		}

		public override Size GetPreferredSize(Graphics g, Font font, int width)
		{
			return Image == null ? Size.Empty : Image.Size;
		}

		public override void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor)
		{
			DrawImage(g, Image, bounds);
		}

		protected void DrawImage(Graphics g, Image image, Rectangle bounds)
		{
			if (image != null)
			{
				g.DrawImage(image, Align(image.Size, bounds));
			}
		}
	}

	/// <summary>
	/// A field showing the image of a set whose size is closest to the field's.
	/// </summary>
	public class ClosestImageField : ImageField
	{
		private Image[] m_images;

		public ClosestImageField(Image[] images)
			: base(null)
		{
			m_images = images;
		}

		/// <summary>
		/// The largest image of the set that fits the size, else the smallest.
		/// </summary>
		public static Image GetClosestImage(Image[] images, Size size)
		{
			Image closest = null;
			foreach (Image image in images)
			{
				if (closest == null ||
					(Fits(image, size) ? !Fits(closest, size) || image.Height > closest.Height
						: !Fits(closest, size) && image.Height < closest.Height))
				{
					closest = image;
				}
			}
			return closest;
		}

		private static bool Fits(Image image, Size size)
		{
			return image.Width <= size.Width && image.Height <= size.Height;
		}

		public override Size GetPreferredSize(Graphics g, Font font, int width)
		{
			return GetClosestImage(m_images, new Size(width, width)).Size;
		}

		public override void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor)
		{
			DrawImage(g, GetClosestImage(m_images, bounds.Size), bounds);
		}
	}

	/// <summary>
	/// A field holding fields docked inside it.
	/// </summary>
	public class GroupField : Field
	{
		private List<Field> m_fields;

		public GroupField(DockStyle dock, params Field[] fields)
		{
			m_fields = new List<Field>(fields);
			foreach (Field field in m_fields)
			{
				field.m_group = this;
			}
			Dock = dock;
		}

		public override Size GetPreferredSize(Graphics g, Font font, int width)
		{
			return new Size(width, Arrange(m_fields, g, font, Color.Empty, new Rectangle(0, 0, width, 0), 0, false));
		}

		public override void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor)
		{
			Arrange(m_fields, g, font, foreColor, bounds, 0, true);
		}
	}
}
