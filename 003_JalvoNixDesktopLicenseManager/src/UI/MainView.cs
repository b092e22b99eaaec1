/*
 * Hosts the main license-manager window and the option object that picks its display mode. The
 * constructor registers the form globally, creates its view model and minimizes it for non-normal
 * modes. The framework hooks then link the view model to the embedded container list, bind menu
 * items and toolbar buttons to its async actions, and mirror its Can* flags and current license
 * into control state and the status bar. On first load the form sets and logs its title, runs a
 * mode-dependent container update or synchronization, and closes itself afterwards when the mode
 * is not Normal.
 */
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.UI.ContainerList;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI
{
    /// <summary>
    /// Immutable start option for MainView. The display mode cannot change after construction.
    /// </summary>
    public class MainViewConfig
    {
        #region Constructors

        public MainViewConfig(DisplayMode displayMode = DisplayMode.Normal)
        {
            DisplayMode = displayMode;
        }

        #endregion

        #region Properties

        public DisplayMode DisplayMode { get; }

        #endregion
    }

    public class MainView : MvvmForm
    {
        #region Fields

        /// <summary>
        /// Never null after construction, because the constructor substitutes a Normal config for a
        /// null argument.
        /// </summary>
        private readonly MainViewConfig _config;

        #endregion

        #region Constructors

        /// <summary>
        /// Registers itself before anything else runs, and sets the minimized state before
        /// InitializeComponent builds the controls.
        /// </summary>
        public MainView(MainViewConfig config = null)
        {
            Program.Services.MainView = this;

            ViewModel = MvvmUtils.CreateViewModel<MainViewModel>();
            _config = config ?? new MainViewConfig(DisplayMode.Normal);

            InitializeVisibility();
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created once in the constructor. Its ContainerList stays null until InitializeViewModel
        /// links it.
        /// </summary>
        internal MainViewModel ViewModel { get; }

        #endregion

        #region Members

        #region InitializeVisibility

        private void InitializeVisibility()
        {
            // Any mode other than Normal starts the window minimized.
            if (IsHidden())
                WindowState = FormWindowState.Minimized;
        }
        #endregion

        #region InitializeViewModel

        protected override void InitializeViewModel()
        {
            base.InitializeViewModel();
            // Shares the list control's own view model, so actions and flags read through
            // ViewModel.ContainerList act on the list the user sees. SubscribeEvents dereferences
            // it immediately, so it must be set first.
            ViewModel.ContainerList = containerListView1.ViewModel;
        }
        #endregion

        #region InitializeBindings

        protected override void InitializeBindings()
        {
            base.InitializeBindings();

            // Each lambda reads ViewModel.ContainerList when clicked, not when bound. Menu items
            // and toolbar buttons for the same action call the same async method.
            MvvmUtils.BindClick(refreshToolStripMenuItem, () => ViewModel.ContainerList.UpdateContainersOrShowErrorAsync());

            MvvmUtils.BindClick(synchronizeContainerToolStripMenuItem, () => ViewModel.ContainerList.SynchronizeContainersOrShowErrorAsync());
            MvvmUtils.BindClick(synchronizeContainerButton, () => ViewModel.ContainerList.SynchronizeContainersOrShowErrorAsync());

            MvvmUtils.BindClick(deleteExpiredLicensesToolStripMenuItem, () => ViewModel.ContainerList.DeleteExpiredLicensesOrShowErrorAsync());

            MvvmUtils.BindClick(activateLicenseToolStripMenuItem, () => ViewModel.ContainerList.ActivateLicenseOrShowErrorAsync());
            MvvmUtils.BindClick(activateLicenseButton, () => ViewModel.ContainerList.ActivateLicenseOrShowErrorAsync());

            MvvmUtils.BindClick(deactivateLicenseToolStripMenuItem, () => ViewModel.ContainerList.DeactivateLicenseOrShowErrorAsync());
            MvvmUtils.BindClick(deactivateLicenseButton, () => ViewModel.ContainerList.DeactivateLicenseOrShowErrorAsync());

            MvvmUtils.BindClick(borrowLicenseToolStripMenuItem, () => ViewModel.ContainerList.BorrowLicenseOrShowErrorAsync());
            MvvmUtils.BindClick(borrowLicenseButton, () => ViewModel.ContainerList.BorrowLicenseOrShowErrorAsync());

            MvvmUtils.BindClick(returnLicenseToolStripMenuItem, () => ViewModel.ContainerList.ReturnLicenseOrShowErrorAsync());
            MvvmUtils.BindClick(returnLicenseButton, () => ViewModel.ContainerList.ReturnLicenseOrShowErrorAsync());
        }
        #endregion

        #region SubscribeEvents
        protected override void SubscribeEvents()
        {
            base.SubscribeEvents();

            exitToolStripMenuItem.Click += (s, e) => Close();
            // Shows the window title, which UpdateText sets to the product name and version on
            // first load.
            aboutToolStripMenuItem.Click += (s, e) => UIHelper.ShowInformation(Text);

            ViewModel.ContainerList.PropertyChanged += ContainerList_PropertyChanged;
        }

        /// <summary>
        /// Maps the list view model's property-change names to the Enabled state of the matching
        /// toolbar button and menu item pair. Names not listed here are ignored.
        /// </summary>
        private void ContainerList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ContainerListViewModel.CanRefresh):
                    bool canSynchronize = ViewModel.ContainerList.CanSynchronize;
                    synchronizeContainerButton.Enabled = canSynchronize;
                    synchronizeContainerToolStripMenuItem.Enabled = canSynchronize;
                    break;

                case nameof(ContainerListViewModel.CanDeleteExpiredLicenses):
                    bool canDeleteExpiredLicenses = ViewModel.ContainerList.CanSynchronize;
                    deleteExpiredLicensesToolStripMenuItem.Enabled = canDeleteExpiredLicenses;
                    break;

                // Each flag is read fresh from the view model when its change arrives, so the
                // event carries only the name, not the value.
                case nameof(ContainerListViewModel.CanActivateLicense):
                    bool canActivateLicense = ViewModel.ContainerList.CanActivateLicense;
                    activateLicenseButton.Enabled = canActivateLicense;
                    activateLicenseToolStripMenuItem.Enabled = canActivateLicense;
                    break;

                case nameof(ContainerListViewModel.CanDeactivateLicense):
                    bool canDeactivateLicense = ViewModel.ContainerList.CanDeactivateLicense;
                    deactivateLicenseButton.Enabled = canDeactivateLicense;
                    deactivateLicenseToolStripMenuItem.Enabled = canDeactivateLicense;
                    break;

                case nameof(ContainerListViewModel.CanBorrowLicense):
                    bool canBorrowLicense = ViewModel.ContainerList.CanBorrowLicense;
                    borrowLicenseButton.Enabled = canBorrowLicense;
                    borrowLicenseToolStripMenuItem.Enabled = canBorrowLicense;
                    break;

                case nameof(ContainerListViewModel.CanReturnLicense):
                    bool canReturnLicense = ViewModel.ContainerList.CanReturnLicense;
                    returnLicenseButton.Enabled = canReturnLicense;
                    returnLicenseToolStripMenuItem.Enabled = canReturnLicense;
                    break;

                // A change of the current license only updates the status bar text.
                case nameof(ContainerListViewModel.CurrentLicense):
                    UpdateStatus();
                    break;
            }
        }
        #endregion

        #region OnFirstLoaded
        /// <summary>
        /// Async void: the caller does not wait for the synchronization below. Startup logging and
        /// the title are set before the first await.
        /// </summary>
        protected override async void OnFirstLoaded()
        {
            Program.Services.Log.AppendLine($"*** Gestartet am {Program.Now} ***");
            base.OnFirstLoaded();

            UpdateText();
            Program.Services.Log.AppendLine(Text);
            // Enum.GetName gives null for an undefined value, so the log line then ends after the
            // label.
            Program.Services.Log.AppendLine("Display-Mode: " + Enum.GetName(typeof(DisplayMode), _config.DisplayMode));

            UpdateStatus();

            // Waits for the automatic run to finish before possibly closing. In Passive or Quiet
            // mode this makes the window do one synchronization and then exit.
            await SynchronizeContainersAutomaticallyAsync();

            if (IsHidden())
                Close();
        }

        private void UpdateStatus()
        {
            LicenseItem license = ViewModel.ContainerList.CurrentLicense;
            // With no current license the status bar is cleared rather than left showing a
            // previous name.
            statusDisplay.Text = license?.Name ?? string.Empty;
        }
        #endregion

        #region Helpers

        #region GetProductVersion

        private string GetProductVersion()
        {
            // Takes the first AssemblyFileVersionAttribute of the executing assembly. An empty
            // string is returned when none exists.
            var attribute = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute)).Cast<AssemblyFileVersionAttribute>().FirstOrDefault();
            return attribute?.Version ?? string.Empty;
        }
        #endregion

        #region GetProductName

        /// <summary>
        /// The window title comes from the localized resource key, not from the assembly product
        /// attribute.
        /// </summary>
        [SuppressMessage("Fehler", "S1481:Unbenutzte lokale Variablen und Funktionsparameter sollten entfernt werden", Justification = "<Ausstehend>")]
        private string GetProductName()
        {
            var attribute = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute)).Cast<AssemblyProductAttribute>().FirstOrDefault();
            return IZLocalization.IZResourceManager.GetString("LicenseManager.WindowTitle");
        }

        #endregion

        #region UpdateText

        private void UpdateText()
        {
            string name = GetProductName();
            string version = GetProductVersion();

            Text = !string.IsNullOrEmpty(version) ? $"{name} v.{version}" : name;
        }
        #endregion

        #region IsHidden

        private bool IsHidden()
        {
            // Counts every mode except Normal as hidden, so both minimizing at start and closing
            // after the automatic run follow this one test.
            return _config.DisplayMode != DisplayMode.Normal;
        }
        #endregion

        #region SynchronizeContainersAutomatically

        /// <summary>
        /// Passive synchronizes and shows errors, and Quiet synchronizes and suppresses errors.
        /// Normal and any other value only refresh the container list and do not synchronize.
        /// </summary>
        private Task SynchronizeContainersAutomaticallyAsync()
        {
            switch (_config.DisplayMode)
            {
                case DisplayMode.Passive:
                    return ViewModel.ContainerList.SynchronizeContainersPassivelyOrShowErrorAsync();

                case DisplayMode.Quiet:
                    return ViewModel.ContainerList.SynchronizeContainersQuietlyOrSupressErrorAsync();

                default:
                    return ViewModel.ContainerList.UpdateContainersOrShowErrorAsync();
            }
        }
        #endregion

        #endregion

        #region Designer

        #region Dispose

        /// <summary>
        /// Disposes the designer component container when called from Dispose(), then lets the base
        /// form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Creates the menus, toolbar, status bar, container list, splitter and log panel. Texts
        /// and layout come from MainView's resources through ApplyResources, and the menu and
        /// toolbar items here are the ones bound and enabled in the methods above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));

            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.containerToolStripMenuItem = new ToolStripMenuItem();
            this.synchronizeContainerToolStripMenuItem = new ToolStripMenuItem();
            this.deleteExpiredLicensesToolStripMenuItem = new ToolStripMenuItem();
            this.licenseToolStripMenuItem = new ToolStripMenuItem();
            this.activateLicenseToolStripMenuItem = new ToolStripMenuItem();
            this.deactivateLicenseToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.borrowLicenseToolStripMenuItem = new ToolStripMenuItem();
            this.returnLicenseToolStripMenuItem = new ToolStripMenuItem();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.synchronizeContainerButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.activateLicenseButton = new ToolStripButton();
            this.deactivateLicenseButton = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.borrowLicenseButton = new ToolStripButton();
            this.returnLicenseButton = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.statusDisplay = new ToolStripStatusLabel();
            this.containerListView1 = new ContainerList.ContainerListView();
            this.logPresenterView1 = new LogPresenter.LogPresenterView();
            this.splitter1 = new Splitter();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.fileToolStripMenuItem, this.editToolStripMenuItem, this.viewToolStripMenuItem, this.toolStripMenuItem1 });
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.exitToolStripMenuItem });
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.containerToolStripMenuItem, this.licenseToolStripMenuItem });
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // containerToolStripMenuItem
            // 
            this.containerToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.synchronizeContainerToolStripMenuItem, this.deleteExpiredLicensesToolStripMenuItem });
            this.containerToolStripMenuItem.Name = "containerToolStripMenuItem";
            resources.ApplyResources(this.containerToolStripMenuItem, "containerToolStripMenuItem");
            // 
            // synchronizeContainerToolStripMenuItem
            // 
            this.synchronizeContainerToolStripMenuItem.Name = "synchronizeContainerToolStripMenuItem";
            resources.ApplyResources(this.synchronizeContainerToolStripMenuItem, "synchronizeContainerToolStripMenuItem");
            // 
            // deleteExpiredLicensesToolStripMenuItem
            // 
            this.deleteExpiredLicensesToolStripMenuItem.Name = "deleteExpiredLicensesToolStripMenuItem";
            resources.ApplyResources(this.deleteExpiredLicensesToolStripMenuItem, "deleteExpiredLicensesToolStripMenuItem");
            // 
            // licenseToolStripMenuItem
            // 
            this.licenseToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.activateLicenseToolStripMenuItem, this.deactivateLicenseToolStripMenuItem, this.toolStripMenuItem2, this.borrowLicenseToolStripMenuItem, this.returnLicenseToolStripMenuItem });
            this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
            resources.ApplyResources(this.licenseToolStripMenuItem, "licenseToolStripMenuItem");
            // 
            // activateLicenseToolStripMenuItem
            // 
            this.activateLicenseToolStripMenuItem.Name = "activateLicenseToolStripMenuItem";
            resources.ApplyResources(this.activateLicenseToolStripMenuItem, "activateLicenseToolStripMenuItem");
            // 
            // deactivateLicenseToolStripMenuItem
            // 
            this.deactivateLicenseToolStripMenuItem.Name = "deactivateLicenseToolStripMenuItem";
            resources.ApplyResources(this.deactivateLicenseToolStripMenuItem, "deactivateLicenseToolStripMenuItem");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // borrowLicenseToolStripMenuItem
            // 
            this.borrowLicenseToolStripMenuItem.Name = "borrowLicenseToolStripMenuItem";
            resources.ApplyResources(this.borrowLicenseToolStripMenuItem, "borrowLicenseToolStripMenuItem");
            // 
            // returnLicenseToolStripMenuItem
            // 
            this.returnLicenseToolStripMenuItem.Name = "returnLicenseToolStripMenuItem";
            resources.ApplyResources(this.returnLicenseToolStripMenuItem, "returnLicenseToolStripMenuItem");
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.refreshToolStripMenuItem });
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { this.aboutToolStripMenuItem });
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.synchronizeContainerButton, this.toolStripSeparator1, this.activateLicenseButton, this.deactivateLicenseButton, this.toolStripSeparator2, this.borrowLicenseButton, this.returnLicenseButton });
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // synchronizeContainerButton
            // 
            this.synchronizeContainerButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.synchronizeContainerButton.Image = global::JalvoNix.Desktop.LicenseManager.Properties.Resources.synchronize_license_containers_32;
            resources.ApplyResources(this.synchronizeContainerButton, "synchronizeContainerButton");
            this.synchronizeContainerButton.Margin = new Padding(5, 5, 0, 5);
            this.synchronizeContainerButton.Name = "synchronizeContainerButton";
            this.synchronizeContainerButton.Padding = new Padding(8);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // activateLicenseButton
            // 
            this.activateLicenseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.activateLicenseButton, "activateLicenseButton");
            this.activateLicenseButton.Margin = new Padding(0, 5, 5, 5);
            this.activateLicenseButton.Name = "activateLicenseButton";
            this.activateLicenseButton.Padding = new Padding(8);
            // 
            // deactivateLicenseButton
            // 
            this.deactivateLicenseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.deactivateLicenseButton.Image = global::JalvoNix.Desktop.LicenseManager.Properties.Resources.deactivate_license_32;
            resources.ApplyResources(this.deactivateLicenseButton, "deactivateLicenseButton");
            this.deactivateLicenseButton.Margin = new Padding(0, 5, 5, 5);
            this.deactivateLicenseButton.Name = "deactivateLicenseButton";
            this.deactivateLicenseButton.Padding = new Padding(8);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // borrowLicenseButton
            // 
            this.borrowLicenseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.borrowLicenseButton.Image = global::JalvoNix.Desktop.LicenseManager.Properties.Resources.borrow_license_32;
            resources.ApplyResources(this.borrowLicenseButton, "borrowLicenseButton");
            this.borrowLicenseButton.Margin = new Padding(0, 5, 5, 5);
            this.borrowLicenseButton.Name = "borrowLicenseButton";
            this.borrowLicenseButton.Padding = new Padding(8);
            // 
            // returnLicenseButton
            // 
            this.returnLicenseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.returnLicenseButton.Image = global::JalvoNix.Desktop.LicenseManager.Properties.Resources.return_license_32;
            resources.ApplyResources(this.returnLicenseButton, "returnLicenseButton");
            this.returnLicenseButton.Margin = new Padding(0, 5, 5, 5);
            this.returnLicenseButton.Name = "returnLicenseButton";
            this.returnLicenseButton.Padding = new Padding(8);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.statusDisplay });
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusDisplay
            // 
            this.statusDisplay.Name = "statusDisplay";
            resources.ApplyResources(this.statusDisplay, "statusDisplay");
            // 
            // containerListView1
            // 
            resources.ApplyResources(this.containerListView1, "containerListView1");
            this.containerListView1.Name = "containerListView1";
            // 
            // logPresenterView1
            // 
            resources.ApplyResources(this.logPresenterView1, "logPresenterView1");
            this.logPresenterView1.Name = "logPresenterView1";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.containerListView1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.logPresenterView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainView";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStrip toolStrip1;
        private StatusStrip statusStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        /// <summary>
        /// Owns the ContainerListViewModel that InitializeViewModel hands to
        /// ViewModel.ContainerList.
        /// </summary>
        private ContainerList.ContainerListView containerListView1;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem containerToolStripMenuItem;
        private ToolStripMenuItem synchronizeContainerToolStripMenuItem;
        private ToolStripMenuItem licenseToolStripMenuItem;
        private ToolStripMenuItem activateLicenseToolStripMenuItem;
        private ToolStripMenuItem deactivateLicenseToolStripMenuItem;
        private LogPresenter.LogPresenterView logPresenterView1;
        private Splitter splitter1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton activateLicenseButton;
        private ToolStripButton deactivateLicenseButton;
        private ToolStripButton synchronizeContainerButton;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        /// <summary>
        /// Shows the name of the current license, or nothing.
        /// </summary>
        private ToolStripStatusLabel statusDisplay;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton borrowLicenseButton;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem borrowLicenseToolStripMenuItem;
        private ToolStripMenuItem returnLicenseToolStripMenuItem;
        private ToolStripButton returnLicenseButton;
        private ToolStripMenuItem deleteExpiredLicensesToolStripMenuItem;
        #endregion
        #endregion
    }
}
