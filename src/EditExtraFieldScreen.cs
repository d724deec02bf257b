using System;
using AlneNex.Windows.Forms.Mobile;
using System.ComponentModel;
using System.Windows.Forms;
using AutoCompleteMode = AlneNex.Windows.Forms.Mobile.AutoCompleteMode;

namespace AlneNex.RateThings
{
	/// <summary>
	/// A user control that portrays a screen to edit an extra field value.
	/// </summary>
	public partial class EditExtraFieldScreen : UserControl, IScreen
	{
		/// <summary>
		/// Creates an EditExtraFieldScreen.
		/// </summary>
		public EditExtraFieldScreen()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates an EditExtraFieldScreen to edit the field represented by the fieldItemView passed.
		/// </summary>
		/// <param name="view">The view to edit.</param>
		public EditExtraFieldScreen(FieldItemView view)
			: this()
		{
			// Exactly one of these casts can succeed; the order of the checks below decides which
			// branch handles a view that fails both.
			DescriptionView descriptionView = view as DescriptionView;
			ExtraFieldView extraFieldView = view as ExtraFieldView;

			if (descriptionView != null)
			{
				fieldNameLabel.Text = "Description:";
				// Free text without suggestions: the description keeps the multiline box that the
				// designer sets up.
				fieldValueTextBox.AutoCompleteMode = AutoCompleteMode.None;
				fieldValueTextBox.Multiline = true;
				fieldValueTextBox.Text = descriptionView.Description;
			}
			else if (extraFieldView != null)
			{
				fieldNameLabel.Text = extraFieldView.ExtraField.Name;
				// A field with no template has no hints, so suggestions are turned off instead of
				// being fed a null list.
				if (extraFieldView.ExtraFieldTemplate == null)
				{
					fieldValueTextBox.AutoCompleteMode = AutoCompleteMode.None;
				}
				else
				{
					fieldValueTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
					// Suggestions are offered for each comma-separated part, so a value can hold
					// several hinted entries.
					fieldValueTextBox.AutoCompleteSeparator = ',';
					fieldValueTextBox.AutoCompleteSuggestions = extraFieldView.ExtraFieldTemplate.Hints;
				}
				// Extra field values are edited on a single line, unlike the description.
				fieldValueTextBox.Multiline = false;
				fieldValueTextBox.Text = extraFieldView.Value;
			}
			else
			{
				// Only description and extra field views can be edited here; any other view fails
				// at construction.
				throw new NotSupportedException("Unknown FieldItemView");
			}
		}

		/// <summary>
		/// The value of the field being edited.
		/// </summary>
		public string Value
		{
			// This is read back after the screen closes; the caller decides from the DialogResult
			// whether to use it.
			get { return fieldValueTextBox.Text; }
		}

		private void acceptMenuItem_Click(object sender, EventArgs e)
		{
			// Without a host the menu does nothing, since only the host can close the screen.
			if (Host != null) Host.HideScreen(DialogResult.OK);
		}

		private void cancelMenuItem_Click(object sender, EventArgs e)
		{
			if (Host != null) Host.HideScreen(DialogResult.Cancel);
		}



		#region IScreen Members

		/// <summary>
		/// Gets a value indicating whether this screen should be part of an Auto-Docking framework.
		/// </summary>
		/// <returns>Always true.</returns>
		public bool AutoDock
		{
			get { return true; }
		}

		/// <summary>
		/// The actual control associated with this screen.
		/// </summary>
		public Control Control
		{
			get { return this; }
		}

		/// <summary>
		/// Control that should have the initial focus when this window is activated.
		/// </summary>
		public Control DefaultFocus
		{
			get { return fieldValueTextBox; }
		}

		/// <summary>
		/// The screen host.
		/// </summary>
		public IScreenHost Host { get; set; }

		/// <summary>
		/// Menu for this screen.
		/// </summary>
		public MainMenu Menu
		{
			get { return mainMenu; }
		}

		/// <summary>
		/// Title for this screen.
		/// </summary>
		public string Title
		{
			get { return "RateThings - Edit field"; }
		}

		/// <summary>
		/// Called by the host when the screen is closed.
		/// </summary>
		/// <param name="result">Result of this screen.</param>
		/// <returns>True to allow close, False to stay open.</returns>
		public bool Hiding(DialogResult result)
		{
			return true;
		}

		/// <summary>
		/// Called by the host when a child screen is about to close.
		/// </summary>
		/// <param name="child">Child form.</param>
		/// <param name="result">Result of this screen.</param>
		public void HidingChild(IScreen child, DialogResult result)
		{
		}

		/// Called by the host when this screen is about to show.
		public void Showing()
		{
		}

		#endregion
	}
}
