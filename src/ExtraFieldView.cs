using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	/// <summary>
	/// An extra field row of the thing editor. The value and template are held here until the
	/// editor writes them back to the <see cref="ExtraField"/>.
	/// </summary>
	class ExtraFieldView : FieldItemView
	{
		TextField m_labelField;
		TextField m_valueField;
		ExtraFieldTemplate m_extraFieldTemplate;

		public ExtraFieldView(ExtraField extraField, ExtraFieldTemplate template)
			: base(new Field[0])
		{
			ExtraField = extraField;

			m_labelField = new TextField(string.Empty) { Dock = System.Windows.Forms.DockStyle.Top };
			m_valueField = new TextField(extraField.Value);
			Fields.Add(m_labelField);
			Fields.Add(m_valueField);

			ExtraFieldTemplate = template;
		}

		public ExtraField ExtraField { get; private set; }

		/// <summary>
		/// The template the field is bound to, or null for an unbound field; the label follows it.
		/// </summary>
		public ExtraFieldTemplate ExtraFieldTemplate
		{
			get { return m_extraFieldTemplate; }
			set
			{
				m_extraFieldTemplate = value;
				m_labelField.Text = (value == null ? ExtraField.Name : value.Label) + ":";
			}
		}

		public string Value
		{
			get { return m_valueField.Text; }
			set { m_valueField.Text = value; }
		}
	}
}
