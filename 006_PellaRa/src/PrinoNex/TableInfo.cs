/*
 * Holds one table's name, schema, display name and selection flags, and raises PropertyChanged on
 * every set so bound views refresh. Setting IsSelected or IsRange also raises IsSelectedChanged
 * with this instance, so an owner can react when any entry's selection changes.
 */
namespace PrinoNex
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;

    [DebuggerDisplay("DataTableInfo ( {DataTableName} IsSelected={IsSelected} )")]
    public class TableInfo : INotifyPropertyChanged
    {
        public string DataTableName
        {
            get { return m_strDataTableName; }
            set { m_strDataTableName = value; OnPropertyChanged("DataTableName"); }
        }
        private string m_strDataTableName;

        public bool IsDataView
        {
            get { return m_fDataView; }
            set { m_fDataView = value; OnPropertyChanged("IsDataView"); }
        }
        private bool m_fDataView;

        public string SchemaName
        {
            get { return m_strSchemaName; }
            set { m_strSchemaName = value; OnPropertyChanged("SchemaName"); }
        }
        /// <summary>
        /// Schema and display name start empty, while DataTableName starts null.
        /// </summary>
        private string m_strSchemaName = String.Empty;

        public string DisplayName
        {
            get { return m_strDisplayName; }
            set { m_strDisplayName = value; OnPropertyChanged("DisplayName"); }
        }
        private string m_strDisplayName = String.Empty;

        public bool IsSelected
        {
            get { return m_isSelected; }
            // No equality check: assigning the current value still raises both events,
            // PropertyChanged first.
            set { m_isSelected = value; OnPropertyChanged("IsSelected"); IsSelectedChanged(this); }
        }
        private bool m_isSelected;

        public bool IsRange
        {
            get { return m_isRange; }
            // A range toggle is reported through IsSelectedChanged too.
            set { m_isRange =value; OnPropertyChanged("IsRange"); IsSelectedChanged(this); }
        }
        private bool m_isRange;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The empty delegate lets OnPropertyChanged invoke the event without a null check when
        /// nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public event Action<TableInfo> IsSelectedChanged = delegate { };
    }
}
