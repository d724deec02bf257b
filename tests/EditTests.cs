/*
 * xUnit tests that drive the app's screens through the App harness and then check the model on the
 * UI thread through app.Ui. Each test starts the app on a data folder, either App.NewFolder() or
 * one seeded by Cellar. It then taps, types, slides and picks menu items, and asserts both what
 * the lists show and what Program.Database or Program.Settings hold. Several checks show that
 * edits reach the stored data only when Done or Accept is chosen.
 */
using System.Linq;
using System.Windows.Forms;
using AlneNex.RateThings;
using AlneNex.Windows.Forms.Mobile;
using Xunit;

/// <summary>
/// Categories and things edited, options and the About screen.
/// </summary>
public class EditTests
{
	/// <summary>
	/// Seeds Wine with a Color template (default red) and a Grape template (no default), Books with
	/// no templates, and two wines whose saved Color values are dark red and ruby; the string from
	/// Save is passed to App.Run where a folder is expected.
	/// </summary>
	static string Cellar()
	{
		return new Seed().Category("Wine", "Color=red", "Grape=").Category("Books")
			.Thing("Merlot", "Wine", Verdict.Likes, false, "soft", "Color=dark red", "Grape=merlot")
			.Thing("Shiraz", "Wine", Verdict.Unknown, false, "", "Color=ruby")
			.Save();
	}

	[Fact]
	public void ACategoryIsAddedWithItsTemplatesAndNeedsAName()
	{
		App.Run(App.NewFolder(), app =>
		{
			app.Tap(App.Get<TemplatedButton>(app.Screen, "categoriesButton"));
			TemplatedList list = App.Get<TemplatedList>(app.Screen, "categoryList");
			// The predicate accepts any AddCategoryView, so this taps the list's add-category
			// entry.
			app.Tap(list, app.Item<AddCategoryView>(list, v => true));
			// Done stays disabled until the category has a name.
			Assert.False(app.MenuItem("Done").Enabled);
			app.Type(App.Get<AutoSelectTextBox>(app.Screen, "categoryNameTextBox"), "Cars");
			Assert.True(app.MenuItem("Done").Enabled);

			TemplatedList fields = App.Get<TemplatedList>(app.Screen, "extraFieldsList");
			// A new category's field list holds only the add-field entry.
			app.Tap(fields, app.Items(fields).Single());
			EditExtraFieldTemplateScreen templateScreen = app.Top<EditExtraFieldTemplateScreen>();
			Assert.False(app.MenuItem("Done").Enabled);
			app.Type(App.Get<AutoSelectTextBox>(templateScreen, "labelTextBox"), "Maker");
			app.Type(App.Get<AutoSelectTextBox>(templateScreen, "defaultValueTextBox"), "Ford");
			app.Type(App.Get<AutoSelectTextBox>(templateScreen, "patternTextBox"), "^[A-Z]");
			app.Type(App.Get<AutoSelectTextBox>(templateScreen, "patternLabelTextBox"), "Capital");
			// The typed values are not yet in the template; they are copied in when Done is
			// chosen.
			Assert.Equal("", app.Ui(() => templateScreen.Template.Label));
			app.Menu("Done");
			// Item texts are joined with '|', so the new field shows its default Ford above the
			// Add field entry.
			Assert.Equal(new[] { "Default value:|Ford", "Add field" }, app.Texts(fields));
			app.Menu("Done");

			Category cars = app.Ui(() => Program.Database.Categories.Single());
			ExtraFieldTemplate maker = app.Ui(() => cars.ExtraFieldTemplates.Single());
			Assert.Equal(new[] { "Cars", "Maker", "Ford", "^[A-Z]", "Capital" },
				new[] { cars.Name, maker.Label, maker.DefaultValue, maker.Pattern, maker.PatternLabel });
		});
	}

