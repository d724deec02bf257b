using System;
using AlneNex.SlimData;
using System.Xml;

namespace AlneNex.RateThings
{
   /// <summary>
   /// Specifies a extra field for a <see cref="Thing"/>
   /// </summary>
   public class ExtraField : UniqueItem
   {
      #region Constants

      const string NameProperty = "Name";
      const string TemplateProperty = "Template";
      const string ValueProperty = "Value";

      #endregion

      #region Fields

      string m_name = String.Empty;
      ExtraFieldTemplate m_template;
      string m_value = String.Empty;

      #endregion

      #region Constructors

      /// <summary>
      /// Creates a new instance of <see cref="ExtraField"/> with the specified
      /// <b>template</b> and <b>value</b>
      /// </summary>
      /// <param name="template"><see cref="ExtraFieldTemplate">Template</see> to use</param>
      /// <param name="value">Value for which to create extra field</param>
      public ExtraField(ExtraFieldTemplate template, string value)
      {
         // A template is required here, so the field name can always be taken from its label.
         if (template == null)
         {
            throw new ArgumentNullException("template");
         }

         m_template = template;
         // Null values are stored as empty strings, so Value is never null.
         m_value = value ?? String.Empty;

         m_name = template.Label;
      }

      /// <summary>
      /// Creates a new instance of <see cref="ExtraField"/> with
      /// the specified <b>name</b> and <b>value</b>
      /// </summary>
      /// <param name="name">Name of the extra field</param>
      /// <param name="value">Value for which to create an extra field</param>
      public ExtraField(string name, string value)
      {
         m_name = name ?? String.Empty;
         m_value = value ?? String.Empty;
      }

      /// <summary>
      /// Creates a new instance of <see cref="ExtraField"/>
      /// </summary>
      public ExtraField()
      {
      }

      #endregion

      #region Methods

      #region Load

      /// <summary>
      /// Returns false on any failure, such as a missing Name or Value attribute, a malformed Guid
      /// or an unknown template, instead of throwing.
      /// </summary>
      protected override bool Load(XmlNode node)
      {
         try
         {
            Name = node.Attributes[NameProperty].Value;

            if (node.Attributes[TemplateProperty] != null)
            {
               // The template is found by its Guid. If no template matches, the lookup result is
               // null and reading its label throws, so Load returns false.
               Template = FindItem<ExtraFieldTemplate>(System.Xml.XmlConvert.ToGuid(node.Attributes[TemplateProperty].Value));

               // A templated field takes its label as its name, overwriting the stored Name
               // attribute.
               Name = Template.Label;
            }

            Value = node.Attributes[ValueProperty].Value;

            return true;
         }
         catch
         {
         }

         return false;
      }

      #endregion

      #region Save

      protected override void Save(XmlWriter writer)
      {
         // Name is always written, even when a template is set, so the file still carries a
         // readable name.
         writer.WriteAttributeString(NameProperty, Name ?? String.Empty);

         // The Template attribute is written only for templated fields; Load treats its absence as
         // a free-standing field.
         if (Template != null)
         {
            writer.WriteAttributeString(TemplateProperty, XmlConvert.ToString(Template.Guid));
         }

         writer.WriteAttributeString(ValueProperty, Value ?? String.Empty);
      }

      #endregion

      #endregion

      #region Properties

      /// <summary>
      /// Gets or sets the name of the extra field
      /// </summary>
      public string Name
      {
         get
         {
            // While a template is set, its label wins over any stored name, so setting Name has no
            // visible effect.
            if (m_template != null)
            {
               return m_template.Label;
            }

            return m_name;
         }
         set
         {
            m_name = value ?? String.Empty;

            OnNameChanged();
         }
      }

      /// <summary>
      /// Called when <see cref="Name"/> property is changed 
      /// </summary>
      protected virtual void OnNameChanged()
      {
         OnPropertyChanged(NameProperty);
      }

      /// <summary>
      /// Gets or sets the <see cref="ExtraFieldTemplate">Template</see>
      /// of this extra field
      /// </summary>
      public ExtraFieldTemplate Template
      {
         get { return m_template; }
         set
         {
            // Reassigning the same template raises no change notification.
            if (!Object.ReferenceEquals(value, m_template))
            {
               m_template = value;

               OnTemplateChanged();
            }
         }
      }

      /// <summary>
      /// Called when <see cref="Template"/> property 
      /// is changed
      /// </summary>
      protected virtual void OnTemplateChanged()
      {
         OnPropertyChanged(TemplateProperty);
      }

      /// <summary>
      /// Gets or sets the value of this extra field
      /// </summary>
      public string Value
      {
         get { return m_value; }
         set
         {
            m_value = value ?? String.Empty;

            OnValueChanged();
         }
      }

      protected virtual void OnValueChanged()
      {
         OnPropertyChanged(ValueProperty);
      }

      #endregion
   }
}
