/*
 * A field item view holding one centered ClosestImageField, built from ImageCache.CameraImages.
 */
using AlneNex.Windows.Forms.Mobile;
using AlneNex.Windows.Forms;

namespace AlneNex.RateThings
{
    class AddImageView : FieldItemView
    {
        public AddImageView()
            : base()
        {
            Fields.Add(new ClosestImageField(ImageCache.CameraImages) { Alignment = ContentAlignmentEx.Center });
        }
    }
}