	[Fact]
	public void ACategoryIsRenamedAndItsFieldsEditedAddedAndDeletedOnDone()
	{
		App.Run(Cellar(), app =>
		{
			app.Tap(App.Get<TemplatedButton>(app.Screen, "categoriesButton"));
			TemplatedList list = App.Get<TemplatedList>(app.Screen, "categoryList");
			// Sliding an item 600 to the right opens its editor.
			app.Drag(list, app.Item<CategoryItemView>(list, v => v.Category.Name == "Wine"), 600, 0);
			EditCategoryScreen screen = app.Top<EditCategoryScreen>();
			app.Type(App.Get<AutoSelectTextBox>(screen, "categoryNameTextBox"), "Wines");

			TemplatedList fields = App.Get<TemplatedList>(screen, "extraFieldsList");
			app.Tap(fields, app.Item<ExtraFieldTemplateView>(fields, v => v.Template.Label == "Color"));
			app.Type(App.Get<AutoSelectTextBox>(app.Screen, "labelTextBox"), "Colour");
			app.Menu("Done");
			// Sliding a field 600 to the left asks for confirmation naming it; Yes removes it from
			// the list.
			Assert.Contains("'Grape'", app.Answer("Yes", () => app.Drag(fields, app.Item<ExtraFieldTemplateView>(fields, v => v.Template.Label == "Grape"), -600, 0)));
			// The last item is the add-field entry.
			app.Tap(fields, app.Items(fields).Last());
			app.Type(App.Get<AutoSelectTextBox>(app.Screen, "labelTextBox"), "Year");
			app.Menu("Done");
			Assert.Equal(new[] { "Colour", "Year" }, app.Items(fields).OfType<ExtraFieldTemplateView>().Select(v => v.Template.Label).ToArray());
			// The Colour rename already shows in the database, but the deleted Grape and the added
			// Year wait for the category's Done.
			Assert.Equal(new[] { "Colour", "Grape" }, app.Ui(() => Program.Database.Categories[0].ExtraFieldTemplates.Select(t => t.Label).ToArray()));
			app.Menu("Done");

			Category wines = app.Ui(() => Program.Database.Categories[0]);
			Assert.Equal("Wines", wines.Name);
			Assert.Equal(new[] { "Colour", "Year" }, app.Ui(() => wines.ExtraFieldTemplates.Select(t => t.Label).ToArray()));
		});
	}

	[Fact]
	public void AThingIsAddedWithTemplateDefaultsAndSuggestedValuesButNotWithoutATitleAndCategory()
	{
		App.Run(Cellar(), app =>
		{
			app.Menu("Add thing");
			EditThingScreen screen = app.Top<EditThingScreen>();
			Assert.False(app.MenuItem("Done").Enabled);
			// Choosing Done while it is disabled shows a message instead of saving.
			Assert.Contains("at least enter a title", app.Answer("OK", () => app.Menu("Done")));
			app.Type(App.Get<AutoSelectTextBox>(screen, "titleTextBox"), "Malbec");
			// A title alone is not enough; a category is also required.
			Assert.False(app.MenuItem("Done").Enabled);

			app.Tap(App.Get<TemplatedButton>(screen, "categoriesButton"));
			TemplatedList categories = App.Get<TemplatedList>(app.Screen, "categoryList");
			app.Tap(categories, app.Item<CategoryItemView>(categories, v => v.Category.Name == "Wine"));
			Assert.True(app.MenuItem("Done").Enabled);
			TemplatedList fields = App.Get<TemplatedList>(screen, "extraFieldList");
			// Choosing Wine lists Description and then the Wine templates, with Color filled from
			// its default red.
			Assert.Equal(new[] { "Description:|", "Color:|red", "Grape:|" }, app.Texts(fields));

			// The hints of the values saved before are offered after a comma too.
			app.Tap(fields, app.Item<ExtraFieldView>(fields, v => v.ExtraField.Name == "Color"));
			AutoSelectTextBox value = App.Get<AutoSelectTextBox>(app.Screen, "fieldValueTextBox");
			// Only the part after the comma is matched, so R is looked up among the saved Color
			// values dark red and ruby.
			app.Type(value, "black, R");
			ListBox suggestions = App.Get<ListBox>(value, "m_list");
			Assert.Equal(new[] { "ruby" }, app.Ui(() => suggestions.Items.Cast<string>().ToArray()));
			app.Ui(() => suggestions.SelectedIndex = 0);
			// Enter replaces the partial word R with the chosen suggestion and keeps the text
			// before the comma.
			app.Press(suggestions, Keys.Enter);
			Assert.Equal("black, ruby", app.Ui(() => value.Text));
			app.Menu("Accept");
			// One tap moves the verdict from its default to Likes.
			app.Tap(App.Get<TemplatedButton>(screen, "verdictButton"));
			app.Menu("Done");

			Thing malbec = app.Ui(() => Program.Database.Things.Single(t => t.Title == "Malbec"));
			Assert.Equal("Wine", malbec.Category.Name);
			Assert.Equal(Verdict.Likes, malbec.Verdict);
			// Description is not one of the extra fields, so only the Color and Grape values are
			// stored.
			Assert.Equal(new[] { "black, ruby", "" }, app.Ui(() => malbec.ExtraFields.Select(f => f.Value).ToArray()));
			Assert.Contains("Malbec", app.Texts(Flows.ThingList(app)));
		});
	}

