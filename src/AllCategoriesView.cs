/*
 * A list item view whose only field is a text field reading "All categories".
 */
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
   class AllCategoriesView : FieldItemView
   {
      public AllCategoriesView()
         : base()
      {
         Fields.Add(new TextField("All categories"));
      }
   }
}
