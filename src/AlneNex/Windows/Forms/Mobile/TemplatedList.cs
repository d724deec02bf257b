/*
 * Lays out a list of item views in rows and columns, paints them over templates, and turns
 * pointer, wheel and key input into scrolling, sliding, focusing and clicking. Item heights are
 * measured lazily. Changes to the items, the column count or the size only mark the layout stale,
 * and the next paint or bounds lookup rebuilds the cached rectangles and the content height. Item
 * rectangles are kept in content coordinates: the scroll offset is subtracted when painting and
 * added when hit-testing. Each press is classed once as a scroll or a slide, and a released scroll
 * can keep moving on a timer that slows it down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// A scrolling list of <see cref="ItemView"/>s drawn over template images, in one or more
	/// columns. A tap clicks and focuses an item, a sideways drag slides it, an up or down drag or
	/// the wheel scrolls, arrow keys move the focus and Enter clicks.
	/// </summary>
	public class TemplatedList : TemplatedControl
	{
		/// <summary>
		/// What the current press has become. It stays None until the pointer passes the threshold,
		/// and a press released while None is a tap.
		/// </summary>
		private enum Drag { None, Scroll, Slide }

		/// <summary>
		/// Pixels the pointer may move from the press point and still count as a tap.
		/// </summary>
		private const int DragThreshold = 8;

		private int m_columns = 1;
		/// <summary>
		/// Total height of all rows, set by ArrangeItems; it bounds the scroll offset and sizes the
		/// scroll thumb.
		/// </summary>
		private int m_contentHeight;
		private Drag m_drag;
		private Point m_dragStart;
		private ItemView m_focusedItem;
		/// <summary>
		/// One rectangle per item, in the order of m_items and in content coordinates; it holds
		/// only while m_layoutValid is true.
		/// </summary>
		private List<Rectangle> m_itemBounds = new List<Rectangle>();
		private ItemViewCollection m_items;
		/// <summary>
		/// Y of the previous move during a scroll drag; its difference to the current Y is both the
		/// scroll step and the velocity.
		/// </summary>
		private int m_lastY;
		private bool m_layoutValid;
		/// <summary>
		/// Drives momentum scrolling after a scroll drag lets go, one step every 30 ms.
		/// </summary>
		private Timer m_momentumTimer = new Timer() { Interval = 30 };
		private ItemView m_pressedItem;
		/// <summary>
		/// How far the content is scrolled down, in pixels, kept by Clamp between zero and content
		/// height minus client height.
		/// </summary>
		private int m_scrollOffset;
		private int m_slideOffset;
		/// <summary>
		/// Nesting depth of SuspendUpdate; while it is above zero, ResetLayout marks the layout
		/// stale but asks for no repaint.
		/// </summary>
		private int m_suspendCount;
		/// <summary>
		/// Pixels scrolled by the last step; positive scrolls down.
		/// </summary>
		private int m_velocity;

		public TemplatedList()
		{
			m_items = new ItemViewCollection(this);
			m_momentumTimer.Tick += new EventHandler(MomentumTimer_Tick);
			ScrollBarWidth = 6;
			ScrollBarColor = Color.DarkGray;
		}

		public event ItemEventHandler FocusedItemChanged;
		public event ItemEventHandler ItemClick;
		public event ItemSlideEventHandler ItemSlide;

		#region Properties

		public Image BackgroundTemplate { get; set; }
		public bool BackgroundStretchHorizontally { get; set; }
		public bool BackgroundStretchVertically { get; set; }
		public Image FocusedAndSelectedTemplate { get; set; }
		public bool LockOnItem { get; set; }
		public Orientation Orientation { get; set; }

		/// <summary>
		/// The number of items side by side in a row.
		/// </summary>
		public int Columns
		{
			get { return m_columns; }
			// A value below one becomes one, so ArrangeItems never divides by zero.
			set { m_columns = Math.Max(1, value); ResetLayout(true); }
		}

		public ItemView FocusedItem
		{
			get { return m_focusedItem; }
			set
			{
				// Setting the item that is already focused raises no event and does not redraw.
				if (value != m_focusedItem)
				{
					m_focusedItem = value;
					Invalidate();
					if (FocusedItemChanged != null) FocusedItemChanged(this, new ItemEventArgs(value));
				}
			}
		}

		public Collection<ItemView> Items
		{
			get { return m_items; }
		}

		/// <summary>
		/// The share of the scrolling speed, in percent, kept at each step once a drag lets go;
		/// zero stops at once.
		/// </summary>
		public int Momentum { get; set; }

		public Color ScrollBarColor { get; set; }
		public int ScrollBarWidth { get; set; }
		public Image ScrollThumbPattern { get; set; }
		public bool ShowScrollbar { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Scrolls the list so that the item is wholly in view.
		/// </summary>
		public void EnsureVisible(ItemView item)
		{
			int index = m_items.IndexOf(item);
			if (index < 0) return;

			Rectangle bounds = GetItemBounds(index);
			// Scrolls the least distance. An item above the view is brought to the top, and one
			// below it to the bottom. Example: an item at 100..140, with offset 120 and height
			// 200, scrolls to 100.
			if (bounds.Top < m_scrollOffset)
				ScrollTo(bounds.Top);
			else if (bounds.Bottom > m_scrollOffset + ClientSize.Height)
				ScrollTo(bounds.Bottom - ClientSize.Height);
		}

		/// <summary>
		/// Measures the items again before they are next drawn.
		/// </summary>
		public void ResetLayout(bool redraw)
		{
			m_layoutValid = false;
			// While updates are suspended the layout is still marked stale, so the next paint
			// measures it again.
			if (redraw && m_suspendCount == 0) Invalidate();
		}

		public void SuspendUpdate()
		{
			m_suspendCount++;
		}

		public void ResumeUpdate()
		{
			// Extra resumes cannot drive the count below zero, and the repaint happens only once
			// the count is back at zero.
			if (m_suspendCount > 0) m_suspendCount--;
			ResetLayout(true);
		}

		private Rectangle GetItemBounds(int index)
		{
			if (!m_layoutValid)
			{
				// Outside painting there is no Graphics to measure with, so one is made for the
				// control and disposed after the layout.
				using (Graphics g = CreateGraphics())
				{
					ArrangeItems(g);
				}
			}
			return m_itemBounds[index];
		}

		private ItemView GetItemAt(Point point)
		{
			// Adds the scroll offset to move the client point into content coordinates, where
			// m_itemBounds lives.
			point.Y += m_scrollOffset;
			for (int i = 0; i < m_items.Count; i++)
			{
				if (GetItemBounds(i).Contains(point)) return m_items[i];
			}
			return null;
		}

		/// <summary>
		/// Places the items in rows of <see cref="Columns"/>, each row as high as its highest item.
		/// </summary>
		private void ArrangeItems(Graphics g)
		{
			// The scrollbar width is taken off only when ShowScrollbar is set. Example: width 240,
			// bar 6 and two columns give 117 per column.
			int columnWidth = (ClientSize.Width - (ShowScrollbar ? ScrollBarWidth : 0)) / m_columns;
			// Items are measured at the width inside the template margins, where they are drawn.
			int contentWidth = columnWidth - TemplateLeftMargin - TemplateRightMargin;
			int y = 0;

			m_itemBounds.Clear();
			for (int row = 0; row < m_items.Count; row += m_columns)
			{
				int height = 0;
				for (int i = row; i < m_items.Count && i < row + m_columns; i++)
				{
					height = Math.Max(height, m_items[i].GetHeight(g, Font, contentWidth));
				}
				height += TemplateTopMargin + TemplateBottomMargin;
				for (int i = row; i < m_items.Count && i < row + m_columns; i++)
				{
					// Every item in a row gets the full row height. Example: heights 30 and 40
					// with margins 5 and 5 give a row of 50 for both.
					m_itemBounds.Add(new Rectangle((i - row) * columnWidth, y, columnWidth, height));
				}
				y += height;
			}

			m_contentHeight = y;
			m_layoutValid = true;
			// The content may have shrunk, so the offset is clamped again.
			m_scrollOffset = Clamp(m_scrollOffset);
		}

		private int Clamp(int offset)
		{
			// When the content is shorter than the view, the upper bound goes negative and the
			// outer Max pins the offset at zero. Example: content 300 and client 200 allow 0..100.
			return Math.Max(0, Math.Min(offset, m_contentHeight - ClientSize.Height));
		}

		private void ScrollTo(int offset)
		{
			m_scrollOffset = Clamp(offset);
			Invalidate();
		}

		private void MomentumTimer_Tick(object sender, EventArgs e)
		{
			// Integer division keeps Momentum percent of the speed. Example: 40 at 80 percent
			// gives 32, 25, 20 and so on down to zero, and a negative speed also truncates toward
			// zero.
			m_velocity = m_velocity * Momentum / 100;
			int offset = m_scrollOffset;
			ScrollTo(m_scrollOffset + m_velocity);
			// Stops once the speed is zero, or once clamping left the offset unchanged at either
			// end of the content.
			if (m_velocity == 0 || offset == m_scrollOffset) m_momentumTimer.Stop();
		}

		protected virtual void OnItemClick(ItemView item)
		{
			if (ItemClick != null) ItemClick(this, new ItemEventArgs(item));
		}

		protected virtual void OnItemSlide(ItemView item, Point slidingOffset)
		{
			if (ItemSlide != null) ItemSlide(this, new ItemSlideEventArgs(item, slidingOffset));
		}

		#endregion

		#region Drawing

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			if (BackgroundTemplate != null) g.DrawImage(BackgroundTemplate, ClientRectangle);
			if (!m_layoutValid) ArrangeItems(g);

			for (int i = 0; i < m_items.Count; i++)
			{
				ItemView item = m_items[i];
				Rectangle bounds = m_itemBounds[i];
				// Moves the bounds into client coordinates; only the pressed item is shifted
				// sideways by the slide.
				bounds.Offset(item == m_pressedItem ? m_slideOffset : 0, -m_scrollOffset);
				// Items outside the area being repainted are skipped.
				if (!bounds.IntersectsWith(e.ClipRectangle)) continue;

				// PressedTemplate wins when it is set. The focused item uses FocusedTemplate while
				// the list has focus and SelectedTemplate otherwise, falling back to
				// FocusedTemplate and then Template.
				Image template = Template;
				if (item == m_pressedItem && PressedTemplate != null)
					template = PressedTemplate;
				else if (item == m_focusedItem)
					template = (Focused ? FocusedTemplate : SelectedTemplate) ?? FocusedTemplate ?? Template;

				// Clipping to the item keeps a slid item from painting over its neighbours.
				g.SetClip(bounds);
				DrawTemplate(g, template, bounds);
				item.Draw(g, GetContentBounds(bounds), Font, ForeColor);
				g.ResetClip();
			}

			if (ShowScrollbar && m_contentHeight > ClientSize.Height)
			{
				DrawScrollBar(g);
			}
		}

		private void DrawScrollBar(Graphics g)
		{
			int height = ClientSize.Height;
			Rectangle track = new Rectangle(ClientSize.Width - ScrollBarWidth, 0, ScrollBarWidth, height);
			// The thumb shows the visible share of the track but is never shorter than twice the
			// bar width. Example: height 200 and content 800 give 50.
			int thumbHeight = Math.Max(ScrollBarWidth * 2, height * height / m_contentHeight);
			// The thumb top moves over the free track in step with the offset, and the check in
			// OnPaint keeps the divisor above zero. Example: offset 300 of 600 with a 50 thumb
			// puts the top at 75.
			Rectangle thumb = new Rectangle(track.X, (height - thumbHeight) * m_scrollOffset / (m_contentHeight - height),
				ScrollBarWidth, thumbHeight);

			using (Brush trackBrush = new SolidBrush(ScrollBarColor))
			using (Brush thumbBrush = ScrollThumbPattern != null ? (Brush)new TextureBrush(ScrollThumbPattern) : new SolidBrush(ForeColor))
			{
				g.FillRectangle(trackBrush, track);
				g.FillRectangle(thumbBrush, thumb);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			// A new width changes item heights, so a resize marks the layout stale.
			ResetLayout(true);
			base.OnResize(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_momentumTimer.Dispose();
				foreach (ItemView item in m_items) item.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Input

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			// A press stops any running momentum and resets the drag. The item under the pointer
			// stays pressed until the press becomes a scroll or ends.
			m_momentumTimer.Stop();
			m_drag = Drag.None;
			m_dragStart = e.Location;
			m_lastY = e.Y;
			m_velocity = 0;
			m_slideOffset = 0;
			m_pressedItem = GetItemAt(e.Location);
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				int dx = e.X - m_dragStart.X, dy = e.Y - m_dragStart.Y;
				if (m_drag == Drag.None)
				{
					// The first move past the threshold decides the drag, and a slide needs an
					// item and a larger sideways distance. Example: dx 12 and dy 5 over an item
					// slides, while over empty space it stays None until dy passes 8.
					if (m_pressedItem != null && Math.Abs(dx) > DragThreshold && Math.Abs(dx) > Math.Abs(dy))
						m_drag = Drag.Slide;
					else if (Math.Abs(dy) > DragThreshold)
						m_drag = Drag.Scroll;
				}

				if (m_drag == Drag.Slide)
				{
					m_slideOffset = dx;
					Invalidate();
				}
				else if (m_drag == Drag.Scroll)
				{
					// Scrolling drops the press, so the item loses its pressed template.
					m_pressedItem = null;
					// Moving the pointer up scrolls the content down, hence previous Y minus
					// current Y.
					m_velocity = m_lastY - e.Y;
					m_lastY = e.Y;
					ScrollTo(m_scrollOffset + m_velocity);
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			ItemView item = m_pressedItem;
			m_pressedItem = null;
			m_slideOffset = 0;
			Invalidate();

			if (m_drag == Drag.Slide)
			{
				// A short slide springs back; a long one hands the item on.
				int dx = e.X - m_dragStart.X;
				// A slide counts once it covers a quarter of the item's width; a 120-wide item
				// needs 30 pixels.
				if (Math.Abs(dx) * 4 >= GetItemBounds(m_items.IndexOf(item)).Width)
				{
					OnItemSlide(item, new Point(dx, e.Y - m_dragStart.Y));
				}
			}
			else if (m_drag == Drag.Scroll)
			{
				// A zero Momentum or a last step of zero stops at once.
				if (Momentum > 0 && m_velocity != 0) m_momentumTimer.Start();
			}
			else if (item != null && item == GetItemAt(e.Location))
			{
				FocusedItem = item;
				OnItemClick(item);
			}
			m_drag = Drag.None;
			base.OnMouseUp(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// One 120 notch scrolls three font heights, and a positive delta scrolls toward the
			// top.
			ScrollTo(m_scrollOffset - e.Delta * Font.Height / 40);
			base.OnMouseWheel(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Claims the arrows and Enter as input, so the form does not use them to move between
			// controls.
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			int step = 0;
			switch (e.KeyCode)
			{
				case Keys.Up: step = -m_columns; break;
				case Keys.Down: step = m_columns; break;
				// Left and right move one item only in a grid; with one column they do nothing.
				case Keys.Left: step = m_columns > 1 ? -1 : 0; break;
				case Keys.Right: step = m_columns > 1 ? 1 : 0; break;
				case Keys.Enter:
					if (m_focusedItem != null) OnItemClick(m_focusedItem);
					e.Handled = true;
					break;
			}

			if (step != 0 && m_items.Count > 0)
			{
				int index = m_items.IndexOf(m_focusedItem);
				// With nothing focused, any arrow focuses the first item. Otherwise the index is
				// clamped, so moving past either end stays on the first or last item.
				index = index < 0 ? 0 : Math.Max(0, Math.Min(m_items.Count - 1, index + step));
				FocusedItem = m_items[index];
				EnsureVisible(m_focusedItem);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		#endregion

		/// <summary>
		/// The items of a list; each change lays the list out again, and a removed focused item
		/// loses the focus.
		/// </summary>
		private class ItemViewCollection : Collection<ItemView>
		{
			private TemplatedList m_list;

			public ItemViewCollection(TemplatedList list)
			{
				m_list = list;
			}

			protected override void InsertItem(int index, ItemView item)
			{
				base.InsertItem(index, item);
				// Each inserted or replaced item is given this list as its owner.
				item.Owner = m_list;
				m_list.ResetLayout(true);
			}

			protected override void SetItem(int index, ItemView item)
			{
				base.SetItem(index, item);
				item.Owner = m_list;
				m_list.ResetLayout(true);
			}

			protected override void RemoveItem(int index)
			{
				base.RemoveItem(index);
				Removed();
			}

			protected override void ClearItems()
			{
				base.ClearItems();
				Removed();
			}

			private void Removed()
			{
				// Removing the focused item, or clearing the list, sets the focus to null and
				// raises FocusedItemChanged.
				if (!Contains(m_list.m_focusedItem)) m_list.FocusedItem = null;
				m_list.ResetLayout(true);
			}
		}
	}
}
