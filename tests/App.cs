using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlneNex.RateThings;
using AlneNex.Windows.Forms.Mobile;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program as a user starts it: Program.Main on its own thread, with XDG_CONFIG_HOME at
/// the test's folder. Each run has an application domain of its own, so each starts with the
/// program's static state fresh, as a user's start does.
/// </summary>
public class App : MarshalByRefObject
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	ApplicationForm m_form;
	Exception m_failure;
	Thread m_thread;

	public static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "RateThingsTests", Guid.NewGuid().ToString());
		Directory.CreateDirectory(Path.Combine(folder, "RateThings"));
		return folder;
	}

	public static string DataFolder(string configHome)
	{
		return Path.Combine(configHome, "RateThings");
	}

	/// <summary>
	/// Starts the program on the folder, hands it to the scenario, which captures nothing but may
	/// read the arguments, and closes the program when the scenario has not.
	/// </summary>
	public static void Run(string configHome, Action<App> scenario, params string[] arguments)
	{
		AppDomain domain = AppDomain.CreateDomain("RateThings", null, AppDomain.CurrentDomain.SetupInformation);
		try
		{
			string failure = ((App)domain.CreateInstanceAndUnwrap(typeof(App).Assembly.FullName, typeof(App).FullName))
				.Start(configHome, scenario, arguments);
			if (failure != null) throw new Exception(failure);
		}
		finally
		{
			AppDomain.Unload(domain);
		}
	}

	public string[] Arguments { get; private set; }

	string Start(string configHome, Action<App> scenario, string[] arguments)
	{
		try
		{
			Arguments = arguments;
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
			Thread thread = m_thread = new Thread(() =>
			{
				try { typeof(Program).GetMethod("Main", Members).Invoke(null, null); }
				catch (Exception ex) { m_failure = ex; }
			});
			thread.Start();
			Until(() => (m_form = Application.OpenForms.OfType<ApplicationForm>().FirstOrDefault()) != null
				&& m_form.IsHandleCreated && m_form.Visible);
			try
			{
				scenario(this);
			}
			finally
			{
				if (thread.IsAlive && m_form.IsHandleCreated) m_form.BeginInvoke((Action)m_form.Close);
				thread.Join(20000);
			}
			return m_failure == null ? null : m_failure.ToString();
		}
		catch (Exception ex)
		{
			return ex.ToString();
		}
	}

	void Until(Func<bool> condition)
	{
		for (int i = 0; !condition(); i++)
		{
			if (m_failure != null) throw new Exception("The program failed", m_failure);
			if (i > 300) throw new TimeoutException();
			Thread.Sleep(100);
		}
	}

	/// <summary>
	/// Waits until Program.Main has returned, its saves done.
	/// </summary>
	public void WaitForExit()
	{
		Until(() => !m_thread.IsAlive);
	}

	public ApplicationForm Form
	{
		get { return m_form; }
	}

	/// <summary>
	/// Runs the function on the program's thread.
	/// </summary>
	public T Ui<T>(Func<T> function)
	{
		if (!m_form.InvokeRequired) return function();
		IAsyncResult result = m_form.BeginInvoke(function);
		Until(() => result.IsCompleted);
		return (T)m_form.EndInvoke(result);
	}

	public void Ui(Action action)
	{
		Ui(() => { action(); return 0; });
	}

	/// <summary>
	/// The screen on top.
	/// </summary>
	public IScreen Screen
	{
		get { return Ui(() => m_form.Controls.OfType<IScreen>().Single(s => s.Control.Visible)); }
	}

	public T Top<T>() where T : class, IScreen
	{
		IScreen screen = Screen;
		Assert.IsType<T>(screen);
		return (T)screen;
	}

	/// <summary>
	/// A private field, such as a control of a screen.
	/// </summary>
	public static T Get<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, Members).GetValue(target);
	}

	public static object Call(object target, string name, params object[] arguments)
	{
		return target.GetType().GetMethod(name, Members).Invoke(target, arguments);
	}

	public MenuItem MenuItem(params string[] path)
	{
		return Ui(() =>
		{
			Menu menu = Screen.Menu;
			MenuItem item = null;
			foreach (string text in path)
			{
				item = menu.MenuItems.Cast<MenuItem>().Single(i => i.Text == text);
				menu = item;
			}
			return item;
		});
	}

	public void Menu(params string[] path)
	{
		MenuItem item = MenuItem(path);
		Ui(() => item.PerformClick());
	}

	public void Type(AutoSelectTextBox textBox, string text)
	{
		Ui(() => { textBox.Focus(); textBox.Text = text; });
	}

	public void Press(Control control, Keys key)
	{
		Ui(() => Call(control, "OnKeyDown", new KeyEventArgs(key)));
	}

	/// <summary>
	/// Does the action on the program's thread and answers the message box it shows with the
	/// button; returns the message, or null when none was shown.
	/// </summary>
	public string Answer(string button, Action action)
	{
		string message = null;
		Dialog(box =>
		{
			message = Get<string>(box, "msgbox_text");
			box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
		}, action);
		return message;
	}

	/// <summary>
	/// Does the action on the program's thread, handing each other window it opens to the answer.
	/// </summary>
	public void Dialog(Action<Form> answer, Action action)
	{
		Exception failure = null;
		bool done = false;
		m_form.BeginInvoke((Action)(() =>
		{
			try { action(); }
			catch (Exception ex) { failure = ex; }
			done = true;
		}));
		Until(() =>
		{
			if (!done)
			{
				Ui(() =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != m_form && f.Visible);
					if (dialog != null) answer(dialog);
				});
			}
			return done;
		});
		if (failure != null) throw new Exception("The action failed", failure);
	}

	public ItemView[] Items(TemplatedList list)
	{
		return Ui(() => list.Items.ToArray());
	}

	public T Item<T>(TemplatedList list, Func<T, bool> match) where T : ItemView
	{
		return Items(list).OfType<T>().Single(match);
	}

	/// <summary>
	/// Presses the mouse on the middle of the item, moves it by the offset and lets go.
	/// </summary>
	public void Drag(TemplatedList list, ItemView item, int dx, int dy)
	{
		Ui(() =>
		{
			Rectangle bounds = (Rectangle)Call(list, "GetItemBounds", list.Items.IndexOf(item));
			Point start = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2 - Get<int>(list, "m_scrollOffset"));
			Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, start.X, start.Y, 0));
			for (int i = 1; i <= 4; i++)
			{
				Call(list, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, start.X + dx * i / 4, start.Y + dy * i / 4, 0));
			}
			Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, start.X + dx, start.Y + dy, 0));
		});
	}

	public void Tap(TemplatedList list, ItemView item)
	{
		Drag(list, item, 0, 0);
	}

	public void Tap(TemplatedButton button)
	{
		Ui(() => Call(button, "OnClick", EventArgs.Empty));
	}

	/// <summary>
	/// The texts of the list's rows, read from their text fields.
	/// </summary>
	public string[] Texts(TemplatedList list)
	{
		return Ui(() => list.Items.OfType<FieldItemView>()
			.Select(v => string.Join("|", v.Fields.OfType<TextField>().Select(f => f.Text))).ToArray());
	}
}

