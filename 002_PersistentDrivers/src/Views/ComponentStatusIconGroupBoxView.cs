using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A group box whose caption is a status icon and a name: the icon shows the image of the
    /// current value, as in ComponentStatusIconView, over the top edge of the WorkingArea, as in
    /// EnableGroupBox.
    /// </summary>
    [ToolboxBitmapAttribute(typeof(GroupBox))]
    public partial class ComponentStatusIconGroupBoxView : UserControl, IEnumView
    {
        /// <summary>
        /// Holds the key last assigned through Value, and is also used as the dictionary key when
        /// the tooltip text is looked up.
        /// </summary>
        private int mCurrentItemIndex;
        private Dictionary<int, string> mItems;
        /// <summary>
        /// Position i holds the item key shown by image i, so keys map to images by enumeration
        /// order, not by their own value.
        /// </summary>
        private List<int> mIconIndexToItemIndex;
        private string mDescription;

        public ComponentStatusIconGroupBoxView()
        {
            InitializeComponent();
            // The caption is cleared because the icon and label drawn over its top edge serve as
            // the title.
            mGroupBoxView.Text = string.Empty;

            ImageList = new ImageList();
            ImageList.ColorDepth = ColorDepth.Depth32Bit;
            ImageList.ImageSize = new Size(24, 24);

            // The image order must match the order of keys passed to SetItems, because Value picks
            // an image by position in that order.
            ImageList.Images.Add(IconsResources.offline_24);
            ImageList.Images.Add(IconsResources.ready_24);
            ImageList.Images.Add(IconsResources.notready_24);
            ImageList.Images.Add(IconsResources.error_24);

            mIcon.Image = ImageList.Images[0];
        }

        public ImageList ImageList { get; set; }

        [System.ComponentModel.Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupBox WorkingArea
        {
            get
            {
                return mGroupBoxView;
            }
        }

        public void DisplayError(string text)
        {
            // has no sense for this type of component
        }

        public event EventHandler<EnumValueChangedEventArgs> EnumValueChanged;
        public event EventHandler Restore;

        /// <summary>
        /// dictionary of items, where key=icon index and value=tooltip text of icon
        /// </summary>
        public void SetItems(Dictionary<int, string> items)
        {
            mItems = items;
            mIconIndexToItemIndex = new List<int>(mItems.Count);
            foreach (KeyValuePair<int, string> pair in mItems)
            {
                mIconIndexToItemIndex.Add(pair.Key);
            }

            UpdateToolTip();
        }

        public int Value
        {
            get
            {
                return mCurrentItemIndex;
            }
            set
            {
                // The key is stored even when no entry matches it, in which case the icon keeps
                // its previous image.
                mCurrentItemIndex = value;
                if (mIconIndexToItemIndex != null)
                {
                    for (int i = 0; i < mIconIndexToItemIndex.Count; i++)
                    {
                        if (mCurrentItemIndex == mIconIndexToItemIndex[i])
                        {
                            mIcon.Image = ImageList.Images[i];
                            break;
                        }
                    }
                }

                UpdateToolTip();
            }
        }

        public string DisplayName
        {
            get
            {
                return mLabel.Text;
            }
            set
            {
                mLabel.Text = value;
            }
        }

        /// <summary>
        /// Collects the names of invalid child views; the result is valid only when none are
        /// found, and the message lists them.
        /// </summary>
        public bool IsValid(out string message)
        {
            List<string> invalidView = new List<string>();
            Helpers.FindInvalidParameters(invalidView, this, false);

            message = Helpers.FormatInvalidParametersToText(invalidView);

            return (invalidView.Count == 0);
        }

        public bool ReadOnlyState { get; set; }

        public void SetDescription(string description)
        {
            mDescription = description;
            UpdateToolTip();
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public void SetVisibility(bool visibility)
        {
            Visible = visibility;
        }

        private void UpdateToolTip()
        {
            // Until both a description and at least one item exist, no tooltip text can be built
            // and the old one is kept.
            if (mDescription == null || mItems == null || mItems.Count == 0)
            {
                return;
            }

            // With description "State" and the item "Ready" selected, the text reads "State:
            // Ready".
            string tipText = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", mDescription, mItems[mCurrentItemIndex]);
            mToolTip.SetToolTip(mLabel, tipText);
            mToolTip.SetToolTip(mIcon, tipText);
        }
    }
}
