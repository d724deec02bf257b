/*
 * Tests the search and category screens on a library of four Wine things and one Books thing,
 * which each test seeds through Library. The checks read what the list shows, through Flows and
 * the App helpers. They cover text search, the cycle of verdict filters, per-category sorting kept
 * in Settings.xml, choosing the active category, and deleting by slide or from the menu after a
 * Yes or No answer.
 */
using System.IO;
using System.Linq;
using AlneNex.RateThings;
using AlneNex.Windows.Forms.Mobile;
using Xunit;

/// <summary>
/// Browse, search, filter, sort, choose and delete; and the filter and sort rules of the search
/// screen.
/// </summary>
public class SearchTests
{
	static string Library()
	{
		// The letters in front of the titles fix their order from a to e, which the list checks
		// rely on; Wine's Year template has no default.
		return new Seed().Category("Wine", "Color=red", "Year=").Category("Books", "Author=")
			.Thing("b Merlot", "Wine", Verdict.Likes, false, "soft", "Color=purple", "Year=2001")
			.Thing("a Shiraz", "Wine", Verdict.Likes, true, "", "Color=ruby", "Year=1999")
			.Thing("d Rioja", "Wine", Verdict.Dislikes, false, "")
			.Thing("e Retsina", "Wine", Verdict.Dislikes, true, "", "Year=2001")
			.Thing("c Hobbit", "Books", Verdict.Unknown, false, "a dragon", "Author=Tolkien")
			.Save();
	}

	[Fact]
	public void SearchTextOfTheMinimumLengthFiltersTitlesDescriptionsAndValues()
	{
		App.Run(Library(), app =>
		{
			AutoSelectTextBox search = App.Get<AutoSelectTextBox>(app.Screen, "searchTextBox");
			TemplatedList list = Flows.ThingList(app);
			Assert.Equal(new[] { "a Shiraz", "b Merlot", "c Hobbit", "d Rioja", "e Retsina" }, app.Texts(list));
			// Two characters leave all five things, while three filter without regard to case,
			// across titles, descriptions and field values. "DRA" finds the Hobbit description "a
			// dragon", and "rub" finds Shiraz's Color value "ruby".
			app.Type(search, "dr");
			Assert.Equal(5, app.Items(list).Length);
			app.Type(search, "DRA");
			Assert.Equal(new[] { "c Hobbit" }, app.Texts(list));
			app.Type(search, "rub");
			Assert.Equal(new[] { "a Shiraz" }, app.Texts(list));
			app.Type(search, "MERL");
			Assert.Equal(new[] { "b Merlot" }, app.Texts(list));
			app.Type(search, "");
			Assert.Equal(5, app.Items(list).Length);
		});
	}

	[Fact]
	public void TheVerdictButtonCyclesItsFiveFilters()
	{
		App.Run(Library(), app =>
		{
			TemplatedButton verdict = App.Get<TemplatedButton>(app.Screen, "verdictButton");
			TemplatedList list = Flows.ThingList(app);
			// Each tap moves to the next filter: liked, liked with the flag set, disliked,
			// disliked with the flag set, then all.
			string[][] expected =
			{
				new[] { "a Shiraz", "b Merlot" },
				new[] { "a Shiraz" },
				new[] { "d Rioja", "e Retsina" },
				new[] { "e Retsina" },
				new[] { "a Shiraz", "b Merlot", "c Hobbit", "d Rioja", "e Retsina" },
			};
			foreach (string[] titles in expected)
			{
				app.Tap(verdict);
				Assert.Equal(titles, app.Texts(list));
			}

			// A thing edited out of the filter resets it, the button too.
			app.Tap(verdict);
			// One more tap has selected the liked filter. Two taps on the verdict button in
			// Merlot's editor move it away from liked, and after Done the list shows all five and
			// the button shows the first no-verdict image.
			app.Tap(list, Flows.Thing(app, "b Merlot"));
			app.Tap(App.Get<TemplatedButton>(app.Screen, "verdictButton"));
			app.Tap(App.Get<TemplatedButton>(app.Screen, "verdictButton"));
			app.Menu("Done");
			Assert.Equal(5, app.Items(list).Length);
			Assert.Same(ImageCache.NoVerdictImages[0], app.Ui(() => ((ImageField)verdict.View.Fields[0]).Image));
		});
	}

