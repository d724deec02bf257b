using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace AlneNex.SlimData
{
	/// <summary>
	/// Defines a generic unique item, such as a <see cref="Place"/> or <see cref="Category"/>.
	/// </summary>
	public abstract class UniqueItem : INotifyPropertyChanged
	{
		/// <summary>
		/// Adds an item to the global list for its unique ID.
		/// </summary>
		private static void AddItem(UniqueItem item)
		{
			// An item loaded again under a Guid already registered takes its place, so a second load
			// of the same file finds the new items.
			mg_globalList[item.Guid] = item;
		}

		/// <summary>
		/// Returns the <see cref="UniqueItem"/> with the specified <see cref="Guid"/>.
		/// </summary>
		public static UniqueItem FindItem(Guid guid)
		{
			UniqueItem item = null;
			mg_globalList.TryGetValue(guid, out item);
			return item;
		}

		/// <summary>
		/// Returns the <typeparamref name="T"/> with the specified <see cref="Guid"/>.
		/// </summary>
		public static T FindItem<T>(Guid guid) where T : UniqueItem
		{
			UniqueItem item = FindItem(guid);
			if (item == null) return null;
			// Returns null both when the Guid is unknown and when the item is not a T.
			return item as T;
		}

		/// <summary>
		/// Loads a <see cref="UniqueItem"/> from a given <see cref="XmlNode"/>. 
		/// </summary>
		/// <param name="node">The <see cref="XmlNode"/> that contains the serialized representation of the <see cref="UniqueItem"/>.</param>
		/// <returns>The <see cref="UniqueItem"/> that was constructed from the given <see cref="XmlNode"/>, or null if the load failed.</returns>
		public static T LoadItem<T>(XmlNode node) where T : UniqueItem, new()
		{
			// Any failure yields null: a missing or malformed Guid attribute, or an exception from
			// Load.
			try
			{
				T item = null;
				lock (mg_globalList)
				{
					//	Set the GUID for the instance being loaded from file before creating a new instance. 
					//	This ensures that the Guid from file is used instead of generating a new one so that 
					//	references found in the GlobalItemList are accurate.
					mg_nextGuid = XmlConvert.ToGuid(node.Attributes["Guid"].Value);
					// The constructor's NextGuid takes the same lock again. Monitor locks are
					// reentrant on one thread, so this does not deadlock, and no other thread can
					// take the Guid set above.
					item = new T();
				}
				if (item.Load(node) == true)
				{
					return item;
				}
			}
			catch { }
			return null;
		}

		public static void SaveItem<T>(XmlWriter writer, T item) where T : UniqueItem
		{
			// The element is named after the runtime type, not T.
			writer.WriteStartElement(item.GetType().Name);
			writer.WriteAttributeString("Guid", XmlConvert.ToString(item.Guid));
			item.Save(writer);
			writer.WriteEndElement();
		}

		public static void SaveItem<T>(XmlWriter writer, string nodeName, T item) where T : UniqueItem
		{
			writer.WriteStartElement(nodeName);
			writer.WriteAttributeString("Guid", XmlConvert.ToString(item.Guid));
			item.Save(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Generates a new <see cref="Guid"/> in thread-safe manner.
		/// </summary>
		/// <returns>A new <see cref="Guid"/>.</returns>
		private static Guid NextGuid()
		{
			lock (mg_globalList)
			{
				// Hands out the pending Guid and only then replaces it, so a Guid set by LoadItem
				// is used by exactly one constructor.
				try { return mg_nextGuid; }
				finally { mg_nextGuid = Guid.NewGuid(); }
			}
		}
		
		/// <summary>
		/// The globally unique <see cref="UniqueItem"/> list.
		/// </summary>
		private static Dictionary<Guid, UniqueItem> mg_globalList = new Dictionary<Guid, UniqueItem>();
		/// <summary>
		/// The next <see cref="Guid"/> to be returned by <see cref="NextGuid"/>.
		/// </summary>
		private static Guid mg_nextGuid = Guid.NewGuid();

		/// <summary>
		/// Universally unique <see cref="Guid"/>.
		/// </summary>
		private Guid m_guid = Guid.Empty;

		/// <summary>
		/// Returns a new <see cref="UniqueItem"/>.
		/// </summary>
		public UniqueItem()
		{
			m_guid = NextGuid();
			AddItem(this);
		}

		/// <summary>
		/// Returns a new <see cref="UniqueItem"/> with the specified <see cref="Guid"/>.
		/// </summary>
		public UniqueItem(Guid guid)
		{
			// This bypasses mg_nextGuid; a Guid already registered is taken over in AddItem.
			m_guid = guid;
			AddItem(this);
		}

		/// <summary>
		/// The globally unique ID for the unique item.
		/// </summary>
		public Guid Guid
		{
			get { return m_guid; }
		}
		
		protected abstract bool Load(XmlNode node);
		protected abstract void Save(XmlWriter writer);

		/// <summary>
		/// Raised when a property value has changed and views may need to be updated.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate means a handler unsubscribing after the check cannot cause a
			// null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
