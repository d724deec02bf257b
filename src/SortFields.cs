/*
 * Maps category names to the name of the field used for sorting, stored as SortField elements with
 * Category and Field attributes under a parent XML node. Load replaces all entries, nodes missing
 * either attribute are skipped, and a repeated category keeps the last value.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace AlneNex.RateThings
{
   class SortFields
   {
      #region Fields

      Dictionary<String, String> m_sortFields = new Dictionary<string, string>();

      #endregion

      #region Constructors

      public SortFields()
      {
      }

      #endregion

      #region Methods

      public void Load(XmlNode parentNode)
      {
         m_sortFields.Clear();

         XmlNodeList nodes = parentNode.SelectNodes("SortField");
         XmlAttribute categoryAtt;
         XmlAttribute fieldAtt;

         foreach (XmlNode node in nodes)
         {
            categoryAtt = node.Attributes["Category"];
            fieldAtt = node.Attributes["Field"];

            if (categoryAtt != null && fieldAtt != null)
            {
               m_sortFields[categoryAtt.Value] = fieldAtt.Value;
            }
         }
      }

      public void Save(XmlWriter writer)
      {
         // Save writes only the SortField elements, so the caller must have opened the parent
         // element.
         foreach(String key in m_sortFields.Keys)
         {
            writer.WriteStartElement("SortField");

            writer.WriteAttributeString("Category", key);
            writer.WriteAttributeString("Field", m_sortFields[key]);

            writer.WriteEndElement();
         }
      }

      #endregion

      #region Properties

      public String this[String categoryName]
      {
         get
         {
            String val = "";
            // An unknown category yields null, because TryGetValue overwrites the initial empty
            // string when the key is missing.
            m_sortFields.TryGetValue(categoryName ?? "", out val);

            return val;
         }
         set
         {
            m_sortFields[categoryName ?? ""] = value ?? "";
         }
      }

      #endregion
   }
}
