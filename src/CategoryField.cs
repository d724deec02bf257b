/*
 * Builds a TextField from a category's name and keeps the category, so CategoryItemView can read
 * it back from its first field.
 */
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	class CategoryField : TextField
	{
		/// <summary>
		/// A null category fails when Name is read, before the constructor body runs, so
		/// CategoryItemView checks for null first.
		/// </summary>
		public CategoryField(Category category)
			: base(category.Name)
		{
			Category = category;
		}

		public Category Category { get; private set; }
	}
}
