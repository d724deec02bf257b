using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// A screen that an <see cref="IScreenHost"/> shows on top of the screens before it.
	/// </summary>
	public interface IScreen
	{
		/// <summary>
		/// Whether the host docks the control to fill its client area.
		/// </summary>
		bool AutoDock { get; }

		/// <summary>
		/// The control that shows the screen.
		/// </summary>
		Control Control { get; }

		/// <summary>
		/// The control focused when the screen is shown.
		/// </summary>
		Control DefaultFocus { get; }

		/// <summary>
		/// The host, set by the host before <see cref="Showing"/>.
		/// </summary>
		IScreenHost Host { get; set; }

		MainMenu Menu { get; }

		string Title { get; }

		/// <summary>
		/// Called before the screen is hidden; false keeps it shown.
		/// </summary>
		bool Hiding(DialogResult result);

		/// <summary>
		/// Called once a child screen shown over this one has been hidden.
		/// </summary>
		void HidingChild(IScreen child, DialogResult result);

		/// <summary>
		/// Called once, when the screen is first shown.
		/// </summary>
		void Showing();
	}

	/// <summary>
	/// Shows a stack of <see cref="IScreen"/>s.
	/// </summary>
	public interface IScreenHost
	{
		void ShowScreen(IScreen screen);

		void HideScreen(DialogResult result);

		Form MainForm { get; }
	}
}
