using System;
using AlneNex.Windows.Forms.Mobile;
using System.Windows.Forms;

namespace AlneNex.RateThings
{
	/// <summary>
	/// A user control that portrays a screen for program options.
	/// </summary>
	public partial class OptionsScreen : UserControl, IScreen
	{
		/// <summary>
		/// Creates an OptionsScreen.
		/// </summary>
		public OptionsScreen()
		{
			InitializeComponent();
		}

		private void UpdateOptions()
		{
			// The list is rebuilt each time the screen shows, so option views start from the
			// current settings rather than from edits left over after a cancel.
			optionsList.Items.Clear();

			// Add options here.
			optionsList.Items.Add(new DeleteCameraPictureOptionView());
			optionsList.Items.Add(new MinimumSearchLengthOptionView());
		}

		private void optionsList_ItemClick(object sender, ItemEventArgs args)
		{
			IOptionView option = args.Item as IOptionView;
			if (option != null)
			{
				// The host and this screen are passed so an option can open its own child screen.
				option.OnClicked(Host, this);
			}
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
			get { return optionsList; }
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
			get { return "RateThings - Options"; }
		}

		private void acceptMenuItem_Click(object sender, EventArgs e)
		{
			if(Host != null) Host.HideScreen(DialogResult.OK);
		}

		private void cancelMenuItem_Click(object sender, EventArgs e)
		{
			if (Host != null) Host.HideScreen(DialogResult.Cancel);
		}

		/// <summary>
		/// Called by the host when the screen is closed.
		/// </summary>
		/// <param name="result">Result of this screen.</param>
		/// <returns>True to allow close, False to stay open.</returns>
		public bool Hiding(DialogResult result)
		{
			// Every option is told the outcome: OK applies its pending value, any other result
			// discards it. Options are only changed here, when the screen closes.
			foreach (ItemView item in optionsList.Items)
			{
				IOptionView option = item as IOptionView;
				if (option != null)
				{
					if (result == DialogResult.OK)
						option.Apply();
					else
						option.Cancel();
				}
			}

			// Closing is never refused, so Apply or Cancel runs exactly once per close.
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
			UpdateOptions();
		}

		#endregion
	}
}