	[Fact]
	public void SortByListsTheFieldsInScopeAndIsKeptPerCategory()
	{
		string home = Library();
		App.Run(home, app =>
		{
			// With no active category, Sort by offers the title and the fields of every category.
			Assert.Equal(new[] { "Title (default)", "Color", "Year", "Author" },
				app.Ui(() => app.MenuItem("More", "Sort by").MenuItems.Cast<System.Windows.Forms.MenuItem>().Select(i => i.Text).ToArray()));
			// Shiraz (1999) comes first, then Merlot and Retsina (both 2001), which tie and go by
			// title, then Hobbit and Rioja, which have no Year.
			app.Menu("More", "Sort by", "Year");
			// Things without the field come last, in title order; equal values go by title.
			Assert.Equal(new[] { "a Shiraz", "b Merlot", "e Retsina", "c Hobbit", "d Rioja" }, app.Texts(Flows.ThingList(app)));
			Assert.True(app.MenuItem("More", "Sort by", "Year").Checked);

			// After the active category is set to Books in code and the verdict button is tapped,
			// the menu offers only Author besides the title.
			app.Ui(() => Program.Settings.ActiveCategory = Program.Database.Categories[1]);
			app.Tap(App.Get<TemplatedButton>(app.Screen, "verdictButton"));
			Assert.Equal(new[] { "Title (default)", "Author" },
				app.Ui(() => app.MenuItem("More", "Sort by").MenuItems.Cast<System.Windows.Forms.MenuItem>().Select(i => i.Text).ToArray()));
			app.Menu("More", "Exit");
			app.WaitForExit();
		});
		// A sort is stored per scope: Year for no active category, and an entry with an empty
		// field for Books, which stayed on the title default.
		string settings = File.ReadAllText(Path.Combine(App.DataFolder(home), "Settings.xml"));
		Assert.Contains("<SortField Category=\"\" Field=\"Year\" />", settings);
		Assert.Contains("<SortField Category=\"Books\" Field=\"\" />", settings);

		App.Run(home, app =>
		{
			// In the next run, with no active category and the liked filter set by the tap, the
			// list is still sorted by Year and Year is checked.
			app.Ui(() => Program.Settings.ActiveCategory = null);
			app.Tap(App.Get<TemplatedButton>(app.Screen, "verdictButton"));
			Assert.Equal(new[] { "a Shiraz", "b Merlot" }, app.Texts(Flows.ThingList(app)));
			Assert.True(app.MenuItem("More", "Sort by", "Year").Checked);
		});
	}

	[Fact]
	public void TheCategoryScreenChoosesTheActiveCategoryOrAll()
	{
		App.Run(Library(), app =>
		{
			TemplatedButton categories = App.Get<TemplatedButton>(app.Screen, "categoriesButton");
			app.Tap(categories);
			TemplatedList list = App.Get<TemplatedList>(app.Top<SelectCategoryScreen>(), "categoryList");
			// The add entry and All categories come before the categories, which appear in
			// database order. All categories has the focus because no category is active.
			Assert.Equal(new[] { "Add new category", "All categories", "Wine", "Books" }, app.Texts(list));
			Assert.IsType<AllCategoriesView>(app.Ui(() => list.FocusedItem));
			// Choosing Books filters the list to its one thing and puts its name on the button.
			app.Tap(list, app.Item<CategoryItemView>(list, v => v.Category.Name == "Books"));
			Assert.Equal(new[] { "c Hobbit" }, app.Texts(Flows.ThingList(app)));
			Assert.Equal("Books", app.Ui(() => ((TextField)categories.View.Fields[0]).Text));

			app.Tap(categories);
			list = App.Get<TemplatedList>(app.Top<SelectCategoryScreen>(), "categoryList");
			// Reopening the screen focuses the active category.
			Assert.Equal("Books", app.Ui(() => ((CategoryItemView)list.FocusedItem).Category.Name));
			app.Tap(list, app.Item<AllCategoriesView>(list, v => true));
			Assert.Equal(5, app.Items(Flows.ThingList(app)).Length);
			Assert.Null(app.Ui(() => Program.Settings.ActiveCategory));
		});
	}

