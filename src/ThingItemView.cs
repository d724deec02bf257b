using System;
using System.Drawing;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	/// <summary>
	/// A row of the search list: the thing's small image, its title and its verdict.
	/// </summary>
	class ThingItemView : FieldItemView
	{
		public ThingItemView(Thing thing)
			: base(new Field[0])
		{
			if (thing == null) throw new ArgumentNullException("thing");

			Thing = thing;

			if (thing.SmallImage != null)
			{
				Fields.Add(new ImageFileField(thing.SmallImage) { Dock = DockStyle.Left, Alignment = ContentAlignmentEx.Center });
			}
			Fields.Add(new ImageField(ImageCache.GetClosestImage(GetVerdictImages(thing), Program.Settings.BaseHeight))
				{ Dock = DockStyle.Right });
			Fields.Add(new TextField(thing.Title));
		}

		public Thing Thing { get; private set; }

		/// <summary>
		/// Special turns Likes into the favourite images and Dislikes into the lemon images.
		/// </summary>
		static Image[] GetVerdictImages(Thing thing)
		{
			switch (thing.Verdict)
			{
				case Verdict.Likes:
					return thing.Special ? ImageCache.FavoriteImages : ImageCache.LikesImages;
				case Verdict.Dislikes:
					return thing.Special ? ImageCache.LemonImages : ImageCache.DislikesImages;
				default:
					return ImageCache.NoVerdictImages;
			}
		}
	}
}
