using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Utilities;
using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Status
{
    public partial class StatusView : UserControl, IStatusView
    {
        /// <summary>
        /// Kept behind an interface so tests can inject a launcher instead of opening real help.
        /// </summary>
        private IHelpLauncher mHelpLauncher;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusView"/> class.
        /// </summary>
        public StatusView()
            : this(new HelpLauncher())
        {
        }

        /// <summary>
        /// Called directly with a stub launcher in tests; the parameterless constructor supplies
        /// the real one.
        /// </summary>
        public StatusView(IHelpLauncher helpLauncher)
        {
            // UI uses DevX, which fails to correctly internationalize; here we add a workaround
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Assigned before InitializeComponent so help is available as soon as controls exist.
            mHelpLauncher = helpLauncher;
            InitializeComponent();

            // Overrides the designer's fixed "Instrument" caption with the localized resource.
            mInstrumentStatus.DisplayName = Resources.Instrument;
            // The designer list is cleared so only the icons added below remain, in a known order.
            ImageList.ImageCollection icons = mInstrumentStatus.ImageList.Images;
            icons.Clear();

            // The status group icon picks an image by index, so this order must stay offline,
            // ready, not ready, error, running; reordering shows the wrong icon for each state.
            icons.AddRange(
                new Image[]
                {
                    IconsResources.offline_24,
                    IconsResources.ready_24,
                    IconsResources.notready_24,
                    IconsResources.error_24,
                    IconsResources.running_24,
                });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the module A status views.
        /// </summary>
        /// <value>The module status views.</value>
        public IModuleStatusView ModuleAStatusView
        {
            get { return mModuleAStatusView; }
        }

        /// <summary>
        /// Gets the module B status views.
        /// </summary>
        /// <value>The module status views.</value>
        public IModuleStatusView ModuleBStatusView
        {
            get { return mModuleBStatusView; }
        }

        /// <summary>
        /// Gets the module C status views.
        /// </summary>
        /// <value>The module status views.</value>
        public IModuleStatusView ModuleCStatusView
        {
            get { return mModuleCStatusView; }
        }

        /// <summary>
        /// Gets the module D status views.
        /// </summary>
        /// <value>The module status views.</value>
        public IModuleStatusView ModuleDStatusView
        {
            get { return mModuleDStatusView; }
        }

        /// <summary>
        /// Gets the communication state view.
        /// </summary>
        /// <value>The communication state view.</value>
        public ITextView CommunicationStateView
        {
            get { return mCommunicationStateView; }
        }

        /// <summary>
        /// Gets the injector temperature view.
        /// </summary>
        /// <value>The injector temperature view.</value>
        public ISetPointActualView InletTemperatureView
        {
            get { return mInletTemperatureView; }
        }

        /// <summary>
        /// Gets the run time view.
        /// </summary>
        /// <value>The run time view.</value>
        public ISetPointActualView RuntimeView
        {
            get { return mRuntimeView; }
        }

        /// <summary>
        /// Gets the instrument status group icon.
        /// </summary>
        /// <value>The instrument status group icon.</value>
        public IEnumView StatusGroupIcon
        {
            get { return mInstrumentStatus; }
        }

        /// <summary>
        /// Gets the status view.
        /// </summary>
        /// <value>The status view.</value>
        public ITextView ConsolidatedStatusView
        {
            get { return mStatusView; }
        }

        #endregion

        /// <summary>
        /// Opens the help topic for this view; "3" is the identifier passed to the launcher.
        /// </summary>
        public void ShowHelp()
        {
            mHelpLauncher.ShowHelp(this, HelpLauncher.StatusPageTopicId);
        }

    }
}
