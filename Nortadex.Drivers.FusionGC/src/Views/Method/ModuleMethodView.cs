/*
 * Presents a module's method settings as a user control that hands out its injector, detector and
 * column controls through view interfaces, so callers read and write values without touching
 * WinForms types. The disable-module check box controls whether the three group boxes are enabled:
 * checking it disables them and clearing it enables them. EnableDisableModule sets the same
 * enabled state from outside without changing the check box.
 */
using System.Windows.Forms;

using Persistent.Drivers.Utilities;
using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Method
{
	public partial class ModuleMethodView : UserControl, IModuleMethodView
	{
		public ModuleMethodView()
		{
			InitializeComponent();
			// Subscribed after InitializeComponent, since the check box only exists once the
			// designer code has created it.
			mDisableModuleView.ValueChanged += DisableModuleView_ValueChanged;
		}

        public ITextView InjectorTemperatureView
		{
			get
			{
				return mInjectorTemperatureView;
			}
		}

        public ITextView InjectTimeView
		{
			get
			{
				return mInjectTimeView;
			}
		}

        public ITextView BackFlushTimeView
		{
			get
			{
				return mBackFlushTimeView;
			}
		}

        public IEnumView TCDDataRateView
		{
			get
			{
				return mDataRateView;
			}
		}

        public IEnumView TCDDataRateView2
		{
			get
			{
				return mDataRateView2;
			}
		}

        public IEnumView TCDSensitivityView
		{
			get
			{
				return mSensitivityView;
			}
		}

        public ITextView ColumnPressureView
		{
			get
			{
				return mColumnPressureView;
			}
		}

        public ITableWithButtonView ColumnTemperatureProgramView
		{
			get
			{
				return mColumnTemperatureProgramView;
			}
		}

        /// <summary>
        /// The setter replaces the caption text set in the designer, so the same view can title
        /// other hardware.
        /// </summary>
        public string InjectorGroupName
		{
			get
			{
				return mInjectorGroup.Text;
			}
			set
			{
				mInjectorGroup.Text = value;
			}
		}

        public string DetectorGroupName
		{
			get
			{
				return mDetectorGroup.Text;
			}
            set
            {
                mDetectorGroup.Text = value;
            }
        }

        public string ColumnGroupName
		{
			get
			{
				return mColumnGroup.Text;
			}
            set
            {
                mColumnGroup.Text = value;
            }
        }

        public IBooleanView DisableModuleView
		{
			get
			{
				return mDisableModuleView;
			}
		}

        ///<inheritdoc/>
        public string DisplayName { get; set; }

        ///<inheritdoc/>
        public void NotifyValueTruncatedToUser(string message)
		{
			MessageBoxServer.MainServer.Show(this, message, Resource.Resources.InstrumentSetup, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

        public void EnableDisableModule(bool enableModule)
		{
			EnableDisableGroups(enableModule);
		}

        /// <summary>
        /// The disable check box sits directly on the control rather than inside any of these
        /// groups, so it stays usable and the user can always re-enable the module.
        /// </summary>
        private void EnableDisableGroups(bool enableModule)
		{
			mColumnGroup.Enabled = enableModule;
			mInjectorGroup.Enabled = enableModule;
			mDetectorGroup.Enabled = enableModule;
		}

        private void DisableModuleView_ValueChanged(object sender, BooleanValueChangedEventArgs e)
		{
			// Negated because the check box means disable: a Value of true passes false and greys
			// out all three groups.
			this.EnableDisableGroups(!e.Value);
		}
	}
}
