/*
 * Manages the pictures of one Thing in a grid whose last entry is an add entry. Adding a picture
 * loads the chosen file, scales it to fit the larger screen dimension, stores it as a new
 * ImageFile and records it in m_addedImages; deleting a picture that existed before only records
 * it in m_removedImages. Sliding moves pictures one slot to reorder them, and tapping a picture
 * toggles between a one-column large view and a two- or three-column small view. The Thing's image
 * list is untouched until Hiding: OK applies removals and the on-screen order, any other result
 * erases the files added during the visit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using Microsoft.WindowsMobile.Forms;
using Microsoft.WindowsMobile.Status;

using OpenNETCF.Drawing;
using OpenNETCF.Drawing.Imaging;

using AlneNex.Windows.Forms.Mobile;
using AlneNex.SlimData;

namespace AlneNex.RateThings
{
    public class ThingImagesScreen : UserControl, IScreen
    {
        // Designer variables
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu;
        private MenuItem acceptMenuItem;
        private MenuItem cancelMenuItem;
        private TemplatedList imagesList;
        private MenuItem moreMenuItem;
        private MenuItem viewMenuItem;
        private MenuItem menuItem2;
        private MenuItem deleteMenuItem;
        private MenuItem menuItem3;

        // Variables
        private bool m_largeView;

        /// <summary>
        /// Files saved during this visit; deleting one of these erases its file at once, and a
        /// non-OK close erases all that remain.
        /// </summary>
        private UniqueItemList<ImageFile> m_addedImages = new UniqueItemList<ImageFile>();
        /// <summary>
        /// Files that existed before this visit and were deleted on screen; their stored data is
        /// erased only when the screen closes with OK.
        /// </summary>
        private UniqueItemList<ImageFile> m_removedImages = new UniqueItemList<ImageFile>();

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
            this.mainMenu = new MainMenu();
            this.acceptMenuItem = new MenuItem();
            this.moreMenuItem = new MenuItem();
            this.deleteMenuItem = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.viewMenuItem = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.cancelMenuItem = new MenuItem();
            this.imagesList = new TemplatedList();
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
            this.acceptMenuItem.Click += new EventHandler(this.acceptMenuItem_Click);
            // 
            // moreMenuItem
            // 
            this.moreMenuItem.MenuItems.Add(this.deleteMenuItem);
            this.moreMenuItem.MenuItems.Add(this.menuItem3);
            this.moreMenuItem.MenuItems.Add(this.viewMenuItem);
            this.moreMenuItem.MenuItems.Add(this.menuItem2);
            this.moreMenuItem.MenuItems.Add(this.cancelMenuItem);
            this.moreMenuItem.Text = "More";
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Text = "Delete image";
            this.deleteMenuItem.Click += new EventHandler(this.deleteMenuItem_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.Text = "Large view";
            this.viewMenuItem.Click += new EventHandler(this.viewMenuItem_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // cancelMenuItem
            // 
            this.cancelMenuItem.Text = "Cancel";
            this.cancelMenuItem.Click += new EventHandler(this.cancelMenuItem_Click);
            // 
            // imagesList
            // 
            this.imagesList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.imagesList.BackColor = Color.FromArgb(0, 17, 34);
            this.imagesList.BackgroundStretchHorizontally = true;
            this.imagesList.BackgroundStretchVertically = true;
            this.imagesList.BackgroundTemplate = null;
            this.imagesList.Columns = 2;
            this.imagesList.FocusedAndSelectedTemplate = null;
            this.imagesList.FocusedTemplate = null;
            this.imagesList.ForeColor = Color.White;
            this.imagesList.Location = new Point(3, 3);
            this.imagesList.LockOnItem = true;
            this.imagesList.Name = "imagesList";
            this.imagesList.Orientation = Orientation.Vertical;
            this.imagesList.PressedTemplate = null;
            this.imagesList.ScrollBarColor = Color.DarkGray;
            this.imagesList.ScrollThumbPattern = null;
            this.imagesList.SelectedTemplate = null;
            this.imagesList.ShowScrollbar = true;
            this.imagesList.Size = new Size(234, 234);
            this.imagesList.TabIndex = 5;
            this.imagesList.Template = null;
            this.imagesList.TransparencyKey = Color.Transparent;
            this.imagesList.ItemSlide += new ItemSlideEventHandler(this.imagesList_ItemSlide);
            this.imagesList.FocusedItemChanged += new ItemEventHandler(this.imagesList_FocusedItemChanged);
            this.imagesList.Resize += new EventHandler(this.imagesList_Resize);
            this.imagesList.ItemClick += new ItemEventHandler(this.imagesList_ItemClick);
            // 
            // ThingImagesScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(0, 17, 34);
            this.Controls.Add(this.imagesList);
            this.ForeColor = Color.White;
            this.Name = "ThingImagesScreen";
            this.Size = new Size(240, 240);
            this.ResumeLayout(false);
        }

        public ThingImagesScreen()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Thing is set only here; with the parameterless constructor it stays null and Showing
        /// builds an empty list with no add entry.
        /// </summary>
        public ThingImagesScreen(Thing thing)
            : this()
        {
            this.Thing = thing;
        }

        public Thing Thing
        {
            get;
            private set;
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
        /// Taps do nothing without a host. The add entry imports a picture; any other entry toggles
        /// the view, the same as the menu item.
        /// </summary>
        private void imagesList_ItemClick(object sender, ItemEventArgs args)
        {
            if (this.Host == null)
            {
                return;
            }

            if (args.Item is AddImageView)
            {
                // Prompt user to load image(s)
                using (SelectPictureDialog openImageDialog = new SelectPictureDialog())
                {
                    openImageDialog.Owner = this.Host.MainForm;
                    openImageDialog.Title = "Select a picture for " + this.Thing.Title;

                    if (openImageDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Load image and create thumbnail
                        Image image = null;

                        try
                        {
                            // Each imaging call returns a status code; any nonzero value is turned
                            // into an exception and reported by the generic handler below.
                            IImagingFactory imagingFactory = new ImagingFactoryClass();

                            IImage iimage = null;

                            if (imagingFactory.CreateImageFromFile(openImageDialog.FileName, out iimage) != 0)
                            {
                                throw new ApplicationException("Cannot load image.");
                            }

                            ImageInfo imageInfo = new ImageInfo();

                            if (iimage.GetImageInfo(out imageInfo) != 0)
                            {
                                throw new ApplicationException("Cannot get information from image.");
                            }

                            // Create smaller image
                            int largestScreenSize = Math.Max(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

                            // The picture is shrunk to fit a square whose side is the larger
                            // screen dimension, keeping its aspect ratio with truncating integer
                            // division; smaller pictures keep their size. Example with a 240x320
                            // screen (limit 320): 2048x1536 becomes 320x240 in the first step,
                            // while 1536x2048 becomes 320x426 in the first step and then 240x320
                            // in the second.
                            Size imageSize = new Size((Int32)imageInfo.Width, (Int32)imageInfo.Height);

                            // Resize image if required
                            if (imageSize.Width > largestScreenSize)
                            {
                                imageSize.Height = (imageSize.Height * largestScreenSize) / imageSize.Width;
                                imageSize.Width = largestScreenSize;
                            }

                            if (imageSize.Height > largestScreenSize)
                            {
                                imageSize.Width = (imageSize.Width * largestScreenSize) / imageSize.Height;
                                imageSize.Height = largestScreenSize;
                            }


                            IBitmapImage bitmap = null;

                            // The bitmap is created at the reduced size with the source picture's
                            // pixel format.
                            if (imagingFactory.CreateBitmapFromImage(iimage, (uint)imageSize.Width, (uint)imageSize.Height, imageInfo.PixelFormat, InterpolationHint.InterpolationHintDefault, out bitmap) != 0)
                            {
                                throw new ApplicationException("Cannot load smaller image.");
                            }


                            // Retrieve smaller image
                            image = ImageUtils.IBitmapImageToBitmap(bitmap);
                        }
                        catch (OutOfMemoryException)
                        {
                            // Running out of memory gets its own message; either failure leaves
                            // image null, so nothing is saved or listed.
                            MessageBox.Show("Not enough memory to load this image. Try reducing the image size or quality.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("An unexpected error occurred loading your image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }

                        if (image != null)
                        {
                            try
                            {
                                // Saved resized image to store on the phone
                                ImageFile imageFile = new ImageFile();
                                // The image is disposed after the save, or in the catch below if
                                // SaveImage throws.
                                imageFile.SaveImage(image);

                                image.Dispose();

                                // Should we delete the picture file?
                                if (Program.Settings.DeleteCameraPictures)
                                {
                                    try
                                    {
                                        // Only a source file created less than 30 seconds ago, by
                                        // its creation time against the current local time, is
                                        // deleted. Example: created 12 s ago it is deleted; 45 s
                                        // ago, or with a zero or negative age, it is kept. The
                                        // empty catch means a failed check or delete never stops
                                        // the import.
                                        long seconds = (long)DateTime.Now.Subtract(File.GetCreationTime(openImageDialog.FileName)).TotalSeconds;

                                        if (seconds > 0 && seconds < 30)
                                        {
                                            // Okay to delete
                                            File.Delete(openImageDialog.FileName);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }


                                // With an empty list the view is appended; otherwise it goes just
                                // before the last item, which UpdateImages makes the add entry, so
                                // the add entry stays last.
                                if (this.imagesList.Items.Count == 0)
                                {
                                    this.imagesList.Items.Add(new ImageFileView(imageFile));
                                }
                                else
                                {
                                    // Insert before the add view at the end of the list
                                    this.imagesList.Items.Insert(this.imagesList.Items.Count - 1, new ImageFileView(imageFile));
                                }

                                // Recorded so that a later delete or a non-OK close erases this
                                // file.
                                m_addedImages.Add(imageFile);
                            }
                            catch (Exception)
                            {
                                image.Dispose();
                                MessageBox.Show("An unexpected error occurred saving your image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                    }
                }
            }
            else
            {
                this.ChangeView();
            }
        }

        /// <summary>
        /// Moves a picture one slot in the sign of the slide: left toward the front, right toward
        /// the back. The bound index + direction &lt; Count - 1 keeps pictures off the last slot,
        /// held by the add entry. Example: three pictures plus the add entry (Count 4): a right
        /// slide at index 2 gives 3, not below 3, so it stays; a left slide at index 0 gives -1 and
        /// is ignored. A zero offset reinserts the picture where it was.
        /// </summary>
        private void imagesList_ItemSlide(object sender, ItemSlideEventArgs args)
        {
            ImageFileView itemView = args.Item as ImageFileView;

            if (itemView != null && itemView.ImageFile != null)
            {
                int direction = Math.Sign(args.SlidingOffset.X);
                int index = this.imagesList.Items.IndexOf(itemView);

                if (index + direction >= 0 && index + direction < this.imagesList.Items.Count - 1)
                {
                    this.imagesList.Items.RemoveAt(index);
                    this.imagesList.Items.Insert(index + direction, itemView);
                }
            }
        }

        /// <summary>
        /// Pictures added during this visit are erased right away and dropped from m_addedImages;
        /// older pictures are only queued in m_removedImages, so closing without OK keeps them.
        /// </summary>
        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
            ImageFileView itemView = this.imagesList.FocusedItem as ImageFileView;

            if (itemView != null && itemView.ImageFile != null)
            {
                if (MessageBox.Show("Do you really want to delete this picture?", "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    if (m_addedImages.Contains(itemView.ImageFile))
                    {
                        m_addedImages.Remove(itemView.ImageFile);
                        // SaveImage(null) is the call used to erase a file's stored data, as in
                        // Hiding.
                        itemView.ImageFile.SaveImage(null);
                    }
                    else
                    {
                        m_removedImages.Add(itemView.ImageFile);
                    }

                    // Delete from existing list
                    this.imagesList.Items.Remove(itemView);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the Thing's stored images and appends the add entry last; with no
        /// Thing the list stays empty. The finally block resumes list updates even if reading the
        /// images throws.
        /// </summary>
        private void UpdateImages()
        {
            this.imagesList.SuspendUpdate();

            try
            {
                // Update screen
                this.imagesList.Items.Clear();

                if (this.Thing != null)
                {
                    foreach (ImageFile imageFile in this.Thing.Images)
                    {
                        this.imagesList.Items.Add(new ImageFileView(imageFile));
                    }

                    // Add an additional view at the end
                    this.imagesList.Items.Add(new AddImageView());
                }
            }
            finally
            {
                this.imagesList.ResumeUpdate();
            }
        }

        [System.Runtime.InteropServices.DllImport("aygshell.dll", EntryPoint = "SHLoadImageFile")]
        private extern static IntPtr SHLoadImageFile(string fileName);

        private void imagesList_Resize(object sender, EventArgs e)
        {
            this.UpdateColumns();
        }

        /// <summary>
        /// Has effect only once the list has a nonzero width and the small view is on. Rotations 0
        /// and 180 give a remainder of 0 and 2 columns; 90 and 270 give 90 and 3 columns.
        /// </summary>
        private void UpdateColumns()
        {
            // Update list columns based on screen size
            if (this.imagesList.ClientSize.Width > 0 && !m_largeView)
            {
                if (SystemState.DisplayRotation % 180 == 0)
                {
                    // In portrait mode, 2 columns
                    this.imagesList.Columns = 2;
                }
                else
                {
                    // In landscape mode, 3 columns
                    this.imagesList.Columns = 3;
                }
            }
        }

        private void viewMenuItem_Click(object sender, EventArgs e)
        {
            this.ChangeView();
        }

        /// <summary>
        /// Toggles the view and renames the menu item after the other view. The cast assumes each
        /// picture view's first field is an ImageFileField. ResetLayout and Update lay the list out
        /// again at the new column count before EnsureVisible scrolls to the focused entry.
        /// </summary>
        private void ChangeView()
        {
            if (m_largeView)
            {
                // To small view
                m_largeView = false;
                this.viewMenuItem.Text = "Large view";

                this.UpdateColumns();
            }
            else
            {
                // To large view
                m_largeView = true;
                this.viewMenuItem.Text = "Small view";

                this.imagesList.Columns = 1;
            }

            // Need to clear existing images and reload
            foreach (FieldItemView itemView in this.imagesList.Items)
            {
                ImageFileView imageFileView = itemView as ImageFileView;

                if (imageFileView != null)
                {
                    ((ImageFileField)imageFileView.Fields[0]).Image = null;
                }
            }

            this.imagesList.ResetLayout(true);
            this.imagesList.Update();

            // Keep focus in the same place
            if (this.imagesList.FocusedItem != null)
            {
                this.imagesList.EnsureVisible(this.imagesList.FocusedItem);
            }
        }

        private void imagesList_FocusedItemChanged(object sender, ItemEventArgs args)
        {
            UpdateMenus();
        }

        /// <summary>
        /// Delete is enabled only while a picture with a file has focus, never on the add entry.
        /// </summary>
        private void UpdateMenus()
        {
            ImageFileView itemView = this.imagesList.FocusedItem as ImageFileView;

            // Update menu items
            this.deleteMenuItem.Enabled = (itemView != null && itemView.ImageFile != null);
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
            get { return this.imagesList; }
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
            get { return "RateThings - Images"; }
        }

        /// <summary>
        /// On OK, the marked files are erased and the thing's image list is rebuilt in the order
        /// shown on screen, skipping the add entry. On Cancel nothing is written, and files added
        /// during this visit are erased.
        /// </summary>
        public bool Hiding(DialogResult result)
        {
            // Save images
            if (result == DialogResult.OK && this.Thing != null)
            {
                // Delete all removed images
                foreach (ImageFile imageFile in m_removedImages)
                {
                    imageFile.SaveImage(null);
                }

                this.Thing.Images.Clear();

                foreach (FieldItemView itemView in this.imagesList.Items)
                {
                    ImageFileView imageFileView = itemView as ImageFileView;

                    if (imageFileView != null && imageFileView.ImageFile != null)
                    {
                        this.Thing.Images.Add(imageFileView.ImageFile);
                    }
                }
            }
            else
            {
                // Delete all added images
                foreach (ImageFile imageFile in m_addedImages)
                {
                    // This branch also runs on OK when Thing is null, so added files are erased
                    // then as well.
                    imageFile.SaveImage(null);
                }
            }

            // Always returns true, for OK and Cancel alike.
            return true;
        }

        public void HidingChild(IScreen child, DialogResult result)
        {
        }

        /// <summary>
        /// Runs the updates in this order so that menus and columns match the freshly built list;
        /// Momentum is reset to 0 on every showing.
        /// </summary>
        public void Showing()
        {
            this.UpdateImages();
            this.UpdateMenus();
            this.UpdateColumns();

            this.imagesList.Momentum = 0;
        }
    }
}
