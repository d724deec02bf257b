using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	public delegate void ScreenChangeEventHandler(object sender, ScreenChangeEventArgs args);

	public class ScreenChangeEventArgs : EventArgs
	{
		public ScreenChangeEventArgs(IScreen screen, int screenCount)
		{
			Screen = screen;
			ScreenCount = screenCount;
		}

		/// <summary>
		/// The screen shown or hidden.
		/// </summary>
		public IScreen Screen { get; private set; }

		/// <summary>
		/// The number of screens on the stack after the change.
		/// </summary>
		public int ScreenCount { get; private set; }
	}

	/// <summary>
	/// The main form, filling the primary screen; it shows the screen on top of its stack.
	/// </summary>
	public class ApplicationForm : Form, IScreenHost
	{
		private Stack<IScreen> m_screens = new Stack<IScreen>();

		public ApplicationForm()
		{
			StartPosition = FormStartPosition.Manual;
			Bounds = Screen.PrimaryScreen.WorkingArea;
		}

		public event ScreenChangeEventHandler HidingScreen;
		public event ScreenChangeEventHandler ShowingScreen;

		public Form MainForm
		{
			get { return this; }
		}

		public void ShowScreen(IScreen screen)
		{
			if (m_screens.Count > 0)
			{
				m_screens.Peek().Control.Visible = false;
			}
			m_screens.Push(screen);

			screen.Host = this;
			if (screen.AutoDock)
			{
				screen.Control.Dock = DockStyle.Fill;
			}
			Controls.Add(screen.Control);
			screen.Showing();
			Activate(screen);

			if (ShowingScreen != null)
			{
				ShowingScreen(this, new ScreenChangeEventArgs(screen, m_screens.Count));
			}
		}

		public void HideScreen(DialogResult result)
		{
			if (m_screens.Count == 0) return;

			IScreen screen = m_screens.Peek();
			if (!screen.Hiding(result)) return;

			m_screens.Pop();
			Controls.Remove(screen.Control);
			if (m_screens.Count > 0)
			{
				IScreen parent = m_screens.Peek();
				parent.HidingChild(screen, result);
				parent.Control.Visible = true;
				Activate(parent);
			}
			screen.Control.Dispose();

			if (HidingScreen != null)
			{
				HidingScreen(this, new ScreenChangeEventArgs(screen, m_screens.Count));
			}
		}

		/// <summary>
		/// Puts the screen's menu and title on the form and focuses its default control.
		/// </summary>
		private void Activate(IScreen screen)
		{
			screen.Control.BringToFront();
			Menu = screen.Menu;
			Text = screen.Title;
			ActiveControl = screen.DefaultFocus;
		}
	}
}
