using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	/// <summary>
	/// Represents an image viewer for thing screen.
	/// </summary>
	class ImageFileView : FieldItemView
	{
		private ImageFileField m_imageFileField;

		public ImageFileView(ImageFile imageFile)
			: base(new Field[0])
		{
			// The view holds exactly one field, centred, so ImageFile can always read it back from
			// this reference.
			m_imageFileField = new ImageFileField(imageFile)
			{
				Alignment = ContentAlignmentEx.Center
			};
			this.Fields.Add(m_imageFileField);
		}

		/// <summary>
		/// The image file this view displays.
		/// </summary>
		public ImageFile ImageFile
		{
			get { return m_imageFileField.ImageFile; }
		}
	}
}
