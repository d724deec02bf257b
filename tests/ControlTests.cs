using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;
using Xunit;

/// <summary>
/// The rules of the UI library that the screens rest on: the screen stack, the list's input and
/// layout, the button's keys and the text box's suggestions.
/// </summary>
public class ControlTests
{
	class Screen : UserControl, IScreen
	{
		public List<string> Calls = new List<string>();
		public bool AllowHiding = true;
		MainMenu m_menu = new MainMenu();

		public bool AutoDock { get { return true; } }
		public Control Control { get { return this; } }
		public Control DefaultFocus { get { return this; } }
		public IScreenHost Host { get; set; }
		public MainMenu Menu { get { return m_menu; } }
		public string Title { get { return Name; } }
		public bool Hiding(DialogResult result) { Calls.Add("Hiding " + result); return AllowHiding; }
		public void HidingChild(IScreen child, DialogResult result) { Calls.Add("HidingChild " + ((Control)child).Name + " " + result); }
		public void Showing() { Calls.Add("Showing " + (Host != null)); }
	}

	[Fact]
	public void TheFormShowsEachScreenOnceAndHidesItOnlyWhenItAgrees()
	{
		using (ApplicationForm form = new ApplicationForm())
		{
			List<string> events = new List<string>();
			form.ShowingScreen += (s, e) => events.Add("Showing " + e.ScreenCount);
			form.HidingScreen += (s, e) => events.Add("Hiding " + ((Control)e.Screen).Name + " " + e.ScreenCount);
			Screen parent = new Screen() { Name = "parent" }, child = new Screen() { Name = "child", AllowHiding = false };
			form.ShowScreen(parent);
			form.ShowScreen(child);
			Assert.Equal(DockStyle.Fill, child.Dock);
			Assert.Same(child.Menu, form.Menu);
			Assert.Equal("child", form.Text);
			Assert.False(parent.Visible);

			form.HideScreen(DialogResult.OK);
			Assert.Contains(child, form.Controls.Cast<Control>());
			child.AllowHiding = true;
			form.HideScreen(DialogResult.Cancel);
			Assert.Equal(new[] { "Showing True", "Hiding OK", "Hiding Cancel" }, child.Calls);
			Assert.Equal(new[] { "Showing True", "HidingChild child Cancel" }, parent.Calls);
			Assert.True(child.IsDisposed);
			Assert.Same(parent.Menu, form.Menu);
			Assert.Equal(new[] { "Showing 1", "Showing 2", "Hiding child 1" }, events);
		}
	}

	static TemplatedList List(Form form, int count, int columns)
	{
		TemplatedList list = new TemplatedList() { Size = new Size(200, 50), Columns = columns, ShowScrollbar = true };
		for (int i = 0; i < count; i++)
		{
			list.Items.Add(new FieldItemView(new TextField("Row " + i)));
		}
		form.Controls.Add(list);
		form.Show();
		return list;
	}

	static void Mouse(Control control, string name, int x, int y)
	{
		App.Call(control, name, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
	}

	static void Pump(int milliseconds)
	{
		for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(10))
		{
			Application.DoEvents();
		}
	}

	[Fact]
	public void TheListScrollsByDragAndWheelAndMomentumCarriesItOn()
	{
		using (Form form = new Form())
		{
			TemplatedList list = List(form, 30, 1);
			List<ItemView> clicked = new List<ItemView>();
			list.ItemClick += (s, e) => clicked.Add(e.Item);

			Mouse(list, "OnMouseDown", 50, 45);
			Mouse(list, "OnMouseMove", 50, 15);
			Mouse(list, "OnMouseMove", 50, -15);
			Mouse(list, "OnMouseUp", 50, -15);
			Assert.Equal(60, App.Get<int>(list, "m_scrollOffset"));
			Assert.Empty(clicked);

			list.Momentum = 85;
			Mouse(list, "OnMouseDown", 50, 45);
			Mouse(list, "OnMouseMove", 50, 15);
			Mouse(list, "OnMouseMove", 50, -5);
			Mouse(list, "OnMouseUp", 50, -5);
			Pump(600);
			int offset = App.Get<int>(list, "m_scrollOffset");
			Assert.True(offset > 110, offset.ToString());
			Pump(200);
			Assert.Equal(offset, App.Get<int>(list, "m_scrollOffset"));

			App.Call(list, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 50, -120));
			Assert.True(App.Get<int>(list, "m_scrollOffset") > offset);
			App.Call(list, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 50, 120000));
			Assert.Equal(0, App.Get<int>(list, "m_scrollOffset"));

