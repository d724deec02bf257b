using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	/// <summary>
	/// The description row of the thing editor; it holds the edited text until the editor writes
	/// it back.
	/// </summary>
	class DescriptionView : FieldItemView
	{
		TextField m_descriptionField;

		public DescriptionView(string description)
			: base(new TextField("Description:") { Dock = System.Windows.Forms.DockStyle.Top })
		{
			m_descriptionField = new TextField(description);
			Fields.Add(m_descriptionField);
		}

		public string Description
		{
			get { return m_descriptionField.Text; }
			set { m_descriptionField.Text = value; }
		}
	}
}
