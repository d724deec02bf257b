/*
 * Holds the application's settings, raises PropertyChanged when a setter actually changes a value,
 * and persists the settings as XML under a RateThings/Settings element. Load reads each known
 * child element and assigns it through the public setters, so listeners are notified and range
 * rules apply; elements that are absent leave the current value untouched. Save writes the same
 * elements back, with the active category stored by its Guid. The sort fields read and write their
 * own child content inside the SortFields element. Both Load and Save swallow every exception and
 * report failure through their return value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;

using AlneNex.SlimData;

namespace AlneNex.RateThings
{
	internal class Settings : INotifyPropertyChanged
	{
		const string ActiveCategoryProperty = "ActiveCategory";
		const string DeleteCameraPicturesProperty = "DeleteCameraPictures";
		const string MinimumSearchLengthProperty = "MinimumSearchLength";
		const string SortFieldsProperty = "SortFields";

		/// <summary>
		/// Null means no category is active; Save writes Guid.Empty in that case.
		/// </summary>
		Category m_activeCategory = null;
		/// <summary>
		/// Zero marks the height as not yet measured; BaseHeight fills it in on first read.
		/// </summary>
		int m_baseHeight = 0;
		bool m_deleteCameraPictures = true;
		int m_minimumSearchLength = 3;
		SortFields m_sortFields = new SortFields();

		#region "Constructor"
		public Settings()
		{
		}
		#endregion

		#region "Properties"
		public Category ActiveCategory
		{
			get { return m_activeCategory; }
			set
			{
				if (value != m_activeCategory)
				{
					m_activeCategory = value;
					OnActiveCategoryChanged();
				}
			}
		}
		protected virtual void OnActiveCategoryChanged()
		{
			OnPropertyChanged(ActiveCategoryProperty);
		}

		public int BaseHeight
		{
			get
			{
				// A throwaway 1x1 bitmap supplies a Graphics to measure with; the height of "W" in
				// 9pt Tahoma is truncated to an int and cached.
				if (m_baseHeight == 0)
				{
					using (Bitmap bmp = new Bitmap(1, 1))
					{
						using (Graphics g = Graphics.FromImage(bmp))
						{
							using (Font f = new Font("tahoma", 9, FontStyle.Regular))
							{
								m_baseHeight = (int)g.MeasureString("W", f).Height;
							}
						}
					}
				}
				return m_baseHeight;
			}
		}

		public bool DeleteCameraPictures
		{
			get { return m_deleteCameraPictures; }
			set
			{
				if (value != m_deleteCameraPictures)
				{
					m_deleteCameraPictures = value;
					OnDeleteCameraPicturesChanged();
				}
			}
		}
		protected virtual void OnDeleteCameraPicturesChanged()
		{
			OnPropertyChanged(DeleteCameraPicturesProperty);
		}

		public bool IsTrial
		{
			get
			{
				return false;
			}
		}

		public int MinimumSearchLength
		{
			get { return m_minimumSearchLength; }
			set
			{
				// Values below 1 are clamped first, so 0 or -5 both become 1, and notification
				// fires only if that result differs from the stored value.
				if (value < 1)
				{
					value = 1;
				}
				if (value != m_minimumSearchLength)
				{
					m_minimumSearchLength = value;
					OnMinimumSearchLengthChanged();
				}
			}
		}
		protected virtual void OnMinimumSearchLengthChanged()
		{
			OnPropertyChanged(MinimumSearchLengthProperty);
		}

		/// <summary>
		/// There is no setter; callers change the shared instance, and Load fills it in place.
		/// </summary>
		public SortFields SortFields
		{
			get { return m_sortFields; }
		}

		public string Version
		{
			get { return VersionInfo.StaticVersion; }
		}
		#endregion

		#region "Public Methods"
		public bool Load(string filename)
		{
			try
			{
				XmlDocument doc = new XmlDocument();

				doc.Load(filename);

				XmlNode settingsNode = doc.SelectSingleNode("RateThings/Settings");
				if (settingsNode != null)
				{
					// get the active category
					XmlNode node = settingsNode.SelectSingleNode(ActiveCategoryProperty);
					if (node != null)
					{
						// A malformed Guid throws here, ending Load with false after any earlier
						// settings were already applied.
						ActiveCategory = UniqueItem.FindItem<Category>(XmlConvert.ToGuid(node.InnerText));
					}

					// delete camera pictures
					node = settingsNode.SelectSingleNode(DeleteCameraPicturesProperty);
					if (node != null)
					{
						DeleteCameraPictures = XmlConvert.ToBoolean(node.InnerText);
					}

					// minimum search length
					node = settingsNode.SelectSingleNode(MinimumSearchLengthProperty);
					if (node != null)
					{
						// Goes through the setter, so a stored value below 1 loads as 1.
						MinimumSearchLength = XmlConvert.ToInt32(node.InnerText);
					}

					// get the sort fields
					node = settingsNode.SelectSingleNode(SortFieldsProperty);
					if (node != null)
					{
						m_sortFields.Load(node);
					}
				}
				return true;
			}
			catch { }
			// Reached on any failure, such as a missing file, bad XML or an unparsable value;
			// settings assigned before the failure keep their new values.
			return false;
		}

		public bool Save(string filename)
		{
			try
			{
				// make sure the folder exists
				string folder = Path.GetDirectoryName(filename);
				// XmlWriter.Create fails if the folder does not exist; a bare file name needs none.
				if (folder.Length > 0 && !Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}

				// save the set
				XmlWriterSettings xmlSettings = new XmlWriterSettings();
				xmlSettings.Indent = true;
				xmlSettings.IndentChars = "  ";
				using (XmlWriter w = XmlWriter.Create(filename, xmlSettings))
				{
					w.WriteStartElement("RateThings");

					// settings
					w.WriteStartElement("Settings");
					// Written for reference only; Load does not read it back.
					w.WriteElementString("Version", Version);

					// active category
					w.WriteElementString(ActiveCategoryProperty, XmlConvert.ToString(
						(ActiveCategory == null) ? Guid.Empty : ActiveCategory.Guid));

					//delete camera pictures
					w.WriteElementString(DeleteCameraPicturesProperty, XmlConvert.ToString(DeleteCameraPictures));

					// minimum search length
					w.WriteElementString(MinimumSearchLengthProperty, XmlConvert.ToString(MinimumSearchLength));

					// sort fields
					w.WriteStartElement("SortFields");
					// SortFields writes its children inside the element opened just above, which
					// is the same element Load later hands to SortFields.Load.
					m_sortFields.Save(w);
					w.WriteEndElement();

					// Closes Settings; the next call closes the RateThings root.
					w.WriteEndElement();

					w.WriteEndElement();
				}
				return true;
			}
			catch { }
			return false;
		}
		#endregion

		#region "Notification"
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				// Raised synchronously on the setter's thread, carrying one of the property-name
				// constants.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
