/*
 * A list item view whose only field is a text field reading "Add new category".
 */
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
   class AddCategoryView : FieldItemView
   {
      public AddCategoryView()
         : base()
      {
         Fields.Add(new TextField("Add new category"));
      }
   }
}
