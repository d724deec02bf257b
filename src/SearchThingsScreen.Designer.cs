namespace AlneNex.RateThings
{
    partial class SearchThingsScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.searchTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.addThingMenuItem = new System.Windows.Forms.MenuItem();
            this.moreMenuItem = new System.Windows.Forms.MenuItem();
            this.sortMenuItem = new System.Windows.Forms.MenuItem();
            this.titleSortFieldMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.deleteThingMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.optionsMenuItem = new System.Windows.Forms.MenuItem();
            this.aboutMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.exitMenuItem = new System.Windows.Forms.MenuItem();
            this.matchingThingsList = new AlneNex.Windows.Forms.Mobile.TemplatedList();
            this.categoriesButton = new AlneNex.Windows.Forms.Mobile.TemplatedButton();
            this.verdictButton = new AlneNex.Windows.Forms.Mobile.TemplatedButton();
            this.SuspendLayout();
            // 
            // searchTextBox
            // 
            this.searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTextBox.AutoCompleteMode = AlneNex.Windows.Forms.Mobile.AutoCompleteMode.None;
            this.searchTextBox.AutoCompleteSuggestions = null;
            this.searchTextBox.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 204 ) ) ) ), ( (int)( ( (byte)( 204 ) ) ) ), ( (int)( ( (byte)( 221 ) ) ) ) );
            this.searchTextBox.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 17 ) ) ) ), ( (int)( ( (byte)( 34 ) ) ) ) );
            this.searchTextBox.InputMode = AlneNex.Windows.Forms.Mobile.SpecialInputMode.None;
            this.searchTextBox.Location = new System.Drawing.Point( 5, 5 );
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size( 230, 21 );
            this.searchTextBox.TabIndex = 0;
            this.searchTextBox.Watermark = "Search...";
            this.searchTextBox.TextChanged += new System.EventHandler( this.searchTextBox_TextChanged );
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add( this.addThingMenuItem );
            this.mainMenu.MenuItems.Add( this.moreMenuItem );
            // 
            // addThingMenuItem
            // 
            this.addThingMenuItem.Text = "Add thing";
            this.addThingMenuItem.Click += new System.EventHandler( this.addThingMenuItem_Click );
            // 
            // moreMenuItem
            // 
            this.moreMenuItem.MenuItems.Add( this.sortMenuItem );
            this.moreMenuItem.MenuItems.Add( this.menuItem1 );
            this.moreMenuItem.MenuItems.Add( this.deleteThingMenuItem );
            this.moreMenuItem.MenuItems.Add( this.menuItem2 );
            this.moreMenuItem.MenuItems.Add( this.optionsMenuItem );
            this.moreMenuItem.MenuItems.Add( this.aboutMenuItem );
            this.moreMenuItem.MenuItems.Add( this.menuItem3 );
            this.moreMenuItem.MenuItems.Add( this.exitMenuItem );
            this.moreMenuItem.Text = "More";
            // 
            // sortMenuItem
            // 
            this.sortMenuItem.MenuItems.Add( this.titleSortFieldMenuItem );
            this.sortMenuItem.Text = "Sort by";
            // 
            // titleSortFieldMenuItem
            // 
            this.titleSortFieldMenuItem.Text = "Title (default)";
            this.titleSortFieldMenuItem.Click += new System.EventHandler( this.AnySortFieldMenuItem_Click );
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // deleteThingMenuItem
            // 
            this.deleteThingMenuItem.Text = "Delete Thing";
            this.deleteThingMenuItem.Click += new System.EventHandler( this.deleteThingMenuItem_Click );
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.Text = "Options";
            this.optionsMenuItem.Click += new System.EventHandler( this.optionsMenuItem_Click );
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Text = "About";
            this.aboutMenuItem.Click += new System.EventHandler( this.aboutMenuItem_Click );
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler( this.exitMenuItem_Click );
            // 
            // matchingThingsList
            // 
            this.matchingThingsList.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.matchingThingsList.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 17 ) ) ) ), ( (int)( ( (byte)( 34 ) ) ) ) );
            this.matchingThingsList.ForeColor = System.Drawing.Color.White;
            this.matchingThingsList.Location = new System.Drawing.Point( 5, 66 );
            this.matchingThingsList.Name = "matchingThingsList";
            this.matchingThingsList.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.matchingThingsList.PressedTemplate = null;
            this.matchingThingsList.SelectedTemplate = null;
            this.matchingThingsList.ShowScrollbar = true;
            this.matchingThingsList.Size = new System.Drawing.Size( 230, 169 );
            this.matchingThingsList.TabIndex = 3;
            this.matchingThingsList.Template = null;
            this.matchingThingsList.TemplateBottomMargin = 6;
            this.matchingThingsList.TemplateLeftMargin = 6;
            this.matchingThingsList.TemplateRightMargin = 6;
            this.matchingThingsList.TemplateTopMargin = 6;
            this.matchingThingsList.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.matchingThingsList.ItemSlide += new AlneNex.Windows.Forms.Mobile.ItemSlideEventHandler( this.matchingThingsList_ItemSlide );
            this.matchingThingsList.ItemClick += new AlneNex.Windows.Forms.Mobile.ItemEventHandler( this.matchingThingsList_ItemClick );
            // 
            // categoriesButton
            // 
            this.categoriesButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.categoriesButton.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 17 ) ) ) ), ( (int)( ( (byte)( 34 ) ) ) ) );
            this.categoriesButton.ForeColor = System.Drawing.Color.White;
            this.categoriesButton.Location = new System.Drawing.Point( 5, 32 );
            this.categoriesButton.Name = "categoriesButton";
            this.categoriesButton.PressedTemplate = null;
            this.categoriesButton.SelectedTemplate = null;
            this.categoriesButton.Size = new System.Drawing.Size( 189, 28 );
            this.categoriesButton.TabIndex = 1;
            this.categoriesButton.Template = null;
            this.categoriesButton.TemplateBottomMargin = 4;
            this.categoriesButton.TemplateLeftMargin = 4;
            this.categoriesButton.TemplateRightMargin = 4;
            this.categoriesButton.TemplateTopMargin = 4;
            this.categoriesButton.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.categoriesButton.Click += new System.EventHandler( this.categoriesButton_Click );
            // 
            // verdictButton
            // 
            this.verdictButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.verdictButton.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 17 ) ) ) ), ( (int)( ( (byte)( 34 ) ) ) ) );
            this.verdictButton.Font = new System.Drawing.Font( "Tahoma", 16F, System.Drawing.FontStyle.Regular );
            this.verdictButton.ForeColor = System.Drawing.Color.White;
            this.verdictButton.Location = new System.Drawing.Point( 200, 32 );
            this.verdictButton.Name = "verdictButton";
            this.verdictButton.PressedTemplate = null;
            this.verdictButton.SelectedTemplate = null;
            this.verdictButton.Size = new System.Drawing.Size( 35, 28 );
            this.verdictButton.TabIndex = 2;
            this.verdictButton.Template = null;
            this.verdictButton.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.verdictButton.Click += new System.EventHandler( this.verdictButton_Click );
            // 
            // SearchThingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 17 ) ) ) ), ( (int)( ( (byte)( 34 ) ) ) ) );
            this.Controls.Add( this.verdictButton );
            this.Controls.Add( this.matchingThingsList );
            this.Controls.Add( this.categoriesButton );
            this.Controls.Add( this.searchTextBox );
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "SearchThingsScreen";
            this.Size = new System.Drawing.Size( 240, 240 );
            this.ResumeLayout( false );

        }

        #endregion
        private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox searchTextBox;
        private AlneNex.Windows.Forms.Mobile.TemplatedButton categoriesButton;
        private AlneNex.Windows.Forms.Mobile.TemplatedList matchingThingsList;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem addThingMenuItem;
        private AlneNex.Windows.Forms.Mobile.TemplatedButton verdictButton;
        private System.Windows.Forms.MenuItem moreMenuItem;
        private System.Windows.Forms.MenuItem aboutMenuItem;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem exitMenuItem;
        private System.Windows.Forms.MenuItem deleteThingMenuItem;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem optionsMenuItem;
        private System.Windows.Forms.MenuItem sortMenuItem;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem titleSortFieldMenuItem;
    }
}
