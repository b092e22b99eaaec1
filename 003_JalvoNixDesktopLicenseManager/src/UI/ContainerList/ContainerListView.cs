/*
 * Shows the view model's containers as groups in a details list, with one row per license giving
 * product code, maintenance end and quantity. The list is rebuilt in full when the control first
 * loads and whenever the view model raises PropertyChanged for Containers. Selecting a row passes
 * that row's key, the license Id, to the view model.
 */
using System.ComponentModel;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;

namespace JalvoNix.Desktop.LicenseManager.UI.ContainerList
{
    public partial class ContainerListView : MvvmUserControl
    {
        public ContainerListView()
        {
            // The view model is created before InitializeComponent, so it already exists when the
            // designer-built controls are set up.
            ViewModel = MvvmUtils.CreateViewModel<ContainerListViewModel>();

            InitializeComponent();
        }

        internal ContainerListViewModel ViewModel { get; }

        protected override void SubscribeEvents()
        {
            base.SubscribeEvents();

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            containerList.ItemSelectionChanged += ContainerList_ItemSelectionChanged;
        }

        private void ContainerList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                // Only selections are forwarded, not deselections; e.Item.Name is the license Id,
                // which UpdateContainerList uses as the item key.
                ViewModel.SelectLicense(e.Item.Name);
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.Containers))
            {
                UpdateContainerList();
            }
        }

        protected override void InitializeViewModel()
        {
            ViewModel.Initialize();
        }

        protected override void OnFirstLoaded()
        {
            base.OnFirstLoaded();

            UpdateContainerList();
        }

        private void UpdateContainerList()
        {
            // BeginUpdate and EndUpdate stop repainting while everything is cleared and re-added,
            // and the finally block makes painting resume even if building a row throws.
            containerList.BeginUpdate();

            try
            {
                containerList.Groups.Clear();
                containerList.Items.Clear();

                foreach (var containerItem in ViewModel.Containers)
                {
                    // Each group is keyed by container Id and headed with the container item's
                    // formatted name.
                    var containerGroup = containerList.Groups.Add(containerItem.Container.Id, containerItem.Name);

                    foreach (var licenseItem in containerItem.Licenses)
                    {
                        var listItem = containerList.Items.Add(licenseItem.Id, licenseItem.Name, -1);
                        listItem.SubItems.Add(licenseItem.ProductCode.ToString());
                        // A license with no maintenance end date shows "-" in that column.
                        listItem.SubItems.Add(licenseItem.MaintenancePeriodEnd?.ToShortDateString() ?? "-");
                        listItem.SubItems.Add(licenseItem.LicenseQuantity.ToString());
                        listItem.Group = containerGroup;
                        listItem.ToolTipText = licenseItem.Name;
                    }
                }
            }
            finally
            {
                containerList.EndUpdate();
            }
        }
    }
}