			Mouse(list, "OnMouseDown", 50, 5);
			Mouse(list, "OnMouseUp", 50, 5);
			Assert.Equal(new[] { list.Items[0] }, clicked);
			Assert.Same(list.Items[0], list.FocusedItem);
		}
	}

	[Fact]
	public void ArrowKeysMoveTheFocusThroughTheColumnsAndEnterClicks()
	{
		using (Form form = new Form())
		{
			TemplatedList list = List(form, 9, 2);
			List<ItemView> clicked = new List<ItemView>(), focused = new List<ItemView>();
			list.ItemClick += (s, e) => clicked.Add(e.Item);
			list.FocusedItemChanged += (s, e) => focused.Add(e.Item);

			Rectangle first = (Rectangle)App.Call(list, "GetItemBounds", 0), second = (Rectangle)App.Call(list, "GetItemBounds", 1);
			Assert.Equal(first.Top, second.Top);
			Assert.Equal(first.Right, second.Left);

			foreach (Keys key in new[] { Keys.Down, Keys.Right, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Left })
			{
				App.Call(list, "OnKeyDown", new KeyEventArgs(key));
			}
			Assert.Equal(new[] { 0, 1, 3, 5, 7, 8, 7 }, focused.Select(i => list.Items.IndexOf(i)).ToArray());
			Assert.True(App.Get<int>(list, "m_scrollOffset") > 0);
			App.Call(list, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Assert.Equal(new[] { list.Items[7] }, clicked);

			list.Items.RemoveAt(7);
			Assert.Null(list.FocusedItem);
			Assert.Null(focused.Last());
		}
	}

	[Fact]
	public void TheButtonClicksOnEnterAndSpace()
	{
		TemplatedButton button = new TemplatedButton();
		int clicks = 0;
		button.Click += (s, e) => clicks++;
		App.Call(button, "OnKeyDown", new KeyEventArgs(Keys.Enter));
		App.Call(button, "OnKeyDown", new KeyEventArgs(Keys.Space));
		App.Call(button, "OnKeyDown", new KeyEventArgs(Keys.A));
		Assert.Equal(2, clicks);
	}

	[Fact]
	public void TheTextBoxSuggestsForThePartAfterTheLastSeparator()
	{
		using (Form form = new Form())
		{
			AutoSelectTextBox box = new AutoSelectTextBox() { Watermark = "Search..." };
			form.Controls.Add(box);
			form.Show();
			box.Focus();
			Assert.Equal("", box.Text);

			box.AutoCompleteSuggestions = new[] { "Blue", "black", "red" };
			box.Text = "bl";
			Assert.Null(App.Get<ListBox>(box, "m_list"));
			box.AutoCompleteMode = AlneNex.Windows.Forms.Mobile.AutoCompleteMode.Suggest;
			box.AutoCompleteSeparator = ',';
			box.Text = "red, BL";
			ListBox list = App.Get<ListBox>(box, "m_list");
			Assert.True(list.Visible);
			Assert.Equal(new[] { "Blue", "black" }, list.Items.Cast<string>());
			list.SelectedIndex = 1;
			App.Call(list, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Assert.Equal("red, black", box.Text);
			Assert.False(list.Visible);

			box.Text = "red, x";
			Assert.False(list.Visible);
		}
	}
}
