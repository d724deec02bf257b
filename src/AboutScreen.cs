/*
 * Builds a fixed screen showing the logo, the name and the version on a dark background. Its Done
 * menu item asks the host to hide the screen, and because Hiding returns true, the host pops the
 * screen and disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
    /// <summary>
    /// Shows the program's logo and version.
    /// </summary>
    public class AboutScreen : UserControl, IScreen
    {
        // Designer variables
        private MainMenu mainMenu;
        private MenuItem doneMenuItem;
        private PictureBox logoPictureBox;
        private Label nameLabel;
        private Label versionLabel;

        private void InitializeComponent()
        {
            this.mainMenu = new MainMenu();
            this.doneMenuItem = new MenuItem();
            this.logoPictureBox = new PictureBox();
            this.nameLabel = new Label();
            this.versionLabel = new Label();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.doneMenuItem);
            // 
            // doneMenuItem
            // 
            this.doneMenuItem.Text = "Done";
            this.doneMenuItem.Click += new EventHandler(this.doneMenuItem_Click);
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = Resources.RateThingsOpaque;
            this.logoPictureBox.Location = new Point(5, 5);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new Size(64, 64);
            // 
            // nameLabel
            // 
            this.nameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.nameLabel.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.nameLabel.ForeColor = Color.White;
            this.nameLabel.Location = new Point(75, 10);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(160, 24);
            this.nameLabel.Text = "RateThings";
            // 
            // versionLabel
            // 
            this.versionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.versionLabel.ForeColor = Color.White;
            this.versionLabel.Location = new Point(75, 40);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new Size(160, 20);
            this.versionLabel.Text = "Version " + VersionInfo.DynamicVersion;
            // 
            // AboutScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(0, 17, 34);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.versionLabel);
            this.ForeColor = Color.White;
            this.Name = "AboutScreen";
            this.Size = new Size(240, 240);
            this.ResumeLayout(false);
        }

        public AboutScreen()
        {
            this.InitializeComponent();
        }

        private void doneMenuItem_Click(object sender, EventArgs e)
        {
            // Host stays null until a host's ShowScreen sets it, so Done does nothing on a screen
            // that was never shown.
            if (this.Host != null)
            {
                this.Host.HideScreen(DialogResult.OK);
            }
        }

        public bool AutoDock
        {
            // True makes the host dock the screen to Fill, so the host's client area replaces the
            // 240x240 size set above.
            get { return true; }
        }

        public Control Control
        {
            get { return this; }
        }

        public Control DefaultFocus
        {
            get { return this; }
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
            get { return "RateThings - About"; }
        }

        public bool Hiding(DialogResult result)
        {
            // Always true, so the host never keeps this screen shown when asked to hide it.
            return true;
        }

        public void HidingChild(IScreen child, DialogResult result)
        {
        }

        public void Showing()
        {
        }
    }
}
