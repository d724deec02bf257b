/*
 * Covers start-up and saving by running the app on seeded data folders, then checks the load and
 * save rules of Database and Settings directly. Each App.Run with the same home sees what earlier
 * runs left in its data folder, so the exit test chains three runs. The Database tests show Load
 * replacing only the sections a file holds and Save writing references by Guid. Flows holds screen
 * steps that the test classes share.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using AlneNex.RateThings;
using AlneNex.SlimData;
using AlneNex.Windows.Forms.Mobile;
using Xunit;

/// <summary>
/// The start, and the saves on exit; the load and save rules they rest on.
/// </summary>
public class ProgramTests
{
	[Fact]
	public void StartLoadsTheDataFolderAndShowsTheStyledSearchScreen()
	{
		string home = new Seed().Category("Wine", "Color=red").Thing("Merlot", "Wine", Verdict.Likes, false, "", "Color=dark red").Save();
		// Settings.xml is written before the run, so the start must read it; its value 2 is
		// checked below.
		File.WriteAllText(Path.Combine(App.DataFolder(home), "Settings.xml"),
			"<RateThings><Settings><MinimumSearchLength>2</MinimumSearchLength></Settings></RateThings>");

		App.Run(home, app =>
		{
			SearchThingsScreen screen = app.Top<SearchThingsScreen>();
			TemplatedList list = App.Get<TemplatedList>(screen, "matchingThingsList");
			// The search screen's menu is also expected to be the form's menu.
			Assert.Equal(new[] { "Add thing", "More" }, app.Ui(() => screen.Menu.MenuItems.Cast<MenuItem>().Select(i => i.Text).ToArray()));
			Assert.Same(screen.Menu, app.Ui(() => app.Form.Menu));
			Assert.Equal(new[] { "Merlot" }, app.Texts(list));
			Assert.Equal(2, app.Ui(() => Program.Settings.MinimumSearchLength));
			Assert.Same(ImageCache.Bubble, app.Ui(() => list.Template));
			Assert.Equal(System.Drawing.Color.FromArgb(0, 17, 34), app.Ui(() => app.Form.BackColor));
		});
	}

	[Fact]
	public void ExitAndClosingTheWindowSaveWhatTheNextStartShows()
	{
		// A new folder gives the first run no data at all.
		string home = App.NewFolder();
		App.Run(home, app =>
		{
			app.Tap(App.Get<TemplatedButton>(app.Screen, "categoriesButton"));
			Flows.AddCategory(app, "Wine", "Color=red");
			app.Menu("Done");
			app.Menu("Add thing");
			// Merlot is added without touching its fields, so its Color value "red", checked
			// below, comes from the template default.
			app.Type(App.Get<AutoSelectTextBox>(app.Screen, "titleTextBox"), "Merlot");
			app.Menu("Done");
			app.Menu("More", "Exit");
			app.WaitForExit();
		});
		// Exit has written Database.xml into the data folder.
		Assert.Contains("Merlot", File.ReadAllText(Path.Combine(App.DataFolder(home), "Database.xml")));

		App.Run(home, app =>
		{
			TemplatedList list = App.Get<TemplatedList>(app.Screen, "matchingThingsList");
			Assert.Equal(new[] { "Merlot" }, app.Texts(list));
			// The category chosen in the first run is still active after a restart.
			Assert.Equal("Wine", app.Ui(() => Program.Settings.ActiveCategory.Name));
			Assert.Equal("red", app.Ui(() => Program.Database.Things[0].ExtraFields[0].Value));
			// The title is changed in memory and the window is closed directly, not through Exit.
			// The third run sees the change, so closing the window saves too.
			app.Ui(() => Program.Database.Things[0].Title = "Shiraz");
			app.Ui(() => app.Form.Close());
			app.WaitForExit();
		});

		App.Run(home, app => Assert.Equal("Shiraz", app.Ui(() => Program.Database.Things[0].Title)));
	}

	[Fact]
	public void DatabaseLoadKeepsMissingSectionsAndDropsBadItems()
	{
		string file = Path.Combine(App.DataFolder(new Seed().Category("Wine").Save()), "Database.xml");
		Database database = new Database();
		Assert.True(database.Load(file));
		Category wine = database.Categories.Single();
		// A second load of the same file still leaves a single category, so Load replaces the list
		// rather than appending to it.
		Assert.True(database.Load(file));
		Assert.Equal("Wine", database.Categories.Single().Name);

		// A later file without categories or things keeps them; a template missing attributes is
		// left out, while the good one loads.
		File.WriteAllText(file, "<RateThings><CategoryList><Category Guid=\"" + Guid.NewGuid() + "\" Name=\"Books\"><ExtraFieldTemplateList>"
			+ "<ExtraFieldTemplate Guid=\"" + Guid.NewGuid() + "\" Label=\"Author\" />"
			+ "<ExtraFieldTemplate Guid=\"" + Guid.NewGuid() + "\" Label=\"Year\" DefaultValue=\"\" Pattern=\"\" PatternLabel=\"\" />"
			+ "</ExtraFieldTemplateList></Category></CategoryList></RateThings>");
		// Author lacks DefaultValue, Pattern and PatternLabel, while Year has all three, even
		// though they are empty.
		Assert.True(database.Load(file));
		Assert.Equal("Year", database.Categories.Single().ExtraFieldTemplates.Single().Label);
		File.WriteAllText(file, "<RateThings><CollectionList><Collection Guid=\"" + Guid.NewGuid() + "\" Title=\"Cellar\"><CollectionEntryList>"
			+ "<CollectionEntry Guid=\"" + Guid.NewGuid() + "\" Name=\"Top shelf\" /></CollectionEntryList></Collection></CollectionList></RateThings>");
		// Books, loaded from the previous file, survives a file that holds only collections, and
		// the collection loads with its entry.
		Assert.True(database.Load(file));
		Assert.Equal("Books", database.Categories.Single().Name);
		Assert.Equal("Top shelf", database.Collections.Single().Entries.Single().Name);
		// Load returns false when the file does not exist.
		Assert.False(database.Load(file + ".missing"));
	}

	[Fact]
	public void DatabaseSavesItemsUnderTheirListsAndRemovesACategoryWithItsThings()
	{
		Database database = new Database();
		Category wine = new Category("Wine");
		ExtraFieldTemplate color = new ExtraFieldTemplate("Color", "red");
		wine.ExtraFieldTemplates.Add(color);
		database.Categories.Add(wine);
		database.Things.Add(new Thing(wine, "Merlot", "soft", Verdict.Likes, true, new ExtraField(color, "ruby")));

		string folder = App.NewFolder();
		// Saving to a folder path fails and returns false.
		Assert.False(database.Save(folder));
		string file = Path.Combine(folder, "sub", "Database.xml");
		// The file goes into a sub folder that the test never created, and Save still reports
		// success.
		Assert.True(database.Save(file));
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		XmlNode thing = doc.SelectSingleNode("RateThings/ThingList/Thing");
		// The thing refers to its category, and its extra field to its template, by Guid rather
		// than by name; the flag is written in lower case.
		Assert.Equal(wine.Guid.ToString(), thing.Attributes["Category"].Value);
		Assert.Equal("true", thing.Attributes["Special"].Value);
		Assert.Equal(color.Guid.ToString(), thing.SelectSingleNode("ExtraFieldList/ExtraField").Attributes["Template"].Value);
		Assert.NotNull(doc.SelectSingleNode("RateThings/CategoryList/Category[@Name='Wine']/ExtraFieldTemplateList/ExtraFieldTemplate[@Label='Color']"));

		// Removing a category also removes its things.
		database.Remove(wine);
		Assert.Empty(database.Things);
		Assert.Empty(database.Categories);
	}

	[Fact]
	public void SettingsLoadRaisesShortSearchLengthsAndStopsAtABadValue()
	{
		string file = Path.Combine(App.NewFolder(), "Settings.xml");
		Settings settings = new Settings();
		File.WriteAllText(file, "<RateThings><Settings><DeleteCameraPictures>false</DeleteCameraPictures><MinimumSearchLength>0</MinimumSearchLength>"
			+ "<SortFields><SortField Category=\"Wine\" Field=\"Year\" /><SortField Category=\"Wine\" Field=\"Color\" /><SortField Field=\"Lost\" /></SortFields>"
			+ "</Settings></RateThings>");
		// MinimumSearchLength 0 is raised to 1. Of the two Wine sort fields the later one, Color,
		// wins, and a category without an entry reads as null.
		Assert.True(settings.Load(file));
		Assert.False(settings.DeleteCameraPictures);
		Assert.Equal(1, settings.MinimumSearchLength);
		Assert.Equal("Color", settings.SortFields["Wine"]);
		Assert.Null(settings.SortFields["Books"]);

		// A save and reload keeps the raised length and the sort field.
		settings.Save(file);
		Settings loaded = new Settings();
		Assert.True(loaded.Load(file));
		Assert.Equal("Color", loaded.SortFields["Wine"]);
		Assert.Equal(1, loaded.MinimumSearchLength);

		File.WriteAllText(file, "<RateThings><Settings><MinimumSearchLength>many</MinimumSearchLength></Settings></RateThings>");
		// A value that is not a number makes Load return false.
		Assert.False(loaded.Load(file));
	}
}

/// <summary>
/// Steps that several tests take through the screens.
/// </summary>
static class Flows
{
	/// <summary>
	/// From the category screen: adds a category with templates written "Label=Default".
	/// </summary>
	public static void AddCategory(App app, string name, params string[] templates)
	{
		// The add entry of the category list opens the edit category screen.
		app.Tap(App.Get<TemplatedList>(app.Screen, "categoryList"), app.Item<AddCategoryView>(App.Get<TemplatedList>(app.Screen, "categoryList"), v => true));
		EditCategoryScreen screen = app.Top<EditCategoryScreen>();
		app.Type(App.Get<AutoSelectTextBox>(screen, "categoryNameTextBox"), name);
		// Each template must contain '=', because the part after it is typed as the default;
		// "Year=" therefore gives an empty default.
		foreach (string template in templates)
		{
			TemplatedList fields = App.Get<TemplatedList>(screen, "extraFieldsList");
			// The last entry of the fields list is tapped to open a new template editor.
			app.Tap(fields, app.Items(fields).Last());
			EditExtraFieldTemplateScreen templateScreen = app.Top<EditExtraFieldTemplateScreen>();
			app.Type(App.Get<AutoSelectTextBox>(templateScreen, "labelTextBox"), template.Split('=')[0]);
			app.Type(App.Get<AutoSelectTextBox>(templateScreen, "defaultValueTextBox"), template.Split('=')[1]);
			app.Menu("Done");
		}
		app.Menu("Done");
	}

	public static TemplatedList ThingList(App app)
	{
		return App.Get<TemplatedList>(app.Top<SearchThingsScreen>(), "matchingThingsList");
	}

	public static ThingItemView Thing(App app, string title)
	{
		// Matches on the exact title of the thing behind each entry in the search list.
		return app.Item<ThingItemView>(ThingList(app), v => v.Thing.Title == title);
	}
}
