/*
 * Main screen that lists things from the active category, or from the whole database when no
 * category is active, filtered by a verdict toggle and search text and sorted by title or a chosen
 * extra field. UpdateInfo is the single rebuild path: every handler that changes the filter, sort
 * field, category or data calls it, passing the currently focused thing so focus survives the
 * rebuild. Child screens for editing, category choice, options and about are opened through Host,
 * and HidingChild applies their results once they close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNex.SlimData;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
    public partial class SearchThingsScreen : UserControl, IScreen
    {
        #region Types

        delegate bool FilterThing( Thing thing );
        
        #endregion

        #region Fields

        /// <summary>
        /// Verdict filter state cycled by verdictButton_Click; m_special narrows the chosen verdict
        /// to special things only.
        /// </summary>
        private Verdict m_verdict;
        private bool m_special;
        /// <summary>
        /// True when the last rebuild ignored the search text because it was shorter than the
        /// minimum length; searchTextBox_TextChanged uses it to skip rebuilds while the text stays
        /// short.
        /// </summary>
        private bool m_fullList;

        #endregion

        #region Constructor, Destructor and Initialization

        public SearchThingsScreen()
        {
            InitializeComponent();

            // Each button gets exactly one field at index 0, which UpdateInfo and UpdateVerdict
            // later replace or read, so these additions must come before those calls.
            categoriesButton.View.Fields.Add( new TextControlField() );
            verdictButton.View.Fields.Add( new ImageField( ImageCache.GetClosestImage( ImageCache.NoVerdictImages, verdictButton ) ) { Alignment = ContentAlignmentEx.BottomCenter } );
            UpdateInfo( null );
            UpdateVerdict();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unknown lets every thing through; otherwise the verdict must match and, when m_special
        /// is set, the thing must also be special. For example Likes with m_special false passes
        /// every liked thing, while Likes with m_special true passes only special liked ones.
        /// </summary>
        bool VerdictFilter( Thing thing )
        {
            if ( m_verdict == Verdict.Unknown
                || ( m_verdict == thing.Verdict && ( !m_special || thing.Special ) ) )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Case-insensitive substring search over title, description and then each extra field
        /// value, stopping at the first hit; an empty search text matches everything because
        /// IndexOf returns 0 for an empty string.
        /// </summary>
        bool VerdictWithSearchFilter( Thing thing )
        {
            if ( VerdictFilter( thing ) )
            {
                if ( thing.Title.IndexOf( searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase ) != -1
                    || thing.Description.IndexOf( searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase ) != -1 )
                {
                    return true;
                }
                foreach ( ExtraField extraField in thing.ExtraFields )
                {
                    if ( extraField.Value.IndexOf( searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the category button, the sort menu and the item list from scratch, then focuses
        /// selectedThing if it is still among the matches.
        /// </summary>
        void UpdateInfo( Thing selectedThing )
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if ( Program.Settings.ActiveCategory == null )
                {
                    categoriesButton.View.Fields[ 0 ] = new TextField( "All categories" );
                }
                else
                {
                    categoriesButton.View.Fields[ 0 ] = new CategoryField( Program.Settings.ActiveCategory );
                }
                categoriesButton.Invalidate();

                // Items are cleared before the null check, so when there is no thing list the
                // screen shows an empty list.
                matchingThingsList.Items.Clear();
                UniqueItemList<Thing> things = null;
                if ( Program.Settings.ActiveCategory == null )
                    things = Program.Database.Things;
                else
                    things = Program.Settings.ActiveCategory.Things;
                if ( things != null )
                {
                    List<Thing> matchingThings = new List<Thing>();
                    FilterThing thingFilter;
                    m_fullList = searchTextBox.Text.Length < Program.Settings.MinimumSearchLength;
                    if ( m_fullList )
                        thingFilter = new FilterThing( VerdictFilter );
                    else
                        thingFilter = new FilterThing( VerdictWithSearchFilter );

                    // The sort submenu is rebuilt on every call: the title item is re-added
                    // unchecked and one item is added per distinct extra field name.
                    sortMenuItem.MenuItems.Clear();
                    titleSortFieldMenuItem.Checked = false;
                    sortMenuItem.MenuItems.Add( titleSortFieldMenuItem );
                    
                    // Names are gathered from every thing in the category, not just the matches,
                    // so the sort menu does not change while typing; the dictionary key comparison
                    // is case-sensitive, whereas the check against the saved field ignores case.
                    Dictionary<string, string> sortFields = new Dictionary<string, string>();
                    bool foundOldValue = false;
                    // Sort choices are stored per category name, with the empty key standing for
                    // all categories.
                    string sortField = Program.Settings.SortFields[ Program.Settings.ActiveCategory == null ? "" : Program.Settings.ActiveCategory.Name ];
                    foreach ( Thing thing in things )
                    {
                        foreach ( ExtraField extraField in thing.ExtraFields )
                        {
                            if ( !sortFields.ContainsKey( extraField.Name ) )
                            {
                                sortFields.Add( extraField.Name, extraField.Name );

                                MenuItem mi = new MenuItem();
                                mi.Text = extraField.Name;
                                mi.Click += new EventHandler( AnySortFieldMenuItem_Click );

                                if ( string.Compare( sortField, extraField.Name, true ) == 0 )
                                {
                                    mi.Checked = true;
                                    foundOldValue = true;
                                }

                                sortMenuItem.MenuItems.Add( mi );
                            }
                        }

                        if ( thingFilter( thing ) )
                            matchingThings.Add( thing );
                    }

                    // When the saved field matches no extra field name, it is reset to title
                    // sorting; this also happens when title sorting was already chosen, since the
                    // empty name matches no field, and that is how the title item gets checked.
                    if ( !foundOldValue )
                    {
                        Program.Settings.SortFields[ Program.Settings.ActiveCategory == null ? "" : Program.Settings.ActiveCategory.Name ] = sortField = "";
                        titleSortFieldMenuItem.Checked = true;
                    }

                    if ( string.IsNullOrEmpty( sortField ) )
                    {
                        matchingThings.Sort( delegate( Thing first, Thing second )
                        {
                            return string.Compare( first.Title, second.Title, true );
                        } );
                    }
                    else
                    {
                        // Things that have the chosen field come before those that lack it, ties
                        // and field-less pairs fall back to title order, and values compare as
                        // text, so "10" sorts before "9".
                        matchingThings.Sort( delegate( Thing first, Thing second )
                        {
                            ExtraField firstExtraField = null;
                            foreach ( ExtraField extraField in first.ExtraFields )
                            {
                                if ( string.Compare( extraField.Name, sortField, true ) == 0 )
                                {
                                    firstExtraField = extraField;
                                    break;
                                }
                            }

                            ExtraField secondExtraField = null;
                            foreach ( ExtraField extraField in second.ExtraFields )
                            {
                                if ( string.Compare( extraField.Name, sortField, true ) == 0 )
                                {
                                    secondExtraField = extraField;
                                    break;
                                }
                            }

                            if ( firstExtraField == null )
                            {
                                if ( secondExtraField == null )
                                    return string.Compare( first.Title, second.Title, true );
                                else
                                    return 1;
                            }
                            else if ( secondExtraField == null )
                            {
                                return -1;
                            }

                            int difference = string.Compare( firstExtraField.Value, secondExtraField.Value, true );
                            if ( difference == 0 )
                                return string.Compare( first.Title, second.Title, true );
                            else
                                return difference;
                        } );
                    }

                    matchingThingsList.SuspendLayout();
                    ThingItemView focusedItem = null;
                    try
                    {
                        // The trial notice is a FieldItemView rather than a ThingItemView, so the
                        // focused-item casts elsewhere yield null for it.
                        if ( Program.Settings.IsTrial )
                        {
                            matchingThingsList.Items.Add( new FieldItemView(
                                new Field[]
                                {
                                    new TextField("You are using a TRIAL version.\nYou cannot add more than 10 things."),
                                } ) );
                        }
                        foreach ( Thing thing in matchingThings )
                        {
                            ThingItemView itemView = new ThingItemView( thing );
                            matchingThingsList.Items.Add( itemView );
                            // Matching is by reference, so only the same Thing instance regains
                            // focus.
                            if ( thing == selectedThing )
                                focusedItem = itemView;
                        }
                    }
                    finally
                    {
                        matchingThingsList.ResumeLayout();
                        // When selectedThing is filtered out or null, nothing is focused and the
                        // list keeps its default scroll position.
                        if ( focusedItem != null )
                        {
                            matchingThingsList.Refresh();
                            matchingThingsList.FocusedItem = focusedItem;
                            matchingThingsList.EnsureVisible( focusedItem );
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Clicking the item that is already checked does nothing; the title item stores an empty
        /// sort field, and any other item stores its own text, which is an extra field name.
        /// </summary>
        private void AnySortFieldMenuItem_Click( object sender, EventArgs e )
        {
            MenuItem menuItem = sender as MenuItem;
            if ( !menuItem.Checked )
            {
                Program.Settings.SortFields[ Program.Settings.ActiveCategory == null ? "" : Program.Settings.ActiveCategory.Name ]
                    = ( menuItem == titleSortFieldMenuItem ) ? "" : menuItem.Text;
                ThingItemView focusedItem = matchingThingsList.FocusedItem as ThingItemView;
                UpdateInfo( focusedItem == null ? null : focusedItem.Thing );
            }
        }

        /// <summary>
        /// Shows the image for the current filter, using the favorite or lemon images when
        /// m_special is set with Likes or Dislikes, and Fields[0] is the ImageField added in the
        /// constructor.
        /// </summary>
        void UpdateVerdict()
        {
            ImageField imageField = verdictButton.View.Fields[ 0 ] as ImageField;
            switch ( m_verdict )
            {
                case Verdict.Unknown:
                    imageField.Image = ImageCache.GetClosestImage( ImageCache.NoVerdictImages, Program.Settings.BaseHeight );
                    break;

                case Verdict.Likes:
                    imageField.Image = ImageCache.GetClosestImage( m_special ? ImageCache.FavoriteImages : ImageCache.LikesImages, Program.Settings.BaseHeight );
                    break;

                case Verdict.Dislikes:
                    imageField.Image = ImageCache.GetClosestImage( m_special ? ImageCache.LemonImages : ImageCache.DislikesImages, Program.Settings.BaseHeight );
                    break;
            }
            verdictButton.Invalidate();
        }
        #endregion

        #region Event handling

        /// <summary>
        /// With a minimum length of 3, typing "a" and then "ab" leaves the full list alone, "abc"
        /// rebuilds with the search, and deleting back to "ab" rebuilds once more because
        /// m_fullList is false, which restores the full list.
        /// </summary>
        private void searchTextBox_TextChanged( object sender, EventArgs e )
        {
            if ( searchTextBox.Text.Length >= Program.Settings.MinimumSearchLength || !m_fullList )
            {
                ThingItemView focusedItem = matchingThingsList.FocusedItem as ThingItemView;
                UpdateInfo( focusedItem == null ? null : focusedItem.Thing );
            }
        }

        void addThingMenuItem_Click( object sender, EventArgs e )
        {
            // The limit counts every thing in the database, not just those in the active category.
            if ( Program.Settings.IsTrial && Program.Database.Things.Count >= 10 )
            {
                MessageBox.Show( "You are using the TRIAL version. You cannot add more than 10 things in all categories.", "Trial version", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
            }
            else
            {
                if ( Host != null )
                {
                    // The new thing is not yet in the database; HidingChild adds it only when the
                    // editor closes with OK.
                    Host.ShowScreen( new EditThingScreen( new Thing( Program.Settings.ActiveCategory, string.Empty, string.Empty, Verdict.Unknown, false, new ExtraField[ 0 ] ), true ) );
                }
            }
        }

        void categoriesButton_Click( object sender, EventArgs e )
        {
            if ( Host != null )
            {
                Host.ShowScreen( new SelectCategoryScreen( Program.Settings.ActiveCategory, true, true ) );
            }
        }

        void ratingControl_ValueChanged( object sender, EventArgs e )
        {
            ThingItemView focusedItem = matchingThingsList.FocusedItem as ThingItemView;
            UpdateInfo( focusedItem == null ? null : focusedItem.Thing );
        }

        void matchingThingsList_ItemClick( object sender, ItemEventArgs args )
        {
            ThingItemView thingView = args.Item as ThingItemView;
            if ( Host != null && thingView != null )
            {
                Host.ShowScreen( new EditThingScreen( thingView.Thing, false ) );
            }
        }

        /// <summary>
        /// A slide with a negative X offset deletes after confirmation; any other offset, including
        /// zero, opens the editor.
        /// </summary>
        void matchingThingsList_ItemSlide( object sender, ItemSlideEventArgs args )
        {
            ThingItemView thingView = args.Item as ThingItemView;
            if ( thingView != null )
            {
                if ( args.SlidingOffset.X < 0 )
                {
                    DeleteThing( thingView.Thing );
                }
                else
                {
                    if ( Host != null )
                    {
                        Host.ShowScreen( new EditThingScreen( thingView.Thing, false ) );
                    }
                }
            }
        }

        /// <summary>
        /// Each click advances the cycle Unknown, Likes, special Likes, Dislikes, special Dislikes
        /// and back to Unknown. For example Likes with m_special true becomes Dislikes with
        /// m_special false.
        /// </summary>
        void verdictButton_Click( object sender, EventArgs e )
        {
            switch ( m_verdict )
            {
                case Verdict.Unknown:
                    m_verdict = Verdict.Likes;
                    break;

                case Verdict.Likes:
                    if ( m_special )
                        m_verdict = Verdict.Dislikes;
                    m_special = !m_special;
                    break;

                default:
                    if ( m_special )
                        m_verdict = Verdict.Unknown;
                    m_special = !m_special;
                    break;
            }
            UpdateVerdict();
            ThingItemView focusedItem = matchingThingsList.FocusedItem as ThingItemView;
            UpdateInfo( focusedItem == null ? null : focusedItem.Thing );
        }

        void aboutMenuItem_Click( object sender, EventArgs e )
        {
            if ( Host != null )
            {
                Host.ShowScreen( new AboutScreen() );
            }
        }

        void exitMenuItem_Click( object sender, EventArgs e )
        {
            if ( Host != null )
            {
                // Closing the host's main form ends the screen only through Host, so nothing
                // happens while no host is set.
                Host.MainForm.Close();
            }
        }

        void deleteThingMenuItem_Click( object sender, EventArgs e )
        {
            ThingItemView focusedItem = matchingThingsList.FocusedItem as ThingItemView;
            if ( focusedItem != null )
            {
                DeleteThing( focusedItem.Thing );
            }
        }

        void optionsMenuItem_Click( object sender, EventArgs e )
        {
            if ( Host != null )
            {
                Host.ShowScreen( new OptionsScreen() );
            }
        }
        #endregion

        /// <summary>
        /// Reads thing.Category.Name for the prompt, so the thing needs a category, and after a
        /// confirmed delete the list is rebuilt with nothing focused.
        /// </summary>
        private void DeleteThing( Thing thing )
        {
            if ( MessageBox.Show( string.Format( "Do you really want to delete the entry named '{0}' under the '{1}' category?", thing.Title, thing.Category.Name ), "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 ) == System.Windows.Forms.DialogResult.Yes )
            {
                Program.Database.Remove( thing );
                UpdateInfo( null );
            }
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
            get { return searchTextBox; }
        }

        public IScreenHost Host
        {
            get;
            set;
        }

        public System.Windows.Forms.MainMenu Menu
        {
            get { return mainMenu; }
        }

        public string Title
        {
            get { return "RateThings"; }
        }

        public bool Hiding( DialogResult result )
        {
            return true;
        }

        /// <summary>
        /// Called when a child screen closes; only the editor and category screens are handled, and
        /// non-OK results matter only for a cancelled new thing.
        /// </summary>
        public void HidingChild( IScreen child, DialogResult result )
        {
            EditThingScreen editThingScreen = child as EditThingScreen;
            if ( result == DialogResult.OK )
            {
                if ( editThingScreen != null )
                {
                    if ( editThingScreen.IsNew )
                        Program.Database.Things.Add( editThingScreen.Thing );
                    // While all categories are shown the view stays unfiltered; otherwise it
                    // follows the saved thing into its category, which may have changed in the
                    // editor.
                    if ( Program.Settings.ActiveCategory != null )
                        Program.Settings.ActiveCategory = editThingScreen.Thing.Category;

                    // If the saved thing would be hidden by the current text or verdict, both
                    // filters are reset so it shows and can be focused. Text below the minimum
                    // length hides nothing.
                    if ( !( searchTextBox.Text.Length < Program.Settings.MinimumSearchLength ? VerdictFilter( editThingScreen.Thing ) : VerdictWithSearchFilter( editThingScreen.Thing ) ) )
                    {
                        searchTextBox.Text = string.Empty;
                        m_verdict = Verdict.Unknown;
                        m_special = false;
                        UpdateVerdict();
                    }

                    // Passing the saved thing makes the rebuild focus and scroll to it.
                    UpdateInfo( editThingScreen.Thing );
                }
                else
                {
                    SelectCategoryScreen selectCategoryScreen = child as SelectCategoryScreen;
                    if ( selectCategoryScreen != null )
                    {
                        // A null selection switches back to showing all categories.
                        Program.Settings.ActiveCategory = selectCategoryScreen.SelectedCategory;
                        ThingItemView focusedItem = matchingThingsList.FocusedItem as ThingItemView;
                        UpdateInfo( focusedItem == null ? null : focusedItem.Thing );
                    }
                }
            }
            else
            {
                // A cancelled new thing was never added to the database, and its category
                // reference is cleared here.
                if ( editThingScreen != null && editThingScreen.IsNew )
                    editThingScreen.Thing.Category = null;
            }
        }

        public void Showing()
        {
        }

        #endregion
    }
}
