/*
 * Models a named category that owns a list of extra field templates and a list of things, and
 * saves itself as XML through the UniqueItem Load and Save overrides. Save writes the name as an
 * attribute and then the templates, and Load reads them back in that order. The things list is
 * neither written nor read here.
 */
using AlneNex.SlimData;
using System.Xml;

namespace AlneNex.RateThings
{
    public class Category : UniqueItem
    {
        private UniqueItemList<ExtraFieldTemplate> _extraFieldTemplates = new UniqueItemList<ExtraFieldTemplate>();

        private const string NameProperty = "Name";
        private string _name = string.Empty;

        private UniqueItemList<Thing> _things = new UniqueItemList<Thing>();

        public Category()
        {
        }

        public Category(string name)
        {
            _name = name;
        }

        public UniqueItemList<ExtraFieldTemplate> ExtraFieldTemplates
        {
            get { return _extraFieldTemplates; }
        }

        public string Name
        {
            get { return _name; }
            // Raises the change notification on every assignment, even when the value is
            // unchanged.
            set 
            {
                _name = value;
                OnNameChanged();
            }
        }
        protected virtual void OnNameChanged()
        {
            OnPropertyChanged(NameProperty);
        }

        public UniqueItemList<Thing> Things
        {
            get { return _things; }
        }

        protected override bool Load(XmlNode node)
        {
            try
            {
                // If the Name attribute is absent, this line throws, so the empty catch also skips
                // the templates and Load still returns true.
                Name = node.Attributes[NameProperty].Value;

                XmlNode childNode = node.SelectSingleNode(_extraFieldTemplates.NodeName);
                if (childNode != null)
                {
                    _extraFieldTemplates.Load(childNode);
                }
            }
            catch
            {

            }
            return true;
        }

        protected override void Save(XmlWriter writer)
        {
            // Writes the name first because an XmlWriter accepts attributes only before child
            // content.
            writer.WriteAttributeString(NameProperty, Name);
            _extraFieldTemplates.Save(writer);
        }
    }
}
