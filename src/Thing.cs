using System;
using System.Linq;
using System.Collections.Generic;
using AlneNex.SlimData;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace AlneNex.RateThings
{
	/// <summary>
	/// Represents a rateable Thing.
	/// </summary>
	public class Thing : UniqueItem
	{
		private const string CategoryProperty = "Category";
		/// <summary>
		/// The saved attribute name for the creation date differs from the pattern used by the
		/// other properties; renaming it would stop older files from loading this value.
		/// </summary>
		private const string CreationDateProperty = "CreationDateProperty";
		private const string DescriptionProperty = "Description";
		private const string EditionDateProperty = "EditionDate";
		private const string SpecialProperty = "Special";
		private const string TitleProperty = "Title";
		private const string VerdictProperty = "Verdict";

		private Category m_category = null;
		private DateTime m_creationDate = DateTime.MinValue;
		private string m_description = string.Empty;
		private DateTime m_editionDate = DateTime.MinValue;
		private UniqueItemList<ExtraField> m_extraFields = new UniqueItemList<ExtraField>();
		private UniqueItemList<ImageFile> m_images = new UniqueItemList<ImageFile>();
		private ImageFile m_smallImage;
		private bool m_special = false;
		private string m_title = string.Empty;
		private Verdict m_verdict = Verdict.Unknown;

		/// <summary>
		/// Creates a new Thing.
		/// </summary>
		public Thing()
		{
		}

		/// <summary>
		/// Creates a Thing with the specified parameters.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="verdict">Verdict.</param>
		/// <param name="special">Special flag.</param>
		/// <param name="extraFields">Extra fields.</param>
		public Thing(string title, string description, Verdict verdict, bool special, params ExtraField[] extraFields)
		{
			m_title = title;
			m_description = description;
			m_verdict = verdict;
			m_special = special;
			// Both dates start equal; loading overwrites them when the saved values can be parsed.
			m_creationDate = m_editionDate = DateTime.Now;
			if (extraFields != null)
			{
				foreach (var extraField in extraFields)
				{
					m_extraFields.Add(extraField);
				}
			}
		}

		/// <summary>
		/// Creates a Thing with the specified parameters.
		/// </summary>
		/// <param name="category">Category</param>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="verdict">Verdict.</param>
		/// <param name="special">Special flag.</param>
		/// <param name="extraFields">Extra fields.</param>
		public Thing(Category category, string title, string description, Verdict verdict, bool special, params ExtraField[] extraFields)
			: this(title, description, verdict, special, extraFields)
		{
			Category = category;
		}

		/// <summary>
		/// Category.
		/// </summary>
		public Category Category
		{
			get { return m_category; }
			set
			{
				if (value != m_category)
				{
					// Keeps the category's Things list in step with this reference: the thing
					// leaves the old list before it joins the new one, so it is never in both.
					if (m_category != null) m_category.Things.Remove(this);
					m_category = value;
					if (m_category != null) m_category.Things.Add(this);

					OnCategoryChanged();
				}
			}
		}

		/// <summary>
		/// Called when Category has changed.
		/// </summary>
		protected virtual void OnCategoryChanged()
		{
			OnPropertyChanged(CategoryProperty);
		}

		/// <summary>
		/// Date and time when this Thing was created.
		/// </summary>
		public DateTime CreationDate
		{
			get { return m_creationDate; }
			set
			{
				if (value != m_creationDate)
				{
					m_creationDate = value;
					OnCreationDateChanged();
				}
			}
		}

		/// <summary>
		/// Event raised when the CreationDate has changed.
		/// </summary>
		protected virtual void OnCreationDateChanged()
		{
			OnPropertyChanged(CreationDateProperty);
		}

		/// <summary>
		/// Description.
		/// </summary>
		public string Description
		{
			get { return m_description; }
			set
			{
				// Null is stored as empty, so Description never returns null and can always be
				// written as an attribute.
				m_description = value ?? string.Empty;
				OnDescriptionChanged();
			}
		}

		/// <summary>
		/// Called when the Description has changed.
		/// </summary>
		protected virtual void OnDescriptionChanged()
		{
			OnPropertyChanged(DescriptionProperty);
		}

		/// <summary>
		/// Date and time when this Thing was last modified.
		/// </summary>
		public DateTime EditionDate
		{
			get { return m_editionDate; }
			set
			{
				// The event is raised even when the value is unchanged.
				m_editionDate = value;
				OnEditionDateChanged();
			}
		}

		/// <summary>
		/// Event raised when the EditionDate has changed.
		/// </summary>
		protected virtual void OnEditionDateChanged()
		{
			OnPropertyChanged(EditionDateProperty);
		}

		/// <summary>
		/// Extra fields list.
		/// </summary>
		public UniqueItemList<ExtraField> ExtraFields
		{
			get { return m_extraFields; }
		}

		/// <summary>
		/// Image list.
		/// </summary>
		public UniqueItemList<ImageFile> Images
		{
			get { return m_images; }
		}

		/// <summary>
		/// Gets or sets the small image associated with this thing.
		/// </summary>
		public ImageFile SmallImage
		{
			get { return m_smallImage; }
			set
			{
				if (value != m_smallImage)
				{
					// Kind of trick: when we have finished editing the thing and no image is selected,
					// the editing screen will return null to signify it is not needed. But since it may
					// have been created, we need to delete it.
					if (m_smallImage != null) m_smallImage.DeleteImage();
					m_smallImage = value;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the thing is "special".
		/// </summary>
		public bool Special
		{
			get { return m_special; }
			set
			{
				if (value != m_special)
				{
					m_special = value;
					OnSpecialChanged();
				}
			}
		}

		/// <summary>
		/// Called when the Special flag has changed.
		/// </summary>
		protected virtual void OnSpecialChanged()
		{
			OnPropertyChanged(SpecialProperty);
		}

		/// <summary>
		/// Title.
		/// </summary>
		public string Title
		{
			get { return m_title; }
			set
			{
				// Null is stored as empty so that Save can always write the attribute.
				m_title = value ?? string.Empty;
				OnTitleChanged();
			}
		}

		/// <summary>
		/// Called when the title has changed.
		/// </summary>
		protected virtual void OnTitleChanged()
		{
			OnPropertyChanged(TitleProperty);
		}

		/// <summary>
		/// Verdict.
		/// </summary>
		public Verdict Verdict
		{
			get { return m_verdict; }
			set
			{
				if (value != m_verdict)
				{
					m_verdict = value;
					OnVerdictChanged();
				}
			}
		}

		/// <summary>
		/// Called when the verdict has been updated.
		/// </summary>
		protected virtual void OnVerdictChanged()
		{
			OnPropertyChanged(VerdictProperty);
		}

		/// <summary>
		/// Size of the small images.
		/// </summary>
		public static Size SmallImageSize
		{
			get
			{
				Rectangle bounds = Screen.PrimaryScreen.Bounds;
				// Both sizes use the shorter screen side so the result does not depend on
				// orientation. For example, 240x320 gives max 240 and a size of 48x64, a 3:4
				// portrait shape.
				int max = System.Math.Min(bounds.Width, bounds.Height);
				return new Size(max / 5, max * 4 / 15);
			}
		}

		/// <summary>
		/// Loads the data from a XmlNode, if possible. Implemented by derived classes.
		/// </summary>
		/// <param name="node">Node to load from.</param>
		/// <returns>True if loading was successful.</returns>
		protected override bool Load(XmlNode node)
		{
			// Each attribute is read on its own, so a missing or bad value keeps that property's
			// current value without stopping the rest. Any other failure is swallowed and the load
			// still reports success.
			try
			{
				try
				{
					// A stored empty GUID or an unknown one gives no usable category, and the
					// previous category is kept.
					this.Category = FindItem<Category>(XmlConvert.ToGuid(node.Attributes[CategoryProperty].Value));
				}
				catch { }

				try
				{
					Title = node.Attributes[TitleProperty].Value;
				}
				catch { }

				try
				{
					Description = node.Attributes[DescriptionProperty].Value;
				}
				catch { }

				try
				{
					Verdict = (Verdict)XmlConvert.ToInt32(node.Attributes[VerdictProperty].Value);
				}
				catch { }

				try
				{
					Special = XmlConvert.ToBoolean(node.Attributes[SpecialProperty].Value);
				}
				catch { }

				try
				{
					// Dates are stored in UTC and shown in local time, matching Save.
					CreationDate = XmlConvert.ToDateTime(node.Attributes[CreationDateProperty].Value, XmlDateTimeSerializationMode.Utc).ToLocalTime();
				}
				catch { }

				try
				{
					EditionDate = XmlConvert.ToDateTime(node.Attributes[EditionDateProperty].Value, XmlDateTimeSerializationMode.Utc).ToLocalTime();
				}
				catch { }

				var smallImageNode = node.SelectSingleNode("SmallImage");
				if (smallImageNode != null)
				{
					SmallImage = LoadItem<ImageFile>(smallImageNode);
				}

				XmlNode extraFieldsNode = node.SelectSingleNode(m_extraFields.NodeName);
				if (extraFieldsNode != null)
				{
					// Cleared only when the node is present, so a file without one keeps the
					// existing list.
					m_extraFields.Clear();
					m_extraFields.Load(extraFieldsNode);
				}

				XmlNode imagesNode = node.SelectSingleNode(m_images.NodeName);
				if (imagesNode != null)
				{
					m_images.Clear();
					m_images.Load(imagesNode);
				}

				// Handle missing SmallImage for things created in version 1.0
				if (SmallImage == null && m_images.Count > 0)
				{
					Image image = m_images[0].LoadImage(SmallImageSize);
					SmallImage = new ImageFile();
					SmallImage.SaveImage(image);
				}
			}
			catch { }

			// Always true, even after a failure inside the outer try.
			return true;
		}

		/// <summary>
		/// Saves the data to an XmlWriter.
		/// </summary>
		/// <param name="writer">Writer to save to.</param>
		protected override void Save(XmlWriter writer)
		{
			// No category is written as an empty GUID, which Load cannot resolve to a category.
			writer.WriteAttributeString(CategoryProperty, XmlConvert.ToString(Category == null ? Guid.Empty : Category.Guid));
			writer.WriteAttributeString(TitleProperty, Title);
			writer.WriteAttributeString(DescriptionProperty, Description);
			writer.WriteAttributeString(VerdictProperty, XmlConvert.ToString((int)Verdict));
			writer.WriteAttributeString(SpecialProperty, XmlConvert.ToString(Special));
			writer.WriteAttributeString(CreationDateProperty, XmlConvert.ToString(CreationDate.ToUniversalTime(), XmlDateTimeSerializationMode.Utc));
			writer.WriteAttributeString(EditionDateProperty, XmlConvert.ToString(EditionDate.ToUniversalTime(), XmlDateTimeSerializationMode.Utc));

			// The element is omitted when there is no small image; Load then builds one from the
			// first image, if any.
			if (SmallImage != null)
			{
				SaveItem<ImageFile>(writer, "SmallImage", SmallImage);
			}

			m_extraFields.Save(writer);
			m_images.Save(writer);
		}
	}
}