/// <summary>
/// Writes a Database.xml for a test, in the form the program saves it.
/// </summary>
public class Seed
{
	StringBuilder m_categories = new StringBuilder();
	StringBuilder m_things = new StringBuilder();
	Dictionary<string, Guid> m_guids = new Dictionary<string, Guid>();

	/// <summary>
	/// A category with templates written "Label=Default".
	/// </summary>
	public Seed Category(string name, params string[] templates)
	{
		m_categories.AppendFormat("<Category Guid=\"{0}\" Name=\"{1}\"><ExtraFieldTemplateList>", GuidOf(name), name);
		foreach (string template in templates)
		{
			string[] parts = template.Split('=');
			m_categories.AppendFormat("<ExtraFieldTemplate Guid=\"{0}\" Label=\"{1}\" DefaultValue=\"{2}\" Pattern=\"\" PatternLabel=\"\" />",
				GuidOf(name + "/" + parts[0]), parts[0], parts[1]);
		}
		m_categories.Append("</ExtraFieldTemplateList></Category>");
		return this;
	}

	/// <summary>
	/// A thing with fields written "Label=Value", bound to its category's template of that label.
	/// </summary>
	public Seed Thing(string title, string category, Verdict verdict, bool special, string description, params string[] fields)
	{
		m_things.AppendFormat("<Thing Guid=\"{0}\" Category=\"{1}\" Title=\"{2}\" Description=\"{3}\" Verdict=\"{4}\" Special=\"{5}\"><ExtraFieldList>",
			Guid.NewGuid(), GuidOf(category), title, description, (int)verdict, special ? "true" : "false");
		foreach (string field in fields)
		{
			string[] parts = field.Split('=');
			m_things.AppendFormat("<ExtraField Guid=\"{0}\" Name=\"{1}\" Template=\"{2}\" Value=\"{3}\" />",
				Guid.NewGuid(), parts[0], GuidOf(category + "/" + parts[0]), parts[1]);
		}
		m_things.Append("</ExtraFieldList></Thing>");
		return this;
	}

	public string Save()
	{
		string configHome = App.NewFolder();
		File.WriteAllText(Path.Combine(App.DataFolder(configHome), "Database.xml"), string.Format(
			"<RateThings Version=\"1.1\"><CategoryList>{0}</CategoryList><ThingList>{1}</ThingList></RateThings>",
			m_categories, m_things));
		return configHome;
	}

	Guid GuidOf(string name)
	{
		Guid guid;
		if (!m_guids.TryGetValue(name, out guid)) m_guids[name] = guid = Guid.NewGuid();
		return guid;
	}
}
