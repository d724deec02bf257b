/*
 * Application entry point and holder of the process-wide database, settings and data folder. Main
 * derives padding from the screen size and makes sure a RateThings folder exists under application
 * data. It then loads Database.xml and Settings.xml and runs the main form, starting at the search
 * screen. Each screen that is shown has its templated lists and buttons restyled, and hiding the
 * last screen closes the form. After Application.Run returns, both files are saved to the same
 * paths, with a message box on failure.
 */
using System;
using System.Windows.Forms;
using System.IO;
using AlneNex.Windows.Forms.Mobile;
using AlneNex.SlimData;
using System.Drawing;

namespace AlneNex.RateThings
{
   static class Program
   {
      #region Fields

      static string mg_dataFolder = String.Empty;
      static Database mg_database = null;
      static Settings mg_settings = null;

      #endregion

      #region Methods

      [MTAThread]
      static void Main()
      {
         Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
         // Padding is one 48th of the shorter screen side; for a 240x320 screen that is 240 / 48 =
         // 5 pixels, used both vertically and horizontally.
         int padding = Math.Min(screenBounds.Width, screenBounds.Height) / 48;

         // These are set before any view is constructed, because views are only created after this
         // point.
         FieldItemView.DefaultVerticalPadding = padding;
         FieldItemView.DefaultHorizontalPadding = padding;

         ImageFile.MaxCachedSize = new Size(200, 200);

         mg_dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RateThings");

         // A failure to create the folder is swallowed; the loads and saves below still use the
         // path.
         try
         {
            if (!Directory.Exists(mg_dataFolder))
            {
               Directory.CreateDirectory(mg_dataFolder);
            }
         }
         catch (Exception)
         {
         }

         // Both objects must exist before the first screen is built, because views such as the
         // delete-camera-pictures option read Program.Settings in their constructors.
         mg_database = new Database();
         mg_settings = new Settings();

         String databaseFilePath = Path.Combine(mg_dataFolder, "Database.xml");
         mg_database.Load(databaseFilePath);

         String settingsFilePath = Path.Combine(mg_dataFolder, "Settings.xml");
         mg_settings.Load(settingsFilePath);

         ApplicationForm mainForm = new ApplicationForm();
         mainForm.Icon = Resources.RateThingsIcon;
         mainForm.Text = "RateThings";
         mainForm.BackColor = Color.FromArgb(0, 0x11, 0x22);
         mainForm.ForeColor = Color.White;
         mainForm.MinimizeBox = true;

         mainForm.HidingScreen += new ScreenChangeEventHandler(MainForm_HidingScreen);
         mainForm.ShowingScreen += new ScreenChangeEventHandler(MainForm_ShowingScreen);

         mainForm.ShowScreen(new SearchThingsScreen());

         // This call blocks until the main form closes, so saving happens only after that.
         Application.Run(mainForm);

         // Save the database on exit
         if (!mg_database.Save(databaseFilePath))
            MessageBox.Show("An unexpected error occurred saving your things.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
         if (!mg_settings.Save(settingsFilePath))
            MessageBox.Show("An unexpected error occurred saving your settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
      }

      private static void MainForm_HidingScreen(object sender, ScreenChangeEventArgs args)
      {
         ApplicationForm mainForm = sender as ApplicationForm;
         // When no screens remain, closing the form ends Application.Run so that the save code in
         // Main runs.
         if (args.ScreenCount == 0)
         {
            mainForm.Close();
         }
      }

      private static void MainForm_ShowingScreen(object sender, ScreenChangeEventArgs args)
      {
         // Only the screen control's direct children are styled; nested controls are not visited.
         UpdateTemplates(args.Screen.Control.Controls);
      }

      private static void UpdateTemplates(Control.ControlCollection controls)
      {
         foreach (Control c in controls)
         {
            TemplatedList templatedList = c as TemplatedList;

            if (templatedList != null)
            {
               // The chained assignment gives all four margins the value 3.
               templatedList.TemplateBottomMargin =
                  templatedList.TemplateLeftMargin = templatedList.TemplateRightMargin =
                  templatedList.TemplateTopMargin = 3;

               templatedList.Template = ImageCache.Bubble;
               templatedList.FocusedTemplate = ImageCache.FocusedBubble;
               templatedList.PressedTemplate = ImageCache.PressedBubble;
               templatedList.SelectedTemplate = ImageCache.SelectedBubble;
               templatedList.ScrollBarColor = Color.FromArgb(0, 0x44, 0x66);
               templatedList.ScrollThumbPattern = ImageCache.ScrollThumb;
               // The scroll bar is half the base height; for example, a base height of 40 gives a
               // width of 20.
               templatedList.ScrollBarWidth = Settings.BaseHeight / 2;
               templatedList.TransparencyKey = Color.Fuchsia;
               templatedList.Momentum = 85;
            }
            else
            {
               // A control is checked as a button only when it is not a templated list.
               TemplatedButton templatedButton = c as TemplatedButton;

               if (templatedButton != null)
               {
                  templatedButton.TemplateBottomMargin =
                     templatedButton.TemplateLeftMargin = templatedButton.TemplateRightMargin =
                     templatedButton.TemplateTopMargin = 6;

                  templatedButton.Template = ImageCache.Button;
                  templatedButton.PressedTemplate = ImageCache.PressedButton;
                  templatedButton.FocusedTemplate = ImageCache.SelectedButton;
                  templatedButton.TransparencyKey = Color.Fuchsia;
               }
            }
         }
      }

      #endregion

      #region Properties

      /// <summary>
      /// These accessors return null until Main has created the objects.
      /// </summary>
      internal static Database Database
      {
         get
         {
            return mg_database;
         }
      }

      internal static String DataFolder
      {
         get
         {
            return mg_dataFolder;
         }
      }

      internal static Settings Settings
      {
         get
         {
            return mg_settings;
         }
      }

      #endregion
   }
}
