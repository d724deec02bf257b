/*
 * Provides the screen for editing one Thing's title, category, verdict, images, description and
 * extra fields. Title, category, verdict and list edits stay in the controls and in m_verdict and
 * m_special, and are written back into Thing only when Hiding runs with OK and the input is valid.
 * Showing fills the controls through UpdateInfo. Clicks open child screens through Host, and
 * HidingChild applies their OK results. The category currently chosen lives in
 * categoriesButton.View.Fields[0]: it is a CategoryField when a category is set and a TextField
 * otherwise. Images are the exception, because ThingImagesScreen and HidingChild change the Thing
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
   public partial class EditThingScreen : UserControl, IScreen
   {
      #region Data Members

      /// <summary>
      /// Working copy of the verdict. verdictButton_Click cycles it, and it is copied to
      /// Thing.Verdict only in Hiding on OK.
      /// </summary>
      Verdict m_verdict;
      /// <summary>
      /// Paired with m_verdict, this picks the favorite or lemon images instead of the plain like
      /// and dislike images.
      /// </summary>
      bool m_special;
      /// <summary>
      /// The list item handed to EditExtraFieldScreen, so that HidingChild knows which view
      /// receives the returned value.
      /// </summary>
      FieldItemView m_editingView;

      #endregion
      
      #region Construction

      /// <summary>
      /// Each button's view gets exactly one field here, and later code replaces Fields[0] in
      /// place, so that slot must exist before any update runs.
      /// </summary>
      public EditThingScreen()
      {
         InitializeComponent();

         categoriesButton.View.Fields.Add(new TextControlField());
         imagesButton.View.Fields.Add(new ImageField(
            ImageCache.GetClosestImage(ImageCache.CameraImages, imagesButton))
               { Alignment = ContentAlignmentEx.Center });
         verdictButton.View.Fields.Add(new ImageField(
            ImageCache.GetClosestImage(ImageCache.NoVerdictImages, verdictButton))
               { Alignment = ContentAlignmentEx.Center });
      }
      /// <summary>
      /// Verdict and Special are copied, not read live, so cycling the verdict button leaves the
      /// Thing untouched until the edit is accepted.
      /// </summary>
      public EditThingScreen(Thing thing, bool isNew)
         : this()
      {
         // The parameterless constructor leaves Thing null, which is why UpdateInfo and
         // UpdateExtraFields return early when Thing is null.
         if (thing == null)
            throw new ArgumentNullException("thing");

         Thing = thing;
         IsNew = isNew;

         m_verdict = thing.Verdict;
         m_special = thing.Special;
      }

      #endregion

      #region Properties

      /// <summary>
      /// Public read, private write. Hiding can switch this to true.
      /// </summary>
      public bool IsNew
      {
         get;
         private set;
      }
      public Thing Thing
      {
         get;
         private set;
      }

      #endregion

      #region Update

      /// <summary>
      /// Refreshes every control from Thing, not from working state, so the category, title and
      /// list all reflect the stored values.
      /// </summary>
      void UpdateInfo()
      {
         if (Thing == null)
            return;

         UpdateImage();
         UpdateVerdict();

         // A TextField in this slot counts as no category in UpdateMenus and Hiding, because both
         // test for a CategoryField.
         if (Thing.Category == null)
            categoriesButton.View.Fields[0] = new TextField("No category selected");
         else
            categoriesButton.View.Fields[0] = new CategoryField(Thing.Category);

         // Changing Text raises titleTextBox_TextChanged, which recomputes whether Done is
         // enabled.
         titleTextBox.Text = Thing.Title;
         
         UpdateExtraFields(true);
      }
      /// <summary>
      /// Rebuilds the list in this order: the description first, then one view per template of the
      /// category in template order, then leftover views still worth keeping, then, when
      /// includeThing is true, the Thing's fields that no template claimed. Existing views are
      /// reused, so edits made in this session survive a category change.
      /// </summary>
      void UpdateExtraFields(bool includeThing)
      {
         if (Thing == null)
            return;

         // Get the original fields and keep a full list of fields we're going
         // to remove. As we add fields we remove from this list...

         var removals = new List<FieldItemView>();
         // The current items are copied before Clear so their views, and the edits in them, can be
         // reused.
         foreach (FieldItemView field in extraFieldList.Items)
            removals.Add(field);

         // Rebuild the list of extra fields
         // - Keep the currently selected category and modify its fields
         // - Update existing fields by removing stale fields from the removal
         //   list as we process them
         // - The category fields as such always take precedence and we avoid
         //   duplicates that way

         extraFieldList.Items.Clear();

         // A description view is reused only from the first slot, which is where every rebuild
         // puts it. When the list is empty, a new one is made from Thing.Description.
         DescriptionView descriptionView = removals.Count == 0 ? null : removals[0] as DescriptionView;
         if (descriptionView == null)
            descriptionView = new DescriptionView(Thing.Description);
         else
            removals.Remove(descriptionView);

         extraFieldList.Items.Add(descriptionView);

         // A copy, so fields claimed by templates can be struck off without changing
         // Thing.ExtraFields.
         var thingFields = new List<ExtraField>(Thing.ExtraFields);

         Category category = (includeThing) ? Thing.Category : null;
         // When includeThing is false and the button holds no CategoryField, category stays null.
         // No template views are built, and every old view goes through the leftover filter.
         if (includeThing == false && categoriesButton.View.Fields[0] is CategoryField)
            category = ((CategoryField)categoriesButton.View.Fields[0]).Category;

         if (category != null)
         {
            foreach (ExtraFieldTemplate extraFieldTemplate in category.ExtraFieldTemplates)
            {
               // The first match compares the stored ExtraField's Template, not the view's
               // ExtraFieldTemplate property. A view unbound by an earlier rebuild can therefore
               // still find its template again.
               ExtraFieldView extraFieldView = (ExtraFieldView)removals.Find(
                  view =>
                  {
                     ExtraFieldView v = view as ExtraFieldView;
                     
                     return v != null &&
                        v.ExtraField.Template != null &&
                        v.ExtraField.Template == extraFieldTemplate;
                  });
               if (extraFieldView != null)
               {
                  extraFieldView.ExtraFieldTemplate = extraFieldTemplate;
                  removals.Remove(extraFieldView);
               }
               else
               {
                  // The second match compares the field name with the template label, ignoring
                  // case. An existing field named "price" would bind to a template labelled
                  // "Price".
                  extraFieldView = (ExtraFieldView)removals.Find(
                     view =>
                     {
                        ExtraFieldView v = view as ExtraFieldView;

                        return v != null &&
                           string.Compare(v.ExtraField.Name, extraFieldTemplate.Label, true) == 0;
                     });
                  if (extraFieldView != null)
                  {
                     extraFieldView.ExtraFieldTemplate = extraFieldTemplate;
                     removals.Remove(extraFieldView);
                  }
                  else
                  {
                     // The third source, used only on a full rebuild, is the Thing's own field for
                     // this template. It is removed from thingFields so it is not added again at
                     // the end. Failing that, a new field starts at the template's default value.
                     ExtraField extraField = null;
                     if (includeThing)
                        extraField = thingFields.Find(
                           field => field.Template == extraFieldTemplate);
                     if (extraField != null)
                        thingFields.Remove(extraField);
                     else
                        extraField = new ExtraField(extraFieldTemplate, extraFieldTemplate.DefaultValue);

                     extraFieldView = new ExtraFieldView(extraField, extraFieldTemplate);
                  }
               }

               extraFieldList.Items.Add(extraFieldView);
            }
         }

         // Unclaimed views survive only with a non-empty value that is either unbound or different
         // from its template's default, compared case-sensitively. For example, with default "0",
         // the value "0" is dropped and "5" is kept. Kept views become unbound.
         foreach (FieldItemView fieldView in removals)
         {
            ExtraFieldView extraFieldView = fieldView as ExtraFieldView;
            if (extraFieldView != null && !String.IsNullOrEmpty(extraFieldView.Value))
            {
               if (extraFieldView.ExtraFieldTemplate == null || String.Compare(
                  extraFieldView.Value, extraFieldView.ExtraFieldTemplate.DefaultValue) != 0)
               {
                  extraFieldView.ExtraFieldTemplate = null;
                  extraFieldList.Items.Add(extraFieldView);
               }
            }
         }

         // Stored fields that no template claimed are added as unbound views whatever their value.
         if (includeThing)
         {
            foreach (ExtraField extraField in thingFields)
               extraFieldList.Items.Add(new ExtraFieldView(extraField, null));
         }

         // Focusing the description makes it the default target of the Clear field menu.
         extraFieldList.FocusedItem = descriptionView;
      }
      /// <summary>
      /// Done is enabled only with a non-empty title and a CategoryField. Hiding enforces the same
      /// rule again.
      /// </summary>
      void UpdateMenus()
      {
         acceptMenuItem.Enabled =
            titleTextBox.Text.Length > 0 &&
            categoriesButton.View.Fields[0] is CategoryField;
      }
      /// <summary>
      /// Shows the first image when there is one, otherwise the camera placeholder, then calls
      /// Invalidate to request a repaint of the new field.
      /// </summary>
      void UpdateImage()
      {
         if (Thing == null || Thing.Images.Count == 0)
            imagesButton.View.Fields[0] = new ImageField(
               ImageCache.GetClosestImage(ImageCache.CameraImages, imagesButton))
                  { Alignment = ContentAlignmentEx.Center };
         else
            imagesButton.View.Fields[0] = new ImageFileField(Thing.Images[0])
               { Alignment = ContentAlignmentEx.Center };

         imagesButton.Invalidate();
      }
      /// <summary>
      /// This relies on Fields[0] being the ImageField put there by the constructor. A verdict
      /// value not listed here leaves the image unchanged.
      /// </summary>
      void UpdateVerdict()
      {
         ImageField imageField = verdictButton.View.Fields[0] as ImageField;

         switch (m_verdict)
         {
            case Verdict.Unknown:   
               imageField.Image = ImageCache.GetClosestImage(
                  ImageCache.NoVerdictImages, verdictButton);
               break;
            case Verdict.Likes:  
               imageField.Image = ImageCache.GetClosestImage(
                  m_special ? ImageCache.FavoriteImages : ImageCache.LikesImages, verdictButton);
               break;
            case Verdict.Dislikes:  
               imageField.Image = ImageCache.GetClosestImage(
                  m_special ? ImageCache.LemonImages : ImageCache.DislikesImages, verdictButton);
               break;
         }

         verdictButton.Invalidate();
      }

      #endregion

      #region Events

      private void acceptMenuItem_Click(object sender, EventArgs e)
      {
         if (Host != null)
            Host.HideScreen(DialogResult.OK);
      }
      private void cancelMenuItem_Click(object sender, EventArgs e)
      {
         if (Host != null)
            Host.HideScreen(DialogResult.Cancel);
      }
      /// <summary>
      /// Does nothing when the list has no focused item.
      /// </summary>
      private void clearFieldMenuItem_Click(object sender, EventArgs e)
      {
         if (extraFieldList.FocusedItem != null)
            ClearField(extraFieldList.FocusedItem);
      }
      /// <summary>
      /// Passes the current selection, or null when there is none, so the category picker can start
      /// from it.
      /// </summary>
      private void categoriesButton_Click(object sender, EventArgs e)
      {
         if (Host != null)
         {
            CategoryField categoryField = categoriesButton.View.Fields[0] as CategoryField;
            Host.ShowScreen(new SelectCategoryScreen(
               categoryField == null ? null : categoryField.Category, false, true));
         }
      }
      private void titleTextBox_TextChanged(object sender, EventArgs e)
      {
         UpdateMenus();
      }
      /// <summary>
      /// Cycle from a plain state: Unknown, Likes, Likes with special, Dislikes, Dislikes with
      /// special, then back to Unknown without special. Starting from Unknown with special set goes
      /// straight to Likes with special, because that branch leaves m_special alone.
      /// </summary>
      private void verdictButton_Click(object sender, EventArgs e)
      {
         if (m_verdict == Verdict.Unknown)
            m_verdict = Verdict.Likes;
         else if (m_verdict == Verdict.Likes)
         {
            if (m_special)
               m_verdict = Verdict.Dislikes;

            m_special = !m_special;
         }
         else
         {
            if (m_special)
               m_verdict = Verdict.Unknown;

            m_special = !m_special;
         }

         UpdateVerdict();
      }
      private void extraFieldList_ItemClick(object sender, ItemEventArgs args)
      {
         if (Host != null)
         {
            m_editingView = args.Item as FieldItemView;
            Host.ShowScreen(new EditExtraFieldScreen(m_editingView));
         }
      }
      /// <summary>
      /// Only a slide with a negative X offset clears the item. Any other slide is ignored.
      /// </summary>
      private void extraFieldList_ItemSlide(object sender, ItemSlideEventArgs args)
      {
         if (args.SlidingOffset.X < 0)
         {
            ClearField(args.Item);
         }
      }
      /// <summary>
      /// The Thing itself is passed, so image changes apply to it at once, whether or not Done is
      /// later chosen.
      /// </summary>
      private void imagesButton_Click(object sender, EventArgs e)
      {
         if (Host != null)
            Host.ShowScreen(new ThingImagesScreen(Thing));
      }
      #endregion

      #region Implementation

      /// <summary>
      /// An unbound extra field is removed from the list after confirmation. A bound field or the
      /// description is only emptied. Both actions need a Yes answer.
      /// </summary>
      void ClearField(ItemView view)
      {
         DescriptionView descriptionView = view as DescriptionView;
         ExtraFieldView extraFieldView = view as ExtraFieldView;
         if (extraFieldView != null && extraFieldView.ExtraFieldTemplate == null)
         {
            // The field is not bound to a template so just remove it...

            if (MessageBox.Show(String.Format(
               "Do you really want to remove the unbound '{0}' field?", extraFieldView.ExtraField.Name),
               "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
               MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
               extraFieldList.Items.Remove(extraFieldView);
            }
         }
         else
         {
            // The field is bound to a template so just clear the text...

            if (MessageBox.Show(String.Format(
               "Do you really want to clear the '{0}' field?", extraFieldView == null ? "Description" : extraFieldView.ExtraFieldTemplate.Label),
               "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
               MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
               if (descriptionView != null)
                  descriptionView.Description = String.Empty;
               else if (extraFieldView != null)
                  extraFieldView.Value = String.Empty;

               // The view is repainted because only its data changed, not the list.
               view.Invalidate();
            }
         }
      }
      #endregion
      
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
         get { return titleTextBox; }
      }
      /// <summary>
      /// Set from outside. Every handler checks it for null before opening or closing screens.
      /// </summary>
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
         get { return "RateThings - Edit"; }
      }
      /// <summary>
      /// For OK with a missing title or category, this warns and returns false. Otherwise it
      /// returns true. Cancel returns true without touching the Thing.
      /// </summary>
      public bool Hiding(DialogResult result)
      {
         if (result == DialogResult.OK)
         {
            CategoryField categoryField = categoriesButton.View.Fields[0] as CategoryField;
            if (titleTextBox.TextLength == 0 || categoryField == null)
            {
               MessageBox.Show("Incomplete information. You must at least enter a title and select a category.",
                  "Cannot continue", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                  MessageBoxDefaultButton.Button1);
               return false;
            }

            // IsNew is switched to true when the Thing being edited had a category that is no
            // longer in Program.Database.Categories.
            if (!IsNew && Thing.Category != null && !Program.Database.Categories.Contains(Thing.Category))
            {
               // We're editing and the original category was removed...
               IsNew = true;
            }

            Thing.Title = titleTextBox.Text;
            Thing.Category = categoryField.Category;
            Thing.Verdict = m_verdict;
            Thing.Special = m_special;

            // Thing.ExtraFields is rebuilt in list order. Bound fields are kept even when empty,
            // unbound ones only when they have a value. The cast assumes every non-extra item is a
            // DescriptionView.
            Thing.ExtraFields.Clear();
            foreach (FieldItemView view in extraFieldList.Items)
            {
               ExtraFieldView extraFieldView = view as ExtraFieldView;
               if (extraFieldView == null)
               {
                  Thing.Description = ((DescriptionView)view).Description;
               }
               else if (extraFieldView.ExtraFieldTemplate != null ||
                  !String.IsNullOrEmpty(extraFieldView.Value))
               {
                  // The view's ExtraField objects are updated in place, and some of them may
                  // already belong to the Thing.
                  extraFieldView.ExtraField.Value = extraFieldView.Value;
                  extraFieldView.ExtraField.Template = extraFieldView.ExtraFieldTemplate;

                  Thing.ExtraFields.Add(extraFieldView.ExtraField);
               }
            }
         }
         return true;
      }
      /// <summary>
      /// Acts only on OK, choosing the action by child type. Any other child is treated as the
      /// images screen.
      /// </summary>
      public void HidingChild(IScreen child, DialogResult result)
      {
         if (result == DialogResult.OK)
         {
            SelectCategoryScreen selectCategoryScreen = child as SelectCategoryScreen;
            EditExtraFieldScreen editExtraFieldScreen = child as EditExtraFieldScreen;
            if (selectCategoryScreen != null)
            {
               if (selectCategoryScreen.SelectedCategory == null)
                  categoriesButton.View.Fields[0] = new TextField("No category selected");
               else
                  categoriesButton.View.Fields[0] = new CategoryField(
                     selectCategoryScreen.SelectedCategory);

               // A rebuild with false keeps the edited views and rebinds them to the new
               // category's templates instead of reloading from Thing.
               UpdateExtraFields(false);
               UpdateMenus();
            }
            else if (editExtraFieldScreen != null)
            {
               DescriptionView descriptionView = m_editingView as DescriptionView;
               if (descriptionView != null)
                  descriptionView.Description = editExtraFieldScreen.Value;
               else
               {
                  ExtraFieldView extraFieldView = m_editingView as ExtraFieldView;
                  if (extraFieldView != null)
                     extraFieldView.Value = editExtraFieldScreen.Value;
               }

               // Repaints the edited item, forgets it, and lays the list out again.
               m_editingView.Invalidate();
               m_editingView = null;
               extraFieldList.ResetLayout(true);
               extraFieldList.Focus();
            }
            else
            {
               // With no images left, the stored small image is deleted. Otherwise it is
               // regenerated from the first image at SmallImageSize, and the ImageFile is created
               // first if it is missing.
               if (Thing.Images.Count == 0)
               {
                  if (Thing.SmallImage != null)
                  {
                     Thing.SmallImage.DeleteImage();
                     Thing.SmallImage = null;
                  }
               }
               else
               {
                  if (Thing.SmallImage == null)
                     Thing.SmallImage = new ImageFile();

                  Image image = Thing.Images[0].LoadImage(Thing.SmallImageSize);
                  Thing.SmallImage.SaveImage(image);
               }

               UpdateImage();
            }
         }
      }
      /// <summary>
      /// Runs once, when the screen is first shown, so UpdateExtraFields(true) builds from the
      /// Thing and finds the list empty.
      /// </summary>
      public void Showing()
      {
         // Fills the controls from the Thing, then sets whether Done is enabled.
         UpdateInfo();
         UpdateMenus();
      }


      #endregion
   }
}
