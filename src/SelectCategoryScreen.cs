/*
 * Lets the user pick one category from the database list, optionally preceded by an entry for
 * adding a category and one for all categories. UpdateList rebuilds the list and sets the focused
 * entry, and SelectedCategory reads the choice back from that focus. Tapping or sliding entries
 * opens EditCategoryScreen or deletes a category. HidingChild takes the editor's OK result, adds
 * new categories to the database and rebuilds the list focused on the edited one. Handlers that
 * check Host do nothing while it is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
    public class SelectCategoryScreen : UserControl, IScreen
    {
        // Designer variables
        private System.ComponentModel.IContainer components;
        private TemplatedList categoryList;
        private MainMenu mainMenu;
        private MenuItem acceptMenuItem;
        private MenuItem cancelMenuItem;
        private Label label1;
        private MenuItem moreMenuItem;
        private MenuItem editMenuItem;
        private MenuItem deleteMenuItem;
        private MenuItem menuItem4;

        // Variables
        private bool m_showAddCategory;
        /// <summary>
        /// Both flags are read only by UpdateList; the parameterless constructor leaves them false
        /// and builds no list at all.
        /// </summary>
        private bool m_showAllCategories;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.categoryList = new TemplatedList();
            this.mainMenu = new MainMenu();
            this.acceptMenuItem = new MenuItem();
            this.moreMenuItem = new MenuItem();
            this.editMenuItem = new MenuItem();
            this.deleteMenuItem = new MenuItem();
            this.menuItem4 = new MenuItem();
            this.cancelMenuItem = new MenuItem();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // categoryList
            // 
            this.categoryList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.categoryList.BackColor = Color.FromArgb(0, 17, 34);
            this.categoryList.BackgroundStretchHorizontally = true;
            this.categoryList.BackgroundStretchVertically = true;
            this.categoryList.BackgroundTemplate = null;
            this.categoryList.FocusedAndSelectedTemplate = null;
            this.categoryList.FocusedTemplate = null;
            this.categoryList.ForeColor = Color.White;
            this.categoryList.Location = new Point(5, 25);
            this.categoryList.Name = "categoryList";
            this.categoryList.Orientation = Orientation.Vertical;
            this.categoryList.PressedTemplate = null;
            this.categoryList.ScrollBarColor = Color.DarkGray;
            this.categoryList.ScrollThumbPattern = null;
            this.categoryList.SelectedTemplate = null;
            this.categoryList.ShowScrollbar = true;
            this.categoryList.Size = new Size(230, 210);
            this.categoryList.TabIndex = 1;
            this.categoryList.Template = null;
            this.categoryList.TemplateBottomMargin = 6;
            this.categoryList.TemplateLeftMargin = 6;
            this.categoryList.TemplateRightMargin = 6;
            this.categoryList.TemplateTopMargin = 6;
            this.categoryList.TransparencyKey = Color.Fuchsia;
            this.categoryList.ItemSlide += new ItemSlideEventHandler(this.categoryList_ItemSlide);
            this.categoryList.FocusedItemChanged += new ItemEventHandler(this.categoryList_FocusedItemChanged);
            this.categoryList.ItemClick += new ItemEventHandler(this.categoryList_ItemClick);
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.acceptMenuItem);
            this.mainMenu.MenuItems.Add(this.moreMenuItem);
            // 
            // acceptMenuItem
            // 
            this.acceptMenuItem.Text = "Done";
            this.acceptMenuItem.Click += new EventHandler(this.acceptMenuItem_Click);
            // 
            // moreMenuItem
            // 
            this.moreMenuItem.MenuItems.Add(this.editMenuItem);
            this.moreMenuItem.MenuItems.Add(this.deleteMenuItem);
            this.moreMenuItem.MenuItems.Add(this.menuItem4);
            this.moreMenuItem.MenuItems.Add(this.cancelMenuItem);
            this.moreMenuItem.Text = "More";
            // 
            // editMenuItem
            // 
            this.editMenuItem.Text = "Edit category";
            this.editMenuItem.Click += new EventHandler(this.editMenuItem_Click);
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Text = "Delete category";
            this.deleteMenuItem.Click += new EventHandler(this.deleteMenuItem_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // cancelMenuItem
            // 
            this.cancelMenuItem.Text = "Cancel";
            this.cancelMenuItem.Click += new EventHandler(this.cancelMenuItem_Click);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(5, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(230, 20);
            this.label1.Text = "Select category:";
            // 
            // SelectCategoryScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(0, 17, 34);
            this.Controls.Add(this.categoryList);
            this.Controls.Add(this.label1);
            this.ForeColor = Color.White;
            this.Name = "SelectCategoryScreen";
            this.Size = new Size(240, 240);
            this.ResumeLayout(false);
        }

        public SelectCategoryScreen()
        {
            this.InitializeComponent();
        }

        public SelectCategoryScreen(Category selectedCategory, bool showAllCategories, bool showAddCategory)
            : this()
        {
            // The flags must be set before UpdateList runs, since it reads them to decide which
            // extra entries to add.
            m_showAllCategories = showAllCategories;
            m_showAddCategory = showAddCategory;

            this.UpdateList(selectedCategory);
        }

        public Category SelectedCategory
        {
            get
            {
                // Returns null whenever the focused entry is the add entry, the all-categories
                // entry or nothing.
                CategoryItemView itemView = this.categoryList.FocusedItem as CategoryItemView;

                if (itemView != null)
                {
                    return itemView.Category;
                }

                return null;
            }
        }

        /// <summary>
        /// Clears and refills the list in a fixed order: add entry, all-categories entry, then
        /// every database category. Focus goes to the category equal (==) to selectedCategory;
        /// without a match it falls back to the last extra entry added. Example: with both flags
        /// true and selectedCategory null, focus lands on the all-categories entry; with neither
        /// flag and no match it is null.
        /// </summary>
        private void UpdateList(Category selectedCategory)
        {
            this.categoryList.Items.Clear();

            ItemView itemView = null;

            if (m_showAddCategory)
            {
                itemView = new AddCategoryView();
                this.categoryList.Items.Add(itemView);
            }

            if (m_showAllCategories)
            {
                itemView = new AllCategoriesView();
                this.categoryList.Items.Add(itemView);
            }

            CategoryItemView categoryItemView;

            foreach (Category category in Program.Database.Categories)
            {
                categoryItemView = new CategoryItemView(category);
                this.categoryList.Items.Add(categoryItemView);

                if (selectedCategory == category)
                {
                    itemView = categoryItemView;
                }
            }

            this.categoryList.FocusedItem = itemView;
        }


        /// <summary>
        /// The add entry opens an editor on a fresh Category with true as its second argument; the
        /// all-categories entry and category entries are handled alike and close the screen with
        /// OK.
        /// </summary>
        private void categoryList_ItemClick(object sender, ItemEventArgs args)
        {
            if (this.Host != null)
            {
                if (args.Item is AddCategoryView)
                {
                    this.Host.ShowScreen(new EditCategoryScreen(new Category(), true));
                }
                else if (args.Item is AllCategoriesView)
                {
                    this.Host.HideScreen(DialogResult.OK);
                }
                else if (args.Item is CategoryItemView)
                {
                    this.Host.HideScreen(DialogResult.OK);
                }
            }
        }

        private void acceptMenuItem_Click(object sender, EventArgs e)
        {
            if (this.Host != null)
            {
                this.Host.HideScreen(DialogResult.OK);
            }
        }

        private void cancelMenuItem_Click(object sender, EventArgs e)
        {
            if (this.Host != null)
            {
                this.Host.HideScreen(DialogResult.Cancel);
            }
        }

        /// <summary>
        /// A leftward slide (negative X) asks to delete the category; any other slide, including a
        /// zero offset, opens its editor, but only when Host is set. Entries other than categories
        /// ignore slides.
        /// </summary>
        private void categoryList_ItemSlide(object sender, ItemSlideEventArgs args)
        {
            CategoryItemView itemView = args.Item as CategoryItemView;

            if (itemView != null)
            {
                if (args.SlidingOffset.X < 0)
                {
                    this.DeleteCategory(itemView.Category);
                }
                else if (this.Host != null)
                {
                    this.Host.ShowScreen(new EditCategoryScreen(itemView.Category));
                }
            }
        }

        private void editMenuItem_Click(object sender, EventArgs e)
        {
            if (this.Host != null)
            {
                CategoryItemView itemView = this.categoryList.FocusedItem as CategoryItemView;

                if (itemView != null)
                {
                    this.Host.ShowScreen(new EditCategoryScreen(itemView.Category));
                }
            }
        }

        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
            CategoryItemView itemView = this.categoryList.FocusedItem as CategoryItemView;

            if (itemView != null)
            {
                this.DeleteCategory(itemView.Category);
            }
        }

        /// <summary>
        /// Asks for confirmation, with a stronger warning when the category still holds things. Yes
        /// removes it and rebuilds the list with no selection, so focus falls back to an extra
        /// entry or to nothing; any other answer changes nothing.
        /// </summary>
        private void DeleteCategory(Category category)
        {
            DialogResult result = DialogResult.No;

            if (category.Things.Count == 0)
            {
                result = MessageBox.Show(String.Format("Do you really want to delete the empty '{0}' category?", category.Name),
                    "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            else
            {
                result = MessageBox.Show(String.Format("Do you really want to delete the '{0}' category? ALL THINGS under that category will also be deleted.", category.Name),
                    "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }

            if (result == DialogResult.Yes)
            {
                Program.Database.Remove(category);
                this.UpdateList(null);
            }
        }

        private void categoryList_FocusedItemChanged(object sender, ItemEventArgs args)
        {
            UpdateMenus();
        }

        /// <summary>
        /// Edit and delete are enabled only while a category entry has focus.
        /// </summary>
        private void UpdateMenus()
        {
            // Update menu items
            this.editMenuItem.Enabled = this.deleteMenuItem.Enabled = (this.categoryList.FocusedItem is CategoryItemView);
        }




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
            get { return this.categoryList; }
        }

        public IScreenHost Host
        {
            get; set;
        }

        public MainMenu Menu
        {
            get { return this.mainMenu; }
        }

        public string Title
        {
            get { return "RateThings - Categories"; }
        }

        /// <summary>
        /// Always returns true; nothing is checked or saved here.
        /// </summary>
        public bool Hiding(DialogResult result)
        {
            return true;
        }

        /// <summary>
        /// Only an OK from an EditCategoryScreen child matters. A new category is added to the
        /// database before the rebuild so that the rebuilt list includes it and can focus it; an
        /// edited existing category is just refocused.
        /// </summary>
        public void HidingChild(IScreen child, DialogResult result)
        {
            if (result == DialogResult.OK)
            {
                EditCategoryScreen screen = child as EditCategoryScreen;

                if (screen != null)
                {
                    if (screen.IsNew)
                    {
                        Program.Database.Categories.Add(screen.Category);
                    }

                    this.UpdateList(screen.Category);
                }
            }
        }

        /// <summary>
        /// Nothing happens on showing; the list is built only in the constructor, after a delete
        /// and after a child editor closes with OK.
        /// </summary>
        public void Showing()
        {
        }
    }
}
