/*
 * An option toggle that starts from the stored delete-camera-pictures setting; clicking flips only
 * the toggle.
 */
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
   class DeleteCameraPictureOptionView : ToggleView, IOptionView
   {
      public DeleteCameraPictureOptionView()
         : base("Delete camera pictures", Program.Settings.DeleteCameraPictures)
      {
      }

      #region IOptionView Members

      public void Apply()
      {
         Program.Settings.DeleteCameraPictures = Value;
      }

      /// <summary>
      /// There is nothing to undo, since clicks never touch the stored setting until Apply copies
      /// the toggle into it.
      /// </summary>
      public void Cancel()
      {
      }

      public void OnClicked(IScreenHost host, IScreen screen)
      {
         Value = !Value;
      }

      #endregion
   }
}
