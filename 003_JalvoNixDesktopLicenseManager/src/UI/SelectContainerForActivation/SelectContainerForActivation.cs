/*
 * Lets the user pick the container that licenses are activated into: either an existing system
 * container or an entry that stands for creating a new one. ContainerItemViewModel turns ticket
 * and system container data into one combo-box entry, and its Id is null when no system container
 * backs it. The view model fills Containers through one of two Update overloads, picks a default
 * entry and exposes CreateContainer, which the view binds to a status label. The view writes the
 * combo-box selection back to CurrentItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.Options;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using JalvoNix.Desktop.LicenseManager.Wibu;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.UI.SelectContainerForActivation
{
    internal class ContainerItemViewModel
    {
        internal ContainerItemViewModel(SystemContainer systemContainer)
        {
            SystemContainer = systemContainer ?? throw new ArgumentNullException(nameof(systemContainer));

            FirmCode = systemContainer.FirmCode;
            CmActId = systemContainer.CmActId;
            Id = systemContainer.Id;
            // With a null Id the caption offers creating a container and shows the firm code and
            // CmActId; otherwise it is the container's own text followed by its name.
            Caption = CreateContainer
                ? $"{IZResourceManager.GetString(@"LicenseManager.CreateContainer")} ({FirmCode}/{CmActId})"
                : $"{systemContainer} {systemContainer?.Name}";
        }

        internal ContainerItemViewModel(Tuple<TicketContainer, SystemContainer> containerPair)
        {
            if (containerPair == null)
                throw new ArgumentNullException(nameof(containerPair));

            // Item1 must not be null, because its fields are read directly. A null Item2 means no
            // system container matched, which leaves Id null and CreateContainer true.
            TicketContainer = containerPair.Item1;
            SystemContainer = containerPair.Item2;

            FirmCode = TicketContainer.FirmCode;
            CmActId = TicketContainer.CmActId;
            Id = SystemContainer?.Id;
            string containerName = TicketContainer.Name;

            Caption = CreateContainer
                ? $"{IZResourceManager.GetString(@"LicenseManager.CreateContainer")} ({FirmCode}/{CmActId ?? String.Empty}) {containerName}"
                : $"{SystemContainer} {SystemContainer?.Name}";
        }

        /// <summary>
        /// Always a creation entry, because Id stays null.
        /// </summary>
        public ContainerItemViewModel(uint firmCode, string cmActId)
        {
            FirmCode = firmCode;
            CmActId = cmActId;
            Caption = $"{IZResourceManager.GetString(@"LicenseManager.CreateContainer")} ({FirmCode}/{CmActId ?? String.Empty})";
        }

        internal SystemContainer SystemContainer { get; }

        internal TicketContainer TicketContainer { get; }

        public string Caption { get; }

        public bool CreateContainer => Id == null;

        public uint FirmCode { get; }
        public string CmActId { get; }
        public string Id { get; }

        /// <summary>
        /// The combo box shows entries through ToString, since no display member is set.
        /// </summary>
        public override string ToString() => Caption;
    }

    public partial class SelectContainerForActivationView : MvvmUserControl
    {
        internal SelectContainerForActivationViewModel ViewModel;

        public SelectContainerForActivationView()
        {
            ViewModel = MvvmUtils.CreateViewModel<SelectContainerForActivationViewModel>();
            InitializeComponent();
        }

        protected override void SubscribeEvents()
        {
            containerList.SelectedIndexChanged += ContainerList_SelectedIndexChanged;
        }

        private void ContainerList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ComboBox has no SelectedItemChanged event, so the OnPropertyChanged update mode
            // alone would not push a new selection; writing the binding value here sets
            // CurrentItem.
            containerList.DataBindings["SelectedItem"]?.WriteValue();
        }

        protected override void InitializeBindings()
        {
            containerList.DataSource = ViewModel.Containers;
            containerList.DataBindings.Add(@"SelectedItem", ViewModel, nameof(ViewModel.CurrentItem), true, DataSourceUpdateMode.OnPropertyChanged);
            statusDisplay.DataBindings.Add(@"Visible", ViewModel, nameof(ViewModel.CreateContainer));
        }
    }

    internal class SelectContainerForActivationViewModel : BindingBase
    {
        public SelectContainerForActivationViewModel()
        {
            Containers = new BindingList<ContainerItemViewModel>();
        }

        /// <summary>
        /// The name follows the CurrentItem plus Changed pattern that data binding watches, so
        /// setting CurrentItem in code also moves the combo-box selection.
        /// </summary>
        public event EventHandler CurrentItemChanged;

        private ICollection<TicketLicense> _ticketLicenses;

        private ContainerItemViewModel _currentItem;

        internal void Update(ICollection<TicketLicense> ticketLicenses)
        {
            var systemContainers = WibuHelper.GetSystemContainers(false, false).ToArray();

            // A null collection counts as empty, which leaves Containers empty and CurrentItem
            // null.
            _ticketLicenses = ticketLicenses ?? new List<TicketLicense>();

            // Each distinct ticket container becomes one entry, paired with its matching system
            // container if there is one; no separate creation entry is added here.
            var items = _ticketLicenses
                .SelectMany(lic => lic.TicketContainers)
                .Distinct()
                .ToList()
                .Select(tc => new Tuple<TicketContainer, SystemContainer>(tc, tc.FindMatchingSystemContainer(systemContainers)))
                .ToList()
                .Select(cp => new ContainerItemViewModel(cp))
                .ToList();

            UpdateContainers(items);

            CurrentItem = GetDefaultContainer(Containers);
        }

        internal void Update()
        {
            var items = WibuHelper.GetSystemContainers(false, false).ToList().Select(c => new ContainerItemViewModel(c)).ToList();
            // The creation entry built from the saved options always comes first.
            items.Insert(0, GetContainerForCreating());

            UpdateContainers(items);

            CurrentItem = GetDefaultContainer(Containers);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void UpdateContainers(IEnumerable<ContainerItemViewModel> items)
        {
            // One reset replaces per-item notifications while the list is rebuilt.
            Containers.RaiseListChangedEvents = false;
            Containers.Clear();
            foreach (var item in items)
                Containers.Add(item);
            Containers.RaiseListChangedEvents = true;
            Containers.ResetBindings();
        }

        private void UpdateStatus()
        {
            // With no selection CreateContainer is false, so the status label hides.
            CreateContainer = CurrentItem?.CreateContainer ?? false;
            OnPropertyChanged(nameof(CreateContainer));
        }

        /// <summary>
        /// After Update(), any existing system container wins over the leading creation entry. With
        /// none present, the creation entry matches the saved options and is chosen.
        /// </summary>
        private ContainerItemViewModel GetDefaultContainer(ICollection<ContainerItemViewModel> containers)
        {
            // Erster bereits vorhandener Container.
            var result = containers.FirstOrDefault(c => !c.CreateContainer);
            if (result != null)
                return result;

            // Letzter verwendeter Container anhand der gespeicherten Optionen.
            var options = Program.Services.Options;
            result = containers.FirstOrDefault(c => options.FirmCode.Equals(c.FirmCode) && options.CodeMeterActId.Equals(c.CmActId));
            if (result != null)
                return result;

            // Erster Container.
            result = containers.FirstOrDefault();
            if (result != null)
                return result;

            // Fallback.
            return null;
        }

        private ContainerItemViewModel GetContainerForCreating()
        {
            var options = Program.Services.Options;
            return new ContainerItemViewModel(options.FirmCode, options.CodeMeterActId);
        }

        public BindingList<ContainerItemViewModel> Containers { get; }

        public ContainerItemViewModel CurrentItem
        {
            get => _currentItem;
            set
            {
                // The setter does not compare values, so each assignment recomputes
                // CreateContainer and raises both notifications.
                _currentItem = value;
                UpdateStatus();
                CurrentItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CreateContainer { get; private set; }
    }
}
