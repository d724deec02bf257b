using System.Drawing;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	/// <summary>
	/// The images of the resources, each loaded once, and the sets of one picture in several sizes.
	/// </summary>
	static class ImageCache
	{
		public static readonly Image Bubble = Resources.Bubble;
		public static readonly Image FocusedBubble = Resources.BubbleGlass;
		public static readonly Image PressedBubble = Resources.BubbleDark;
		public static readonly Image SelectedBubble = Resources.BubbleGlass;
		public static readonly Image Button = Resources.Button;
		public static readonly Image PressedButton = Resources.ButtonPressed;
		public static readonly Image SelectedButton = Resources.ButtonFocused;
		public static readonly Image ScrollThumb = Resources.ScrollThumb;

		public static readonly Image[] CameraImages = { Resources.NoImage24, Resources.NoImage48, Resources.NoImage96 };
		public static readonly Image[] NoVerdictImages = { Resources.NoVerdict16, Resources.NoVerdict24, Resources.NoVerdict32 };
		public static readonly Image[] LikesImages = { Resources.Likes16, Resources.Likes24, Resources.Likes32 };
		public static readonly Image[] FavoriteImages = { Resources.Star16, Resources.Star24, Resources.Star32 };
		public static readonly Image[] DislikesImages = { Resources.Dislikes16, Resources.Dislikes24, Resources.Dislikes32 };
		public static readonly Image[] LemonImages = { Resources.Lemon16, Resources.Lemon24, Resources.Lemon32 };

		/// <summary>
		/// The image of the set that best fits the control.
		/// </summary>
		public static Image GetClosestImage(Image[] images, Control control)
		{
			return ClosestImageField.GetClosestImage(images, control.ClientSize);
		}

		/// <summary>
		/// The image of the set that best fits the height.
		/// </summary>
		public static Image GetClosestImage(Image[] images, int height)
		{
			return ClosestImageField.GetClosestImage(images, new Size(height, height));
		}
	}
}
