/*
 * Tests a thing's pictures by running the app, opening Merlot's pictures screen and feeding files
 * to the picture picker through the Add helper. Picture writes images of one colour into new
 * folders, and their paths reach the running app as its arguments, in the order given after the
 * lambda. Pictures reads the list's picture entries back, and Thumbnail samples the search list's
 * thumbnail, so the checks on order and colour go through what the screens hold. The second test
 * covers the option that deletes a source file made just before its import.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlneNex.RateThings;
using AlneNex.Windows.Forms.Mobile;
using Xunit;

/// <summary>
/// The pictures of a thing, and the rule that deletes a picture just taken.
/// </summary>
public class PictureTests
{
	/// <summary>
	/// Writes a width by height image filled with color into a new folder. With old set, its write
	/// time is moved back an hour, so the rule for pictures made in the last seconds does not apply
	/// to it.
	/// </summary>
	static string Picture(string name, int width, int height, ImageFormat format, bool old, Color color)
	{
		string file = Path.Combine(App.NewFolder(), name);
		using (Bitmap bitmap = new Bitmap(width, height))
		{
			using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
			bitmap.Save(file, format);
		}
		if (old) File.SetLastWriteTime(file, DateTime.Now.AddHours(-1));
		return file;
	}

	/// <summary>
	/// Taps the add entry and picks the file in the picture picker; returns the message shown, if
	/// any.
	/// </summary>
	static string Add(App app, TemplatedList list, string file)
	{
		string message = null;
		// The first delegate handles the dialog that the second opens by tapping the add entry. A
		// dialog without an Open button is taken to be a message box: its text is kept and it is
		// closed with OK.
		app.Dialog(dialog =>
		{
			Control[] controls = Descendants(dialog).ToArray();
			// Ampersands are stripped because a button caption may use one to mark its access key.
			Button open = controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open");
			if (open == null)
			{
				message = App.Get<string>(dialog, "msgbox_text");
				controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				return;
			}
			// The editable combo box is the picker's file name field.
			controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
			open.PerformClick();
		}, () => app.Tap(list, app.Item<AddImageView>(list, v => true)));
		return message;
	}

	static Control[] Descendants(Control control)
	{
		// The search is depth first, and each control is followed by all of its descendants, so
		// the result holds every control below the given one, not only its direct children.
		return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c))).ToArray();
	}

	static ImageFileView[] Pictures(App app, TemplatedList list)
	{
		return app.Items(list).OfType<ImageFileView>().ToArray();
	}

	/// <summary>
	/// The middle of the thumbnail that the search list draws for Merlot.
	/// </summary>
	static int Thumbnail(App app)
	{
		// The list is refreshed first so that the field holds the image for Merlot's current
		// pictures. The ARGB value of the middle pixel is then compared with the fill colours
		// given to Picture.
		return app.Ui(() =>
		{
			Flows.ThingList(app).Refresh();
			Bitmap image = (Bitmap)App.Get<Image>(Flows.Thing(app, "Merlot").Fields.OfType<ImageFileField>().Single(), "m_image");
			return image.GetPixel(image.Width / 2, image.Height / 2).ToArgb();
		});
	}

	[Fact]
	public void PicturesAreAddedMovedViewedAndDeletedAndTheFirstBecomesTheThumbnail()
	{
		string home = new Seed().Category("Wine").Thing("Merlot", "Wine", Verdict.Likes, false, "").Save();
		string wide = Picture("wide.png", 800, 600, ImageFormat.Png, true, Color.Teal);
		string tall = Picture("tall.jpg", 600, 900, ImageFormat.Jpeg, true, Color.Teal);
		string other = Picture("other.png", 800, 600, ImageFormat.Png, true, Color.Orange);
		string text = Path.Combine(App.NewFolder(), "notes.png");
		File.WriteAllText(text, "not a picture");

		App.Run(home, app =>
		{
			// The arguments keep the order wide, tall, text, other in which they are passed to Run
			// below.
			string wideFile = app.Arguments[0], tallFile = app.Arguments[1], textFile = app.Arguments[2], otherFile = app.Arguments[3];
			app.Tap(Flows.ThingList(app), Flows.Thing(app, "Merlot"));
			app.Tap(App.Get<TemplatedButton>(app.Screen, "imagesButton"));
			TemplatedList list = App.Get<TemplatedList>(app.Top<ThingImagesScreen>(), "imagesList");
			Assert.Equal(2, app.Ui(() => list.Columns));
			Assert.Null(Add(app, list, wideFile));
			Assert.Null(Add(app, list, tallFile));
			// The text file with a png name fails to load. It only produces this message and adds
			// no picture.
			Assert.Equal("An unexpected error occurred loading your image.", Add(app, list, textFile));
			ImageFileView[] pictures = Pictures(app, list);
			// Imports are expected to be scaled so that the long side is 640. An 800 by 600 image
			// becomes 640 by 480, and a 600 by 900 image becomes 600*640/900, about 426.7 kept as
			// 426, by 640.
			Assert.Equal(new[] { new Size(640, 480), new Size(426, 640) }, pictures.Select(p => p.ImageFile.Size).ToArray());
			// The wide source stays because Picture back-dated it.
			Assert.True(File.Exists(wideFile));

			// Dragging the first picture right by 600 puts it behind the second.
			app.Drag(list, pictures[0], 600, 0);
			Assert.Equal(new[] { pictures[1], pictures[0] }, Pictures(app, list));
			// Large view switches to one column. Tapping a picture goes back to two columns, and
			// the menu item keeps its text.
			app.Menu("More", "Large view");
			Assert.Equal(1, app.Ui(() => list.Columns));
			app.Tap(list, pictures[1]);
			Assert.Equal(2, app.Ui(() => list.Columns));
			Assert.Equal("Large view", app.MenuItem("More", "Large view").Text);
			// After Yes, Delete image removes pictures[1], the picture tapped last.
			app.Answer("Yes", () => app.Menu("More", "Delete image"));
			Assert.Equal(new[] { pictures[0] }, Pictures(app, list));
			app.Menu("Done");

			EditThingScreen editor = app.Top<EditThingScreen>();
			// Back on the edit screen, the images button shows a picture field.
			Assert.IsType<ImageFileField>(app.Ui(() => App.Get<TemplatedButton>(editor, "imagesButton").View.Fields[0]));
			app.Menu("Done");
			// After Done, Merlot holds the kept wide picture and a small image of the thumbnail
			// width, drawn from that teal picture.
			Thing merlot = app.Ui(() => Program.Database.Things[0]);
			Assert.Equal(new[] { pictures[0].ImageFile }, app.Ui(() => merlot.Images.ToArray()));
			Assert.Equal(Thing.SmallImageSize.Width, app.Ui(() => merlot.SmallImage.Size.Width));
			Assert.Equal(Color.Teal.ToArgb(), Thumbnail(app));

			// Cancel keeps the pictures as they were.
			app.Tap(Flows.ThingList(app), Flows.Thing(app, "Merlot"));
			// The list is fetched again because this is a new pictures screen.
			app.Tap(App.Get<TemplatedButton>(app.Screen, "imagesButton"));
			list = App.Get<TemplatedList>(app.Top<ThingImagesScreen>(), "imagesList");
			// The tall picture goes through the picker a second time, and after Cancel and Done,
			// Merlot still holds one image.
			Add(app, list, tallFile);
			app.Menu("More", "Cancel");
			app.Menu("Done");
			Assert.Single(app.Ui(() => merlot.Images.ToArray()));

			// A new first picture of the same shape becomes the thumbnail.
			app.Tap(Flows.ThingList(app), Flows.Thing(app, "Merlot"));
			app.Tap(App.Get<TemplatedButton>(app.Screen, "imagesButton"));
			list = App.Get<TemplatedList>(app.Top<ThingImagesScreen>(), "imagesList");
			Add(app, list, otherFile);
			// Entry [1] is the orange picture, added after the kept wide one. A left drag of 600
			// moves it to first place, and the two Done steps save it.
			app.Drag(list, Pictures(app, list)[1], -600, 0);
			app.Menu("Done");
			app.Menu("Done");
			Assert.Equal(Color.Orange.ToArgb(), Thumbnail(app));
			app.Menu("More", "Exit");
			app.WaitForExit();
		}, wide, tall, text, other);

		// A second start on the same home shows that Exit saved both pictures at 640 by 480, and a
		// small image that loads.
		App.Run(home, app =>
		{
			Thing merlot = app.Ui(() => Program.Database.Things[0]);
			Assert.Equal(new[] { new Size(640, 480), new Size(640, 480) }, app.Ui(() => merlot.Images.Select(i => i.LoadImage().Size).ToArray()));
			Assert.NotNull(app.Ui(() => merlot.SmallImage.LoadImage()));
		});
	}

	[Fact]
	public void APictureMadeInTheLastSecondsIsDeletedOnceImportedWhileTheOptionIsOn()
	{
		string home = new Seed().Category("Wine").Thing("Merlot", "Wine", Verdict.Likes, false, "").Save();
		// The fresh file keeps its current write time, so it counts as just made, while old is
		// back-dated. The kept file is also fresh, but it is imported after the option is turned
		// off.
		string fresh = Picture("fresh.png", 40, 30, ImageFormat.Png, false, Color.Teal);
		string old = Picture("old.png", 40, 30, ImageFormat.Png, true, Color.Teal);
		string kept = Picture("kept.png", 40, 30, ImageFormat.Png, false, Color.Teal);

		App.Run(home, app =>
		{
			app.Tap(Flows.ThingList(app), Flows.Thing(app, "Merlot"));
			app.Tap(App.Get<TemplatedButton>(app.Screen, "imagesButton"));
			TemplatedList list = App.Get<TemplatedList>(app.Top<ThingImagesScreen>(), "imagesList");
			Add(app, list, app.Arguments[0]);
			Add(app, list, app.Arguments[1]);
			app.Ui(() => Program.Settings.DeleteCameraPictures = false);
			Add(app, list, app.Arguments[2]);
			Assert.Equal(3, Pictures(app, list).Length);
		}, fresh, old, kept);
		// After the app ends, only the fresh file, imported while the option was on, is gone.
		Assert.False(File.Exists(fresh));
		Assert.True(File.Exists(old));
		Assert.True(File.Exists(kept));
	}
}
