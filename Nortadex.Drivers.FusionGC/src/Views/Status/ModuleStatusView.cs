/*
 * Shows a module's live status as a read-only user control whose flow manifold heater, injector,
 * column and TCD readings are handed out through view interfaces for a caller to fill. The
 * constructor replaces the designer's label texts with resource strings and reloads the status
 * group's icon list. IsVisible maps directly onto the control's Visible property.
 */
using System.Drawing;
using System.Windows.Forms;

using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Status
{
	/// <summary>
	/// Summary description for ModuleStatusView.
	/// </summary>
	public partial class ModuleStatusView : UserControl, IModuleStatusView
	{
		#region " Constructor/Destructor "

		public ModuleStatusView()
		{ 
			InitializeComponent();
			// Overwrites the fixed English label texts from the designer with resource strings.
			mFlowManifoldHeaterLabel.Text = Resource.Resources.FlowManifoldHeater;
			mTCDTemperatureLabel.Text = Resource.Resources.TCDTemperature;
			mExternalColumnTemperatureLabel.Text = Resource.Resources.ExternalColumnTemperature;

            // The list is cleared before adding, so positions 0 to 4 hold exactly the offline,
            // ready, not ready, error and running images in that order; reordering this array
            // changes which image sits at each index.
            var imageListItems = mModuleStatusGroup.ImageList.Images;
            imageListItems.Clear();
            imageListItems.AddRange(new Image[] { 
            Persistent.Drivers.Views.IconsResources.offline_24,
            Persistent.Drivers.Views.IconsResources.ready_24,
            Persistent.Drivers.Views.IconsResources.notready_24,
            Persistent.Drivers.Views.IconsResources.error_24,
            Persistent.Drivers.Views.IconsResources.running_24
            });
        }

        #endregion

        #region " Public properties "

        ///<inheritdoc/>
        public ITextView FlowManifoldHeaterView
		{
			get
			{
				return mFlowManifoldHeaterView;
			}
		}

        ///<inheritdoc/>
        public ISetPointActualView InjectorTemperatureView
		{
			get
			{
				return mInjectorTemperatureView;
			}
		}

        ///<inheritdoc/>
        public ITextView ExternalColumnTemperatureView
		{
			get
			{
				return mExternalColumnTemperature;
			}
		}

        ///<inheritdoc/>
        public ITextView TCDTemperatureView
		{
			get
			{
				return mTCDTemperature;
			}
		}

        ///<inheritdoc/>
        public ISetPointActualView ColumnTemperatureView
		{
			get
			{
				return mColumnTemperatureView;
			}
		}

        ///<inheritdoc/>
        public ISetPointActualView ColumnHeadPressureView
		{
			get
			{
				return mColumnHeadPressureView;
			}
		}

        ///<inheritdoc/>
        public IEnumView ModuleStatusHeaderIcon
        {
            get
            {
                // Returns the group box itself, whose integer Value starts at zero in the designer
                // and is exposed here as the header icon's enum value.
                return mModuleStatusGroup;
            }
        }

        ///<inheritdoc/>
        public bool IsVisible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }
        #endregion
    }
}
