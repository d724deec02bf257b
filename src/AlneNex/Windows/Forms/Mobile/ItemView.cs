using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// An item drawn by a <see cref="TemplatedList"/> or a <see cref="TemplatedButton"/>.
	/// </summary>
	public abstract class ItemView : IDisposable
	{
		/// <summary>
		/// The control that shows the item.
		/// </summary>
		public Control Owner { get; internal set; }

		/// <summary>
		/// The height the item needs at the given width.
		/// </summary>
		public abstract int GetHeight(Graphics g, Font font, int width);

		public abstract void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor);

		/// <summary>
		/// Redraws the item, laying its list out again since its height may have changed.
		/// </summary>
		public virtual void Invalidate()
		{
			TemplatedList list = Owner as TemplatedList;
			if (list != null)
			{
				list.ResetLayout(true);
			}
			else if (Owner != null)
			{
				Owner.Invalidate();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	/// <summary>
	/// An item made of <see cref="Field"/>s docked inside it; its height follows its fields.
	/// </summary>
	public class FieldItemView : ItemView
	{
		public FieldItemView(params Field[] fields)
		{
			HorizontalPadding = DefaultHorizontalPadding;
			VerticalPadding = DefaultVerticalPadding;
			Fields = new FieldCollection(this);
			foreach (Field field in fields)
			{
				Fields.Add(field);
			}
		}

		public static int DefaultHorizontalPadding { get; set; }
		public static int DefaultVerticalPadding { get; set; }

		public FieldCollection Fields { get; private set; }

		public int HorizontalPadding { get; set; }
		public int VerticalPadding { get; set; }

		public override int GetHeight(Graphics g, Font font, int width)
		{
			return 2 * VerticalPadding + Field.Arrange(Fields, g, font, Color.Empty,
				new Rectangle(0, 0, width - 2 * HorizontalPadding, 0), HorizontalPadding, false);
		}

		public override void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor)
		{
			bounds.Inflate(-HorizontalPadding, -VerticalPadding);
			Field.Arrange(Fields, g, font, foreColor, bounds, HorizontalPadding, true);
		}
	}

	/// <summary>
	/// An item showing a text and a check mark for <see cref="Value"/>.
	/// </summary>
	public class ToggleView : FieldItemView
	{
		private CheckField m_checkField = new CheckField() { Dock = DockStyle.Right };

		public ToggleView(string text, bool value)
		{
			Fields.Add(m_checkField);
			Fields.Add(new TextField(text));
			Value = value;
		}

		public bool Value
		{
			get { return m_checkField.Checked; }
			set { m_checkField.Checked = value; Invalidate(); }
		}

		private class CheckField : Field
		{
			public bool Checked;

			public override Size GetPreferredSize(Graphics g, Font font, int width)
			{
				return new Size(font.Height, font.Height);
			}

			public override void Draw(Graphics g, Rectangle bounds, Font font, Color foreColor)
			{
				Rectangle box = Align(new Size(font.Height - 1, font.Height - 1), bounds);
				using (Pen pen = new Pen(foreColor, 2))
				{
					g.DrawRectangle(pen, box);
					if (Checked)
					{
						g.DrawLines(pen, new Point[] {
							new Point(box.Left + box.Width / 5, box.Top + box.Height / 2),
							new Point(box.Left + box.Width * 2 / 5, box.Bottom - box.Height / 5),
							new Point(box.Right - box.Width / 5, box.Top + box.Height / 5) });
					}
				}
			}
		}
	}

	public delegate void ItemEventHandler(object sender, ItemEventArgs args);
	public delegate void ItemSlideEventHandler(object sender, ItemSlideEventArgs args);

	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(ItemView item)
		{
			Item = item;
		}

		public ItemView Item { get; private set; }
	}

	public class ItemSlideEventArgs : ItemEventArgs
	{
		public ItemSlideEventArgs(ItemView item, Point slidingOffset)
			: base(item)
		{
			SlidingOffset = slidingOffset;
		}

		/// <summary>
		/// How far the item was dragged; a negative X is a slide to the left.
		/// </summary>
		public Point SlidingOffset { get; private set; }
	}
}
