using System;
using System.Collections.Generic;
using System.Xml;

namespace AlneNex.SlimData
{
	/// <summary>
	/// A list of <see cref="UniqueItem"/>s that is saved as one element named <see cref="NodeName"/>.
	/// </summary>
	public class UniqueItemList<T> : List<T> where T : UniqueItem, new()
	{
		/// <summary>
		/// The element holding the items, such as "ThingList" for <see cref="UniqueItemList{Thing}"/>.
		/// </summary>
		public string NodeName
		{
			get { return typeof(T).Name + "List"; }
		}

		/// <summary>
		/// Adds the items saved in the children of the given element; those that fail to load are
		/// left out.
		/// </summary>
		public void Load(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.NodeType != XmlNodeType.Element) continue;

				T item = UniqueItem.LoadItem<T>(childNode);
				if (item != null)
				{
					Add(item);
				}
			}
		}

		/// <summary>
		/// Writes one element named <see cref="NodeName"/> holding each item.
		/// </summary>
		public void Save(XmlWriter writer)
		{
			writer.WriteStartElement(NodeName);
			foreach (T item in this)
			{
				UniqueItem.SaveItem<T>(writer, item);
			}
			writer.WriteEndElement();
		}
	}
}
