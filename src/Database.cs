/*
 * Holds three UniqueItemList stores (collections, categories and things) and reads or writes them
 * together as one XML file under a RateThings root element. Load replaces each list from its
 * matching child node and then feeds every loaded extra field value into its template's hints.
 * Save writes the lists in the same order under a version attribute. Removing a category first
 * removes each of its things, so no thing is left pointing at a category that is gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Xml;
using AlneNex.SlimData;

namespace AlneNex.RateThings
{
    class Database
    {
        UniqueItemList<Collection> m_collections = new UniqueItemList<Collection>();
        UniqueItemList<Category> m_categories = new UniqueItemList<Category>();
        UniqueItemList<Thing> m_things = new UniqueItemList<Thing>();

        public Database()
        {
        }

        public UniqueItemList<Category> Categories
        {
            get { return m_categories; }
        }

        public UniqueItemList<Collection> Collections
        {
            get { return m_collections; }
        }

        public UniqueItemList<Thing> Things
        {
            get { return m_things; }
        }

        public Version Version
        {
            get { return new Version(VersionInfo.StaticVersion); }
        }

        public bool Load(string filename)
        {
            try
            {
                var doc = new XmlDocument();
                // With no resolver, references to external DTDs or entities in the file are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(filename);

                var node = doc.SelectSingleNode("RateThings");
                // Without a RateThings root nothing is replaced, yet the method still returns
                // true.
                if (node != null)
                {
                    // A list is cleared only when its node exists, so a section absent from the
                    // file keeps its current items.
                    var childNode = node.SelectSingleNode(m_collections.NodeName);
                    if (childNode != null)
                    {
                        m_collections.Clear();
                        m_collections.Load(childNode);
                    }

                    childNode = node.SelectSingleNode(m_categories.NodeName);
                    if (childNode != null)
                    {
                        m_categories.Clear();
                        m_categories.Load(childNode);
                    }

                    childNode = node.SelectSingleNode(m_things.NodeName);
                    if (childNode != null)
                    {
                        m_things.Clear();
                        m_things.Load(childNode);
                    }

                    // Hints are built only after things are loaded, since they come from the
                    // things' extra field values.
                    UpdateHints();
                }

                return true;
            }
            catch { }
            // An exception part way through returns false, but lists already reloaded keep their
            // new contents.
            return false;
        }

        public void Remove(Category category)
        {
            // Iterates over a copy because Remove(Thing) takes each thing out of category.Things,
            // which would change the collection while it is enumerated.
            var things = new List<Thing>(category.Things);
            foreach (var i in things)
            {
                Remove(i);
            }
            m_categories.Remove(category);
        }

        public void Remove(Thing thing)
        {
            // The thing is detached from its category only if it was in the database's list.
            if (m_things.Remove(thing))
                thing.Category.Things.Remove(thing);
        }

        public bool Save(string filename)
        {
            // Any failure here, including a bad path or write error, returns false.
            try
            {
                // Creates a missing folder first; XmlWriter.Create does not create directories. A
                // bare file name is written to the current folder.
                var dir = Path.GetDirectoryName(filename);
                if (dir.Length > 0 && !Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                var settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "  ";

                using (var writer = XmlWriter.Create(filename, settings))
                {
                    writer.WriteStartElement("RateThings");

                    writer.WriteAttributeString("Version", Version.ToString(2));

                    // Saved in the same order Load reads them; each list writes its own node named
                    // by NodeName.
                    m_collections.Save(writer);
                    m_categories.Save(writer);
                    m_things.Save(writer);

                    writer.WriteEndElement();
                }

                return true;
            }
            catch { }
            return false;
        }

        void UpdateHints()
        {
            // Hints are only added, never cleared, so values from an earlier load stay in each
            // template's list.
            foreach (var thing in Things)
            {
                foreach (var extraField in thing.ExtraFields)
                {
                    // Extra fields with no template contribute no hints.
                    if (extraField.Template != null)
                        extraField.Template.UpdateHints(extraField.Value);
                }
            }
        }
    }
}
