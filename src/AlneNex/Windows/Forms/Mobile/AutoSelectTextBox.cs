using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// Whether an <see cref="AutoSelectTextBox"/> offers suggestions while typing.
	/// </summary>
	public enum AutoCompleteMode
	{
		None,
		Suggest
	}

	/// <summary>
	/// The input mode asked of the phone's keyboard; only <see cref="None"/> is used.
	/// </summary>
	public enum SpecialInputMode
	{
		None
	}

	/// <summary>
	/// A text box that selects all its text when it takes the focus, shows a watermark while it is
	/// empty and can suggest completions for the part typed after the last separator.
	/// </summary>
	public class AutoSelectTextBox : TextBox
	{
		/// <summary>
		/// The most suggestions shown without scrolling.
		/// </summary>
		private const int MaxVisibleSuggestions = 5;

		private AutoCompleteMode m_autoCompleteMode = AutoCompleteMode.None;
		private IEnumerable<string> m_suggestions;
		private char m_separator = '\0';
		private SpecialInputMode m_inputMode = SpecialInputMode.None;
		// Made before the base constructor runs, as Mono's TextBox constructor already calls
		// OnBackColorChanged.
		private readonly Label m_watermarkLabel = new Label();
		private SuggestionList m_list;
		private bool m_selectAllOnMouseUp;
		private bool m_takingSuggestion;

		public AutoSelectTextBox()
		{
			// Mono does not call TextBox.OnPaint, so the watermark is a grey label inside the box.
			m_watermarkLabel.ForeColor = Color.Gray;
			m_watermarkLabel.BackColor = BackColor;
			m_watermarkLabel.Font = Font;
			// Left of the label stays clear for the caret of the empty box.
			m_watermarkLabel.Location = new Point(2, 1);
			m_watermarkLabel.AutoSize = true;
			m_watermarkLabel.Visible = false;
			m_watermarkLabel.Cursor = Cursors.IBeam;
			m_watermarkLabel.MouseDown += delegate { Focus(); };
			Controls.Add(m_watermarkLabel);
		}

		/// <summary>
		/// Whether suggestions are offered while typing.
		/// </summary>
		public new AutoCompleteMode AutoCompleteMode
		{
			get { return m_autoCompleteMode; }
			set
			{
				m_autoCompleteMode = value;
				if (value == AutoCompleteMode.None) HideSuggestions();
			}
		}

		/// <summary>
		/// The texts suggested in <see cref="AutoCompleteMode.Suggest"/> mode; may be null.
		/// </summary>
		public IEnumerable<string> AutoCompleteSuggestions
		{
			get { return m_suggestions; }
			set { m_suggestions = value; }
		}

		/// <summary>
		/// Suggestions are offered for the part after the last separator; '\0' means none.
		/// </summary>
		public char AutoCompleteSeparator
		{
			get { return m_separator; }
			set { m_separator = value; }
		}

		/// <summary>
		/// The phone's keyboard input mode; only stored.
		/// </summary>
		public SpecialInputMode InputMode
		{
			get { return m_inputMode; }
			set { m_inputMode = value; }
		}

		/// <summary>
		/// The grey text shown while the box is empty; it is never put into <see cref="Control.Text"/>.
		/// </summary>
		public string Watermark
		{
			get { return m_watermarkLabel.Text; }
			set
			{
				m_watermarkLabel.Text = value;
				UpdateWatermark();
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (m_takingSuggestion) return;
			SelectAll();
			// A click places the caret after the focus is taken, so it is selected again on the
			// mouse up that follows.
			m_selectAllOnMouseUp = Control.MouseButtons != MouseButtons.None;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (m_selectAllOnMouseUp && SelectionLength == 0)
			{
				SelectAll();
			}
			m_selectAllOnMouseUp = false;
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			m_selectAllOnMouseUp = false;
			HideSuggestionsUnlessFocused();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			UpdateWatermark();
			if (!m_takingSuggestion) UpdateSuggestions();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			m_watermarkLabel.Font = Font;
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			m_watermarkLabel.BackColor = BackColor;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (!Visible) HideSuggestions();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// While the list shows, these keys belong to the box rather than to the form.
			if (IsShowingSuggestions()
				&& (keyData == Keys.Down || keyData == Keys.Escape || keyData == Keys.Enter))
			{
				return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (IsShowingSuggestions())
			{
				if (e.KeyCode == Keys.Down)
				{
					m_list.Focus();
					if (m_list.SelectedIndex < 0) m_list.SelectedIndex = 0;
					e.Handled = true;
					return;
				}
				if (e.KeyCode == Keys.Escape)
				{
					HideSuggestions();
					e.Handled = true;
					return;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_list != null)
			{
				m_list.Dispose();
				m_list = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Shows the watermark only while the box is empty.
		/// </summary>
		private void UpdateWatermark()
		{
			m_watermarkLabel.Visible = Text.Length == 0 && !String.IsNullOrEmpty(m_watermarkLabel.Text);
		}

		/// <summary>
		/// Returns the part of the text after the last separator, without leading spaces.
		/// </summary>
		private string GetTypedPart()
		{
			string text = Text;
			int index = m_separator == '\0' ? -1 : text.LastIndexOf(m_separator);
			return text.Substring(index + 1).TrimStart(' ');
		}

		/// <summary>
		/// Shows the suggestions that start with the typed part, or hides the list when none do.
		/// </summary>
		private void UpdateSuggestions()
		{
			string part = GetTypedPart();
			Form form = FindForm();
			if (m_autoCompleteMode != AutoCompleteMode.Suggest || m_suggestions == null
				|| part.Length == 0 || form == null || !Focused)
			{
				HideSuggestions();
				return;
			}

			List<string> matches = new List<string>();
			foreach (string suggestion in m_suggestions)
			{
				if (suggestion != null
					&& suggestion.StartsWith(part, StringComparison.OrdinalIgnoreCase)
					&& !String.Equals(suggestion, part, StringComparison.OrdinalIgnoreCase))
				{
					matches.Add(suggestion);
				}
			}
			if (matches.Count == 0)
			{
				HideSuggestions();
				return;
			}

			if (m_list == null)
			{
				m_list = new SuggestionList();
				m_list.IntegralHeight = false;
				m_list.Visible = false;
				m_list.KeyDown += new KeyEventHandler(List_KeyDown);
				m_list.MouseUp += new MouseEventHandler(List_MouseUp);
				m_list.LostFocus += new EventHandler(List_LostFocus);
			}
			if (m_list.Parent != form)
			{
				form.Controls.Add(m_list);
			}

			m_list.BeginUpdate();
			m_list.Items.Clear();
			foreach (string match in matches)
			{
				m_list.Items.Add(match);
			}
			m_list.EndUpdate();

			// Set here, as the list would otherwise take the form's colours.
			m_list.Font = Font;
			m_list.BackColor = BackColor;
			m_list.ForeColor = ForeColor;
			// PointToScreen works in client coordinates, so the parent places the box's outer edge.
			m_list.Location = form.PointToClient(Parent.PointToScreen(new Point(Left, Bottom)));
			int border = m_list.Height - m_list.ClientSize.Height;
			m_list.Size = new Size(Width,
				m_list.ItemHeight * Math.Min(matches.Count, MaxVisibleSuggestions) + border);
			m_list.Visible = true;
			m_list.BringToFront();
		}

		private bool IsShowingSuggestions()
		{
			return m_list != null && m_list.Visible;
		}

		/// <summary>
		/// Hides the list once the focus has gone to something other than the box or the list;
		/// checked later, as the new control may not have the focus yet.
		/// </summary>
		private void HideSuggestionsUnlessFocused()
		{
			if (!IsShowingSuggestions() || !IsHandleCreated) return;
			BeginInvoke(new MethodInvoker(delegate
			{
				if (m_list != null && !Focused && !m_list.Focused) HideSuggestions();
			}));
		}

		private void HideSuggestions()
		{
			if (m_list != null) m_list.Visible = false;
		}

		/// <summary>
		/// Replaces the part after the last separator with the suggestion and puts the caret at
		/// the end.
		/// </summary>
		private void TakeSuggestion(string suggestion)
		{
			string text = Text;
			int index = m_separator == '\0' ? -1 : text.LastIndexOf(m_separator);
			string newText = suggestion;
			if (index >= 0 && text.Substring(0, index).Trim().Length > 0)
			{
				newText = text.Substring(0, index + 1) + " " + suggestion;
			}

			m_takingSuggestion = true;
			try
			{
				HideSuggestions();
				Text = newText;
				Focus();
				SelectionStart = Text.Length;
				SelectionLength = 0;
			}
			finally
			{
				m_takingSuggestion = false;
			}
		}

		private void List_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && m_list.SelectedItem != null)
			{
				TakeSuggestion((string)m_list.SelectedItem);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape
				|| (e.KeyCode == Keys.Up && m_list.SelectedIndex <= 0))
			{
				m_takingSuggestion = true;
				try
				{
					if (e.KeyCode == Keys.Escape) HideSuggestions();
					Focus();
				}
				finally
				{
					m_takingSuggestion = false;
				}
				e.Handled = true;
			}
		}

		private void List_MouseUp(object sender, MouseEventArgs e)
		{
			int index = m_list.IndexFromPoint(e.Location);
			if (index >= 0)
			{
				TakeSuggestion((string)m_list.Items[index]);
			}
		}

		private void List_LostFocus(object sender, EventArgs e)
		{
			HideSuggestionsUnlessFocused();
		}

		/// <summary>
		/// The list of suggestions; Enter and Escape are its own rather than the form's.
		/// </summary>
		private class SuggestionList : ListBox
		{
			protected override bool IsInputKey(Keys keyData)
			{
				if (keyData == Keys.Enter || keyData == Keys.Escape) return true;
				return base.IsInputKey(keyData);
			}
		}
	}
}
