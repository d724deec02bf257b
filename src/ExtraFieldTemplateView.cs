/*
 * Displays an extra field template as a header row above a "Default value:" caption and the
 * template's default value. In the header row the label fills the space and the pattern label is
 * docked right. The constructor subscribes to the template's PropertyChanged and keeps the three
 * text fields in step with it, so changes made to the template elsewhere show here without
 * rebuilding the view; Dispose removes the handler again.
 */
using System;
using AlneNex.Windows.Forms.Mobile;
using System.ComponentModel;

namespace AlneNex.RateThings
{
   class ExtraFieldTemplateView : FieldItemView
   {
      TextField m_labelField;
      TextField m_patternField;
      TextField m_defaultValueField;

      public ExtraFieldTemplateView(ExtraFieldTemplate template) :
         base()
      {
         if (template == null) 
            throw new ArgumentNullException("template");

         Template = template;

         // While subscribed, the template's event holds a reference to this view until Dispose
         // removes the handler.
         Template.PropertyChanged += new PropertyChangedEventHandler(Template_PropertyChanged);

         // Create fields for this view
         m_labelField = new TextField(template.Label);
         m_labelField.Dock = System.Windows.Forms.DockStyle.Fill;
         m_labelField.Alignment = ContentAlignmentEx.MiddleLeft;
         m_labelField.Font = ResourceCache.GlobalResources.GetFont("tahoma", 9f, System.Drawing.FontStyle.Bold);

         m_patternField = new TextField(template.PatternLabel);
         m_patternField.Dock = System.Windows.Forms.DockStyle.Right;
         m_patternField.Alignment = ContentAlignmentEx.MiddleLeft;

         GroupField labelGroup = new GroupField(System.Windows.Forms.DockStyle.Top,
                                                m_labelField, m_patternField);

         m_defaultValueField = new TextField(template.DefaultValue);

         // Add the fields for this view
         Fields.Add(labelGroup);
         Fields.Add(new TextField("Default value:") { Dock = System.Windows.Forms.DockStyle.Left, Alignment = ContentAlignmentEx.MiddleLeft });
         Fields.Add(m_defaultValueField);
      }

      public ExtraFieldTemplate Template { get; private set; }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            // Removing a newly created delegate works because delegates with the same target and
            // method compare equal.
            Template.PropertyChanged -= new PropertyChangedEventHandler(Template_PropertyChanged);
         }

         base.Dispose(disposing);
      }

      void Template_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // Property names are matched as plain strings, so they must be exactly the names the
         // template raises.
         if (e.PropertyName == "Label")     m_labelField.Text = Template.Label;
         if (e.PropertyName == "PatternLabel")    m_patternField.Text = Template.PatternLabel;
         if (e.PropertyName == "DefaultValue")    m_defaultValueField.Text = Template.DefaultValue;
      }

   }
}
