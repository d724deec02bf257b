/*
 * Holds a titled list of entries and persists it as XML, with Load reading the title attribute and
 * entry child node and Save writing them back in the same shape. The Title setter maps null to an
 * empty string and raises TitleChanged only when the incoming value differs from the stored one.
 */
using System;
using System.Xml;
using AlneNex.SlimData;
using System.ComponentModel.Design.Serialization;

namespace AlneNex.RateThings
{
    class Collection : UniqueItem
    {
        #region Constant fields

        private const string TitleProperty = "Title";

        #endregion

        #region Fields

        private UniqueItemList<CollectionEntry> m_entries = new UniqueItemList<CollectionEntry>();
        private string m_title = string.Empty;

        #endregion

        #region Constructor, Destructor and Initialization

        public Collection()
        {
        }

        #endregion

        #region Properties

        public UniqueItemList<CollectionEntry> Entries
        {
            get { return m_entries; }
        }

        public string Title
        {
            get { return m_title; }
            set
            {
                // The comparison runs before null is mapped to empty, so assigning null to an
                // already empty title still raises TitleChanged.
                if ( value != m_title )
                {
                    m_title = value ?? string.Empty;
                    OnTitleChanged();
                }
            }
        }

        #endregion

        public event EventHandler TitleChanged;

        protected virtual void OnTitleChanged()
        {
            EventHandler handler = TitleChanged;
            if ( handler != null )
            {
                handler( this, EventArgs.Empty );
            }
        }

        #region Methods

        /// <summary>
        /// A missing Title attribute throws before the entries are read, and the exception is
        /// swallowed, so title and entries keep their earlier values; entries are cleared only when
        /// their child node exists.
        /// </summary>
        protected override bool Load( XmlNode node )
        {
            try
            {
                Title = node.Attributes[ TitleProperty ].Value;

                XmlNode entriesNode = node.SelectSingleNode( m_entries.NodeName );
                if ( entriesNode != null )
                {
                    Entries.Clear();
                    Entries.Load( entriesNode );
                }
            }
            catch
            {
            }
            // Reports true, like Category, so the collection is kept whatever was read.
            return true;
        }

        protected override void Save( XmlWriter writer )
        {
            // The attribute must be written before the entries, because an XmlWriter cannot add
            // attributes to an element once child content has been written.
            writer.WriteAttributeString( TitleProperty, Title );
            m_entries.Save( writer );
        }
        #endregion
    }
}