	[Fact]
	public void AThingIsEditedAndItsFieldsClearedBySlidingLeftOrFromTheMenu()
	{
		App.Run(Cellar(), app =>
		{
			app.Drag(Flows.ThingList(app), Flows.Thing(app, "Merlot"), 600, 0);
			EditThingScreen screen = app.Top<EditThingScreen>();
			app.Type(App.Get<AutoSelectTextBox>(screen, "titleTextBox"), "Merlot 2001");
			TemplatedList fields = App.Get<TemplatedList>(screen, "extraFieldList");
			Assert.Equal(new[] { "Description:|soft", "Color:|dark red", "Grape:|merlot" }, app.Texts(fields));

			// Sliding Description left and answering Yes clears its value.
			Assert.Contains("'Description'", app.Answer("Yes", () => app.Drag(fields, app.Items(fields)[0], -600, 0)));
			// Opening the Grape field and cancelling leaves it as the field that Clear field acts
			// on.
			app.Tap(fields, app.Items(fields)[2]);
			app.Menu("Cancel");
			Assert.Contains("'Grape'", app.Answer("Yes", () => app.Menu("More", "Clear field")));
			// Answering No keeps the Color value.
			app.Answer("No", () => app.Drag(fields, app.Items(fields)[1], -600, 0));
			Assert.Equal(new[] { "Description:|", "Color:|dark red", "Grape:|" }, app.Texts(fields));
			app.Menu("Done");

			Thing merlot = app.Ui(() => Program.Database.Things[0]);
			Assert.Equal("Merlot 2001", merlot.Title);
			Assert.Equal("", merlot.Description);
			Assert.Equal(new[] { "dark red", "" }, app.Ui(() => merlot.ExtraFields.Select(f => f.Value).ToArray()));

			// A tap opens the editor too; Cancel keeps the thing as it was.
			app.Tap(Flows.ThingList(app), Flows.Thing(app, "Shiraz"));
			app.Type(App.Get<AutoSelectTextBox>(app.Top<EditThingScreen>(), "titleTextBox"), "Syrah");
			app.Menu("More", "Cancel");
			Assert.Equal("Shiraz", app.Ui(() => Program.Database.Things[1].Title));
		});
	}

	[Fact]
	public void OptionsApplyOnAcceptOnly()
	{
		App.Run(App.NewFolder(), app =>
		{
			// The first pass cancels and the second accepts, so pass two starts from the same
			// shown values as pass one.
			for (int pass = 0; pass < 2; pass++)
			{
				app.Menu("More", "Options");
				TemplatedList options = App.Get<TemplatedList>(app.Top<OptionsScreen>(), "optionsList");
				Assert.Equal(new[] { "Delete camera pictures", "3|Minimum search length" }, app.Texts(options));
				// Tapping each option once turns the toggle off and raises the minimum search
				// length from 3 to 4.
				foreach (ItemView option in app.Items(options)) app.Tap(options, option);
				Assert.Equal("4|Minimum search length", app.Texts(options)[1]);
				Assert.False(app.Ui(() => ((ToggleView)options.Items[0]).Value));
				app.Menu(pass == 0 ? "Cancel" : "Accept");
				// The setting stays true after Cancel and becomes false only after Accept.
				Assert.Equal(pass == 0, app.Ui(() => Program.Settings.DeleteCameraPictures));
			}
			Assert.Equal(4, app.Ui(() => Program.Settings.MinimumSearchLength));
		});
	}

	[Fact]
	public void AboutShowsTheVersion()
	{
		App.Run(App.NewFolder(), app =>
		{
			app.Menu("More", "About");
			AboutScreen about = app.Top<AboutScreen>();
			// The label text is Version followed by VersionInfo.DynamicVersion.
			Assert.Equal("Version " + VersionInfo.DynamicVersion, app.Ui(() => App.Get<Label>(about, "versionLabel").Text));
			app.Menu("Done");
			// Done closes About and leaves the search screen on top.
			app.Top<SearchThingsScreen>();
		});
	}
}
