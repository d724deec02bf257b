using System;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	/// <summary>
	/// Represents a single category in a CategoryView.
	/// </summary>
	class CategoryItemView : FieldItemView
	{
		/// <summary>
		/// Creates a new CategoryItemView.
		/// </summary>
		/// <param name="category">Category to display.</param>
		public CategoryItemView(Category category)
			: base(new Field[0])
		{
			// Checked before CategoryField is built, because that constructor reads the category
			// name.
			if (category == null) throw new ArgumentNullException("category");

			Fields.Add(new CategoryField(category));
		}

		/// <summary>
		/// Category associated with this CategoryItemView.
		/// </summary>
		public Category Category
		{
			// The constructor adds exactly one CategoryField, so index 0 always holds it.
			get { return ((CategoryField)Fields[0]).Category; }
		}
	}
}
