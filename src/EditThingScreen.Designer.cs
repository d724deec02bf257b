using System;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
   partial class EditThingScreen
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private TemplatedButton categoriesButton;
      private MainMenu mainMenu;
      private AutoSelectTextBox titleTextBox;
      private MenuItem acceptMenuItem;
      private MenuItem cancelMenuItem;
      private TemplatedButton verdictButton;
      private TemplatedList extraFieldList;
      private Label titleLabel;
      private TemplatedButton imagesButton;
      private MenuItem moreMenuItem;
      private MenuItem clearFieldMenuItem;
      private MenuItem menuItem2;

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

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.categoriesButton = new TemplatedButton();
         this.titleTextBox = new AutoSelectTextBox();
         this.mainMenu = new System.Windows.Forms.MainMenu();
         this.acceptMenuItem = new System.Windows.Forms.MenuItem();
         this.cancelMenuItem = new System.Windows.Forms.MenuItem();
         this.verdictButton = new TemplatedButton();
         this.extraFieldList = new TemplatedList();
         this.titleLabel = new System.Windows.Forms.Label();
         this.imagesButton = new TemplatedButton();
         this.moreMenuItem = new System.Windows.Forms.MenuItem();
         this.clearFieldMenuItem = new System.Windows.Forms.MenuItem();
         this.menuItem2 = new System.Windows.Forms.MenuItem();
         this.SuspendLayout();
         // 
         // categoriesButton
         // 
         this.categoriesButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.categoriesButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(17)), ((System.Byte)(34)));
         this.categoriesButton.ForeColor = System.Drawing.Color.White;
         this.categoriesButton.Location = new System.Drawing.Point(5, 50);
         this.categoriesButton.Name = "categoriesButton";
         this.categoriesButton.PressedTemplate = null;
         this.categoriesButton.SelectedTemplate = null;
         this.categoriesButton.Size = new System.Drawing.Size(124, 28);
         this.categoriesButton.TabIndex = 2;
         this.categoriesButton.Template = null;
         this.categoriesButton.TemplateBottomMargin = 4;
         this.categoriesButton.TemplateLeftMargin = 4;
         this.categoriesButton.TemplateRightMargin = 4;
         this.categoriesButton.TemplateTopMargin = 4;
         this.categoriesButton.TransparencyKey = System.Drawing.Color.Fuchsia;
         this.categoriesButton.Click += new System.EventHandler(this.categoriesButton_Click);
         // 
         // titleTextBox
         // 
         this.titleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.titleTextBox.AutoCompleteMode = AlneNex.Windows.Forms.Mobile.AutoCompleteMode.None;
         this.titleTextBox.AutoCompleteSuggestions = null;
         this.titleTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(204)), ((System.Byte)(221)));
         this.titleTextBox.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(17)), ((System.Byte)(34)));
         this.titleTextBox.InputMode = AlneNex.Windows.Forms.Mobile.SpecialInputMode.None;
         this.titleTextBox.Location = new System.Drawing.Point(5, 23);
         this.titleTextBox.MaxLength = 50;
         this.titleTextBox.Name = "titleTextBox";
         this.titleTextBox.Size = new System.Drawing.Size(165, 21);
         this.titleTextBox.TabIndex = 0;
         this.titleTextBox.Watermark = "Title...";
         this.titleTextBox.TextChanged += new System.EventHandler(this.titleTextBox_TextChanged);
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
         // cancelMenuItem
         // 
         this.cancelMenuItem.Text = "Cancel";
         this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
         // 
         // verdictButton
         // 
         this.verdictButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.verdictButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(17)), ((System.Byte)(34)));
         this.verdictButton.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
         this.verdictButton.ForeColor = System.Drawing.Color.White;
         this.verdictButton.Location = new System.Drawing.Point(135, 50);
         this.verdictButton.Name = "verdictButton";
         this.verdictButton.PressedTemplate = null;
         this.verdictButton.SelectedTemplate = null;
         this.verdictButton.Size = new System.Drawing.Size(35, 28);
         this.verdictButton.TabIndex = 3;
         this.verdictButton.Template = null;
         this.verdictButton.TransparencyKey = System.Drawing.Color.Fuchsia;
         this.verdictButton.Click += new System.EventHandler(this.verdictButton_Click);
         // 
         // extraFieldList
         // 
         this.extraFieldList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.extraFieldList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(17)), ((System.Byte)(34)));
         this.extraFieldList.ForeColor = System.Drawing.Color.White;
         this.extraFieldList.Location = new System.Drawing.Point(5, 84);
         this.extraFieldList.Name = "extraFieldList";
         this.extraFieldList.Orientation = System.Windows.Forms.Orientation.Vertical;
         this.extraFieldList.PressedTemplate = null;
         this.extraFieldList.ScrollBarColor = System.Drawing.Color.DarkGray;
         this.extraFieldList.ScrollThumbPattern = null;
         this.extraFieldList.SelectedTemplate = null;
         this.extraFieldList.ShowScrollbar = true;
         this.extraFieldList.Size = new System.Drawing.Size(230, 151);
         this.extraFieldList.TabIndex = 4;
         this.extraFieldList.Template = null;
         this.extraFieldList.TransparencyKey = System.Drawing.Color.Transparent;
         this.extraFieldList.ItemSlide += new ItemSlideEventHandler(this.extraFieldList_ItemSlide);
         this.extraFieldList.ItemClick += new ItemEventHandler(this.extraFieldList_ItemClick);
         // 
         // titleLabel
         // 
         this.titleLabel.ForeColor = System.Drawing.Color.White;
         this.titleLabel.Location = new System.Drawing.Point(5, 6);
         this.titleLabel.Name = "titleLabel";
         this.titleLabel.Size = new System.Drawing.Size(50, 20);
         this.titleLabel.Text = "Name:";
         // 
         // imagesButton
         // 
         this.imagesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.imagesButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(17)), ((System.Byte)(34)));
         this.imagesButton.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
         this.imagesButton.ForeColor = System.Drawing.Color.White;
         this.imagesButton.Location = new System.Drawing.Point(176, 5);
         this.imagesButton.Name = "imagesButton";
         this.imagesButton.PressedTemplate = null;
         this.imagesButton.SelectedTemplate = null;
         this.imagesButton.Size = new System.Drawing.Size(59, 73);
         this.imagesButton.TabIndex = 1;
         this.imagesButton.Template = null;
         this.imagesButton.TransparencyKey = System.Drawing.Color.Fuchsia;
         this.imagesButton.Click += new System.EventHandler(this.imagesButton_Click);
         // 
         // moreMenuItem
         // 
         this.moreMenuItem.MenuItems.Add(this.clearFieldMenuItem);
         this.moreMenuItem.MenuItems.Add(this.menuItem2);
         this.moreMenuItem.MenuItems.Add(this.cancelMenuItem);
         this.moreMenuItem.Text = "More";
         // 
         // clearFieldMenuItem
         // 
         this.clearFieldMenuItem.Text = "Clear field";
         this.clearFieldMenuItem.Click += new System.EventHandler(this.clearFieldMenuItem_Click);
         // 
         // menuItem2
         // 
         this.menuItem2.Text = "-";
         // 
         // EditThingScreen
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(17)), ((System.Byte)(34)));
         this.Controls.Add(this.imagesButton);
         this.Controls.Add(this.verdictButton);
         this.Controls.Add(this.titleTextBox);
         this.Controls.Add(this.categoriesButton);
         this.Controls.Add(this.extraFieldList);
         this.Controls.Add(this.titleLabel);
         this.ForeColor = System.Drawing.Color.White;
         this.Name = "EditThingScreen";
         this.Size = new System.Drawing.Size(240, 240);
         this.ResumeLayout(false);
      }

      #endregion
   }
}
