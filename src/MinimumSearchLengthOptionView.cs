using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
   /// <summary>
   /// Option row showing the minimum search length; a tap raises it by one, from 5 back to 1. The
   /// setting changes only when Apply is called.
   /// </summary>
   class MinimumSearchLengthOptionView : FieldItemView, IOptionView
   {
      const int MaximumLength = 5;

      TextField m_valueField;
      int m_value;

      public MinimumSearchLengthOptionView()
         : base(new TextField("Minimum search length"))
      {
         m_value = Program.Settings.MinimumSearchLength;
         m_valueField = new TextField(m_value.ToString()) { Dock = DockStyle.Right };
         Fields.Insert(0, m_valueField);
      }

      #region IOptionView Members

      public void Apply()
      {
         Program.Settings.MinimumSearchLength = m_value;
      }

      public void Cancel()
      {
      }

      public void OnClicked(IScreenHost host, IScreen screen)
      {
         m_value = m_value % MaximumLength + 1;
         m_valueField.Text = m_value.ToString();
      }

      #endregion
   }
}