	[Fact]
	public void SlidingACategoryLeftDeletesItAndItsThingsOnlyAfterYes()
	{
		App.Run(Library(), app =>
		{
			app.Tap(App.Get<TemplatedButton>(app.Screen, "categoriesButton"));
			TemplatedList list = App.Get<TemplatedList>(app.Top<SelectCategoryScreen>(), "categoryList");
			CategoryItemView wine = app.Item<CategoryItemView>(list, v => v.Category.Name == "Wine");
			// A long left slide asks before deleting, and the question warns about all the things
			// in the category. No keeps all four entries.
			Assert.Contains("ALL THINGS", app.Answer("No", () => app.Drag(list, wine, -600, 0)));
			Assert.Equal(4, app.Items(list).Length);
			// Yes removes Wine together with its four things.
			app.Answer("Yes", () => app.Drag(list, wine, -600, 0));
			Assert.Equal(new[] { "Add new category", "All categories", "Books" }, app.Texts(list));
			Assert.Equal(new[] { "c Hobbit" }, app.Ui(() => Program.Database.Things.Select(t => t.Title).ToArray()));

			// An empty category is asked about as such, from the menu.
			app.Tap(list, app.Item<AddCategoryView>(list, v => true));
			// Cars is added with no fields or things. Its deletion is then asked from the More
			// menu, and Yes leaves only Books.
			app.Type(App.Get<AutoSelectTextBox>(app.Screen, "categoryNameTextBox"), "Cars");
			app.Menu("Done");
			Assert.Contains("empty 'Cars'", app.Answer("Yes", () => app.Menu("More", "Delete category")));
			Assert.Equal(new[] { "Books" }, app.Ui(() => Program.Database.Categories.Select(c => c.Name).ToArray()));
		});
	}

	[Fact]
	public void ThingsAreDeletedBySlidingLeftOrFromTheMenuAfterYes()
	{
		App.Run(Library(), app =>
		{
			TemplatedList list = Flows.ThingList(app);
			// A vertical move of 5 during the slide still counts as a slide. The question names
			// both the thing and its category, and No keeps all five.
			Assert.Contains("'b Merlot' under the 'Wine'", app.Answer("No", () => app.Drag(list, Flows.Thing(app, "b Merlot"), -600, 5)));
			Assert.Equal(5, app.Items(list).Length);
			app.Answer("Yes", () => app.Drag(list, Flows.Thing(app, "b Merlot"), -600, 5));
			Assert.Equal(new[] { "a Shiraz", "c Hobbit", "d Rioja", "e Retsina" }, app.Texts(list));

			// A short slide springs back and deletes nothing.
			Assert.Null(app.Answer("Yes", () => app.Drag(list, Flows.Thing(app, "a Shiraz"), -20, 0)));
			// After Hobbit's editor is left with Cancel, Delete Thing from the menu deletes
			// Hobbit, which also leaves Books with no things.
			app.Tap(list, Flows.Thing(app, "c Hobbit"));
			app.Menu("More", "Cancel");
			app.Answer("Yes", () => app.Menu("More", "Delete Thing"));
			Assert.Equal(new[] { "a Shiraz", "d Rioja", "e Retsina" }, app.Texts(list));
			Assert.Empty(app.Ui(() => Program.Database.Categories[1].Things));
		});
	}
}
