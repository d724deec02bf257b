/*
 * Edits an extra field template through four labelled text boxes and a Done and a Cancel menu
 * item. Showing copies the template's values into the boxes, and the menu items ask the host to
 * hide the screen with OK or Cancel. Hiding writes the boxes back only on OK, so Cancel leaves the
 * template as it was. Done is enabled only while the label box is not empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
	/// <summary>
	/// Edits the label, default value, pattern and pattern label of an extra field template; the
	/// values reach the template only when the screen hides with OK.
	/// </summary>
	public class EditExtraFieldTemplateScreen : UserControl, IScreen
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem acceptMenuItem;
		private System.Windows.Forms.MenuItem cancelMenuItem;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox labelTextBox;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox defaultValueTextBox;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox patternTextBox;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox patternLabelTextBox;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.acceptMenuItem = new System.Windows.Forms.MenuItem();
			this.cancelMenuItem = new System.Windows.Forms.MenuItem();
			this.labelTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.defaultValueTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.patternTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.patternLabelTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.acceptMenuItem);
			this.mainMenu.MenuItems.Add(this.cancelMenuItem);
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
			// text boxes, each under its label
			// 
			AddTextBox(this.labelTextBox, "Label:", "Field label...", 5);
			AddTextBox(this.defaultValueTextBox, "Default value:", "Default value...", 50);
			AddTextBox(this.patternTextBox, "Pattern:", "Regular expression...", 95);
			AddTextBox(this.patternLabelTextBox, "Pattern label:", "Pattern label...", 140);
			this.labelTextBox.TextChanged += new System.EventHandler(this.labelTextBox_TextChanged);
			// 
			// EditExtraFieldTemplateScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "EditExtraFieldTemplateScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Puts the label at the given top and the text box 20 pixels below it, both stretching
		/// with the screen's width; the four calls place the pairs 45 pixels apart.
		/// </summary>
		private void AddTextBox(AutoSelectTextBox textBox, string label, string watermark, int top)
		{
			this.Controls.Add(new Label()
			{
				Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
				ForeColor = Color.White,
				Location = new Point(5, top),
				Size = new Size(230, 20),
				Text = label
			});
			textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBox.BackColor = Color.FromArgb(204, 204, 221);
			textBox.ForeColor = Color.FromArgb(0, 17, 34);
			textBox.Location = new Point(5, top + 20);
			textBox.Size = new Size(230, 21);
			// Tab order follows the order of adding. The first box gets 1, after its label, and
			// the second gets 3.
			textBox.TabIndex = this.Controls.Count;
			textBox.Watermark = watermark;
			this.Controls.Add(textBox);
		}

		#endregion

		public EditExtraFieldTemplateScreen(ExtraFieldTemplate template, bool isNew)
		{
			// A null template is rejected before the controls are built, since Showing and Hiding
			// read it without checks.
			if (template == null) throw new ArgumentNullException("template");

			InitializeComponent();
			Template = template;
			IsNew = isNew;
		}

		public ExtraFieldTemplate Template
		{
			get;
			private set;
		}

		public bool IsNew
		{
			get;
			private set;
		}

		private void labelTextBox_TextChanged(object sender, EventArgs e)
		{
			UpdateMenus();
		}

		private void acceptMenuItem_Click(object sender, EventArgs e)
		{
			// Without a host the menu items do nothing.
			if (Host != null) Host.HideScreen(DialogResult.OK);
		}

		private void cancelMenuItem_Click(object sender, EventArgs e)
		{
			if (Host != null) Host.HideScreen(DialogResult.Cancel);
		}

		private void UpdateMenus()
		{
			// Done stays disabled while the label is empty.
			acceptMenuItem.Enabled = (labelTextBox.Text.Length > 0);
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
			get { return labelTextBox; }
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
			get { return "RateThings - Extra field"; }
		}

		public bool Hiding(DialogResult result)
		{
			if (result == DialogResult.OK)
			{
				Template.Label = labelTextBox.Text;
				Template.DefaultValue = defaultValueTextBox.Text;
				Template.Pattern = patternTextBox.Text;
				Template.PatternLabel = patternLabelTextBox.Text;
			}
			// True is returned for every result, OK or not.
			return true;
		}

		public void HidingChild(IScreen child, DialogResult result)
		{
		}

		public void Showing()
		{
			labelTextBox.Text = Template.Label;
			defaultValueTextBox.Text = Template.DefaultValue;
			patternTextBox.Text = Template.Pattern;
			patternLabelTextBox.Text = Template.PatternLabel;
			// Setting Text to its current value raises no TextChanged, so Done is brought up to
			// date here.
			UpdateMenus();
		}

		#endregion
	}
}
