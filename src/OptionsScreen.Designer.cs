namespace AlneNex.RateThings
{
	partial class OptionsScreen
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.optionsList = new AlneNex.Windows.Forms.Mobile.TemplatedList();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.acceptMenuItem = new System.Windows.Forms.MenuItem();
			this.cancelMenuItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// optionsList
			// 
			this.optionsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.optionsList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.optionsList.BackgroundStretchHorizontally = true;
			this.optionsList.BackgroundStretchVertically = true;
			this.optionsList.BackgroundTemplate = null;
			this.optionsList.ForeColor = System.Drawing.Color.White;
			this.optionsList.Location = new System.Drawing.Point(3, 3);
			this.optionsList.Name = "optionsList";
			this.optionsList.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.optionsList.PressedTemplate = null;
			this.optionsList.ScrollBarColor = System.Drawing.Color.DarkGray;
			this.optionsList.ScrollThumbPattern = null;
			this.optionsList.SelectedTemplate = null;
			this.optionsList.Size = new System.Drawing.Size(234, 234);
			this.optionsList.TabIndex = 0;
			this.optionsList.Template = null;
			this.optionsList.Text = "templatedList1";
			this.optionsList.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.optionsList.ItemClick += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.optionsList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.acceptMenuItem);
			this.mainMenu.MenuItems.Add(this.cancelMenuItem);
			// 
			// acceptMenuItem
			// 
			this.acceptMenuItem.Text = "Accept";
			this.acceptMenuItem.Click += new System.EventHandler(this.acceptMenuItem_Click);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Text = "Cancel";
			this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
			// 
			// OptionsScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.Controls.Add(this.optionsList);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "OptionsScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);

		}

		#endregion

		private AlneNex.Windows.Forms.Mobile.TemplatedList optionsList;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem acceptMenuItem;
		private System.Windows.Forms.MenuItem cancelMenuItem;
	}
}
