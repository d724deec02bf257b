using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// A control drawn over template images whose margins keep their corners; pixels of the
	/// <see cref="TransparencyKey"/> colour are left out.
	/// </summary>
	public abstract class TemplatedControl : Control
	{
		private static Dictionary<string, Image[]> mg_pieces = new Dictionary<string, Image[]>();

		protected TemplatedControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
		}

		public Image Template { get; set; }
		public Image FocusedTemplate { get; set; }
		public Image PressedTemplate { get; set; }
		public Image SelectedTemplate { get; set; }

		public int TemplateBottomMargin { get; set; }
		public int TemplateLeftMargin { get; set; }
		public int TemplateRightMargin { get; set; }
		public int TemplateTopMargin { get; set; }

		public Color TransparencyKey { get; set; }

		/// <summary>
		/// The focus changes the template, so it redraws the control.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		/// <summary>
		/// The part of the rectangle inside the template margins.
		/// </summary>
		protected Rectangle GetContentBounds(Rectangle bounds)
		{
			return Rectangle.FromLTRB(bounds.Left + TemplateLeftMargin, bounds.Top + TemplateTopMargin,
				bounds.Right - TemplateRightMargin, bounds.Bottom - TemplateBottomMargin);
		}

		/// <summary>
		/// Draws the template over the rectangle: the corners at their size, the edges and the
		/// middle stretched.
		/// </summary>
		protected void DrawTemplate(Graphics g, Image template, Rectangle bounds)
		{
			if (template == null) return;

			int[] x = Slices(bounds.Left, bounds.Width, TemplateLeftMargin, TemplateRightMargin);
			int[] y = Slices(bounds.Top, bounds.Height, TemplateTopMargin, TemplateBottomMargin);
			Image[] pieces = GetPieces(template);
			g.InterpolationMode = InterpolationMode.NearestNeighbor;
			g.PixelOffsetMode = PixelOffsetMode.Half;
			for (int i = 0; i < 9; i++)
			{
				Rectangle to = Rectangle.FromLTRB(x[i % 3], y[i / 3], x[i % 3 + 1], y[i / 3 + 1]);
				if (pieces[i] != null && to.Width > 0 && to.Height > 0)
				{
					g.DrawImage(pieces[i], to);
				}
			}
		}

		/// <summary>
		/// Cuts the template into its nine pieces, with the transparency key made transparent. Each
		/// piece is drawn whole, since Mono's drawing of a part of an image does not scale it.
		/// </summary>
		private Image[] GetPieces(Image template)
		{
			string key = String.Join(",", template.GetHashCode(), TemplateLeftMargin, TemplateTopMargin,
				TemplateRightMargin, TemplateBottomMargin, TransparencyKey.ToArgb());
			Image[] pieces;
			if (!mg_pieces.TryGetValue(key, out pieces))
			{
				int[] x = Slices(0, template.Width, TemplateLeftMargin, TemplateRightMargin);
				int[] y = Slices(0, template.Height, TemplateTopMargin, TemplateBottomMargin);
				pieces = new Image[9];
				for (int i = 0; i < 9; i++)
				{
					Rectangle from = Rectangle.FromLTRB(x[i % 3], y[i / 3], x[i % 3 + 1], y[i / 3 + 1]);
					if (from.Width > 0 && from.Height > 0)
					{
						Bitmap piece = ((Bitmap)template).Clone(from, PixelFormat.Format32bppArgb);
						if (TransparencyKey.A != 0) piece.MakeTransparent(TransparencyKey);
						pieces[i] = piece;
					}
				}
				mg_pieces.Add(key, pieces);
			}
			return pieces;
		}

		private static int[] Slices(int start, int length, int first, int last)
		{
			first = Math.Min(first, length / 2);
			last = Math.Min(last, length - first);
			return new int[] { start, start + first, start + length - last, start + length };
		}
	}

	/// <summary>
	/// A button showing its <see cref="View"/> over its templates; a tap, Enter or Space clicks it.
	/// </summary>
	public class TemplatedButton : TemplatedControl
	{
		private bool m_pressed;

		public TemplatedButton()
		{
			View = new FieldItemView() { HorizontalPadding = 0, VerticalPadding = 0 };
			View.Owner = this;
		}

		public FieldItemView View { get; private set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			Image template = m_pressed ? PressedTemplate : (Focused ? FocusedTemplate ?? SelectedTemplate : null);
			DrawTemplate(e.Graphics, template ?? Template, ClientRectangle);
			View.Draw(e.Graphics, GetContentBounds(ClientRectangle), Font, ForeColor);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			m_pressed = true;
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Enter || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
			{
				OnClick(EventArgs.Empty);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}
	}
}
