namespace AlneNex.RateThings
{
	partial class EditExtraFieldScreen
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
			this.fieldValueTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.fieldNameLabel = new System.Windows.Forms.Label();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.acceptMenuItem = new System.Windows.Forms.MenuItem();
			this.cancelMenuItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// fieldValueTextBox
			// 
			this.fieldValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.fieldValueTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(221)))));
			this.fieldValueTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.fieldValueTextBox.Location = new System.Drawing.Point(3, 19);
			this.fieldValueTextBox.Multiline = true;
			this.fieldValueTextBox.Name = "fieldValueTextBox";
			this.fieldValueTextBox.Size = new System.Drawing.Size(234, 218);
			this.fieldValueTextBox.TabIndex = 2;
			// 
			// fieldNameLabel
			// 
			this.fieldNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fieldNameLabel.ForeColor = System.Drawing.Color.White;
			this.fieldNameLabel.Location = new System.Drawing.Point(3, 3);
			this.fieldNameLabel.Name = "fieldNameLabel";
			this.fieldNameLabel.Size = new System.Drawing.Size(234, 20);
			this.fieldNameLabel.Text = "Field:";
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
			// EditExtraFieldScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.Controls.Add(this.fieldValueTextBox);
			this.Controls.Add(this.fieldNameLabel);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "EditExtraFieldScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);

		}

		#endregion

		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox fieldValueTextBox;
		private System.Windows.Forms.Label fieldNameLabel;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem acceptMenuItem;
		private System.Windows.Forms.MenuItem cancelMenuItem;
	}
}
