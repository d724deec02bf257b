/*
 * A named entry that stores only its Name, as an XML attribute, through the UniqueItem Load and
 * Save overrides.
 */
using AlneNex.SlimData;
using System.Xml;

namespace AlneNex.RateThings
{
    internal class CollectionEntry : UniqueItem
    {
        private const string NameProperty = "Name";
        private string _name = string.Empty;

        public CollectionEntry()
        {
        }

        public CollectionEntry(string name)
        {
            Name = name;
        }

        public string Name
        {
            get { return _name; }
            set 
            {
                // A null value is stored as an empty string. Assigning null to an already empty
                // name still passes this check and raises a notification.
                if (value != _name)
                {
                    _name = (value == null ? string.Empty : value);
                    OnNameChanged();
                }
            }
        }
        protected virtual void OnNameChanged()
        {
            OnPropertyChanged(NameProperty);
        }

        protected override bool Load(XmlNode node)
        {
            try
            {
                // If the attribute is absent, the exception is swallowed and Name keeps its
                // previous value.
                Name = node.Attributes[NameProperty].Value;
            }
            catch
            {

            }
            // Always reports true, like Category, whatever was read.
            return true;
        }

        protected override void Save(XmlWriter writer)
        {
            writer.WriteAttributeString(NameProperty, Name);
        }
    }
}
