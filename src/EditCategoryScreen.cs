/*
 * Lets the user edit a Category's name and its list of extra field templates, and shows the editor
 * screen for a single template. Showing fills the text box and list from the Category, and menu,
 * click and slide handlers change only the list. Hiding writes the name and the list back to the
 * Category only when the screen closes with OK, so Cancel leaves the Category untouched. The list
 * always ends with an "Add field" row, and new templates coming back from the child screen go in
 * just before it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	public class EditCategoryScreen : UserControl, IScreen
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem acceptMenuItem;
		private System.Windows.Forms.MenuItem moreMenuItem;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox categoryNameTextBox;
		private System.Windows.Forms.Label label1;
		private AlneNex.Windows.Forms.Mobile.TemplatedList extraFieldsList;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MenuItem deleteFieldMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem cancelMenuItem;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.acceptMenuItem = new System.Windows.Forms.MenuItem();
			this.moreMenuItem = new System.Windows.Forms.MenuItem();
			this.deleteFieldMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.cancelMenuItem = new System.Windows.Forms.MenuItem();
			this.categoryNameTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.extraFieldsList = new AlneNex.Windows.Forms.Mobile.TemplatedList();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.acceptMenuItem);
			this.mainMenu.MenuItems.Add(this.moreMenuItem);
			// 
			// acceptMenuItem
			// 
			this.acceptMenuItem.Text = "Done";
			this.acceptMenuItem.Click += new System.EventHandler(this.acceptMenuItem_Click);
			// 
			// moreMenuItem
			// 
			this.moreMenuItem.MenuItems.Add(this.deleteFieldMenuItem);
			this.moreMenuItem.MenuItems.Add(this.menuItem2);
			this.moreMenuItem.MenuItems.Add(this.cancelMenuItem);
			this.moreMenuItem.Text = "More";
			// 
			// deleteFieldMenuItem
			// 
			this.deleteFieldMenuItem.Text = "Delete extra field";
			this.deleteFieldMenuItem.Click += new System.EventHandler(this.deleteFieldMenuItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Text = "Cancel";
			this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
			// 
			// categoryNameTextBox
			// 
			this.categoryNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.categoryNameTextBox.AutoCompleteMode = AlneNex.Windows.Forms.Mobile.AutoCompleteMode.None;
			this.categoryNameTextBox.AutoCompleteSuggestions = ((System.Collections.Generic.IEnumerable<string>)(null));
			this.categoryNameTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(221)))));
			this.categoryNameTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.categoryNameTextBox.InputMode = AlneNex.Windows.Forms.Mobile.SpecialInputMode.None;
			this.categoryNameTextBox.Location = new System.Drawing.Point(61, 5);
			this.categoryNameTextBox.MaxLength = 50;
			this.categoryNameTextBox.Name = "categoryNameTextBox";
			this.categoryNameTextBox.Size = new System.Drawing.Size(174, 21);
			this.categoryNameTextBox.TabIndex = 0;
			this.categoryNameTextBox.Watermark = "Category name...";
			this.categoryNameTextBox.TextChanged += new System.EventHandler(this.categoryNameTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(5, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(230, 20);
			this.label1.Text = "Extra fields:";
			// 
			// extraFieldsList
			// 
			this.extraFieldsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.extraFieldsList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.extraFieldsList.ForeColor = System.Drawing.Color.White;
			this.extraFieldsList.Location = new System.Drawing.Point(5, 52);
			this.extraFieldsList.Name = "extraFieldsList";
			this.extraFieldsList.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.extraFieldsList.PressedTemplate = null;
			this.extraFieldsList.ScrollBarColor = System.Drawing.Color.DarkGray;
			this.extraFieldsList.ScrollThumbPattern = null;
			this.extraFieldsList.SelectedTemplate = null;
			this.extraFieldsList.ShowScrollbar = true;
			this.extraFieldsList.Size = new System.Drawing.Size(230, 183);
			this.extraFieldsList.TabIndex = 1;
			this.extraFieldsList.Template = null;
			this.extraFieldsList.TemplateBottomMargin = 6;
			this.extraFieldsList.TemplateLeftMargin = 6;
			this.extraFieldsList.TemplateRightMargin = 6;
			this.extraFieldsList.TemplateTopMargin = 6;
			this.extraFieldsList.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.extraFieldsList.ItemSlide += new AlneNex.Windows.Forms.Mobile.ItemSlideEventHandler(this.extraFieldsList_ItemSlide);
			this.extraFieldsList.FocusedItemChanged += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.extraFieldsList_FocusedItemChanged);
			this.extraFieldsList.ItemClick += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.extraFieldsList_ItemClick);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(5, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(50, 20);
			this.label2.Text = "Name:";
			// 
			// EditCategoryScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.Controls.Add(this.categoryNameTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.extraFieldsList);
			this.Controls.Add(this.label1);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "EditCategoryScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EditCategoryScreen"/> type.
		/// </summary>
		public EditCategoryScreen()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EditCategoryScreen"/> type.
		/// </summary>
		public EditCategoryScreen(Category category, bool newCategory)
			: this()
		{
			// The chained constructor has already run InitializeComponent, so the controls exist
			// even when this throws.
			if (category == null) throw new ArgumentNullException("category");
			Category = category;
			IsNew = newCategory;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EditCategoryScreen"/> type.
		/// </summary>
		public EditCategoryScreen(Category category)
			: this(category, false)
		{
		}

		/// <summary>
		/// The <see cref="Category"/> being edited by the screen.
		/// </summary>
		public Category Category
		{
			get;
			private set;
		}

		/// <summary>
		/// Whether the <see cref="Category"/> is new.
		/// </summary>
		public bool IsNew
		{
			get;
			private set;
		}

		private void categoryNameTextBox_TextChanged(object sender, EventArgs e)
		{
			UpdateMenus();
		}

		private void acceptMenuItem_Click(object sender, EventArgs e)
		{
			// Host is null until the screen is attached, and then the menu items do nothing.
			if (Host != null) Host.HideScreen(DialogResult.OK);
		}

		private void cancelMenuItem_Click(object sender, EventArgs e)
		{
			if (Host != null) Host.HideScreen(DialogResult.Cancel);
		}

		private void deleteFieldMenuItem_Click(object sender, EventArgs e)
		{
			// The focused item may be the "Add field" row, which is not an ExtraFieldTemplateView
			// and is ignored here.
			ExtraFieldTemplateView extraFieldView = extraFieldsList.FocusedItem as ExtraFieldTemplateView;
			if (extraFieldView != null)
			{
				DeleteExtraField(extraFieldView);
			}
		}
		
		/// <summary>
		/// Rebuilds the list from the Category each time it runs, so list changes not yet written
		/// back in Hiding are replaced.
		/// </summary>
		private void UpdateInfo()
		{
			if (Category == null) return;
			
			categoryNameTextBox.Text = Category.Name;
			
			extraFieldsList.Items.Clear();
			foreach (ExtraFieldTemplate extraFieldTemplate in Category.ExtraFieldTemplates)
			{
				extraFieldsList.Items.Add(new ExtraFieldTemplateView(extraFieldTemplate));
			}
			// This placeholder row is kept last; ItemClick treats any row that is not a template
			// view as a request for a new template.
			extraFieldsList.Items.Add(new FieldItemView(new TextField("Add field")));
		}

		private void UpdateMenus()
		{
			// Done stays disabled while the name is empty, so OK is never reached with a blank
			// name through this menu.
			acceptMenuItem.Enabled = (categoryNameTextBox.Text.Length > 0);
			// This is enabled for any focused row, including the "Add field" row.
			deleteFieldMenuItem.Enabled = (extraFieldsList.FocusedItem != null);
		}

		private void extraFieldsList_ItemClick(object sender, ItemEventArgs args)
		{
			if (Host != null)
			{
				ExtraFieldTemplateView extraFieldView = args.Item as ExtraFieldTemplateView;
				if (extraFieldView != null)
				{
					Host.ShowScreen(new EditExtraFieldTemplateScreen(extraFieldView.Template, false));
				}
				else
				{
					Host.ShowScreen(new EditExtraFieldTemplateScreen(new ExtraFieldTemplate(), true));
				}
			}
		}

		private void extraFieldsList_ItemSlide(object sender, ItemSlideEventArgs args)
		{
			ExtraFieldTemplateView extraFieldView = args.Item as ExtraFieldTemplateView;
			if (extraFieldView != null)
			{
				// A slide with negative X deletes after confirmation, and any other slide opens
				// the editor. Slides on the "Add field" row are ignored.
				if (args.SlidingOffset.X < 0)
				{
					DeleteExtraField(extraFieldView);
				}
				else
				{
					if (Host != null)
					{
						Host.ShowScreen(new EditExtraFieldTemplateScreen(extraFieldView.Template, false));
					}
				}
			}
		}

		private void extraFieldsList_FocusedItemChanged(object sender, ItemEventArgs args)
		{
			UpdateMenus();
		}

		private void DeleteExtraField(ExtraFieldTemplateView extraFieldView)
		{
			DialogResult result = MessageBox.Show(
				String.Format("Do you really want to remove extra field '{0}'?", extraFieldView.Template.Label),
				"Please confirm",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1
				);
			if (result == DialogResult.Yes)
			{
				// Only the view is removed here; the Category keeps the template until Hiding
				// rebuilds the list on OK.
				extraFieldsList.Items.Remove(extraFieldView);
			}
		}

		#region IScreen Members

		public bool AutoDock
		{
			get { return true; }
		}

		public Control Control
		{
			get { return this; }
		}

		public Control DefaultFocus
		{
			get { return categoryNameTextBox; }
		}

		public IScreenHost Host
		{
			get;
			set;
		}

		public MainMenu Menu
		{
			get { return mainMenu; }
		}

		public string Title
		{
			get { return "RateThings - Category"; }
		}

		public bool Hiding(DialogResult result)
		{
			if (result == DialogResult.OK && Category != null)
			{
				Category.Name = categoryNameTextBox.Text;
				
				// The templates are rebuilt in list order, so deletions and reordering take effect
				// only here.
				Category.ExtraFieldTemplates.Clear();
				foreach (ItemView itemView in extraFieldsList.Items)
				{
					ExtraFieldTemplateView extraFieldView = itemView as ExtraFieldTemplateView;
					if (extraFieldView != null)
					{
						Category.ExtraFieldTemplates.Add(extraFieldView.Template);
					}
				}
			}
			// Always returns true, so no result stops the screen from closing.
			return true;
		}

		public void HidingChild(IScreen child, DialogResult result)
		{
			if (result == DialogResult.OK)
			{
				EditExtraFieldTemplateScreen editScreen = child as EditExtraFieldTemplateScreen;
				// Edited existing templates need no insert, because their view already holds the
				// same template object.
				if (editScreen != null && editScreen.IsNew)
				{
					// Count - 1 keeps the placeholder last. For example, with two templates Count
					// is 3, so the new view goes in at index 2 and "Add field" moves to index 3.
					extraFieldsList.Items.Insert(extraFieldsList.Items.Count - 1, new ExtraFieldTemplateView(editScreen.Template));
				}
			}
		}

		public void Showing()
		{
			UpdateInfo();
			UpdateMenus();
		}

		#endregion
	}
}
