using System.Collections.Generic;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interfafce of the Connect Manager.
    /// </summary>
    public interface IConnectManager
    {
        /// <summary>
        /// Gets/sets the active JalvoNix connection info.
        /// </summary>
        IDataSourceInfo ActiveDataSource { get; set; }


        /// <summary>
        /// Gets/sets the list of selected tables for joins.
        /// </summary>
        IDataTableInfoList SelectedDataTables { get; set; }

        /// <summary>
        /// Creates a new DataTableInfo object.
        /// </summary>
        /// <returns>The new object</returns>
        IDataTableInfo CreateDataTableInfo();


        /// <summary>
        /// Gets/sets the reference to Design Manager.
        /// </summary>
        IJoinDesignerManager JoinDesignerManager { get; set; }


        /// <summary>
        /// Gets/sets the provider type of the data source.
        /// </summary>
        PrinoNex.ProviderType ProviderType { get; set; }


        /// <summary>
        /// Gets/sets a value indicating wether SQL Edit Mode is on or not.
        /// </summary>
        bool SqlEditMode { get; set; }


        /// <summary>
        /// Gets a value indicating wether Wizard Mode is on or not.
        /// </summary>
        bool WizardMode { get; }


        /// <summary>
        /// Gets/sets the SQL statement that will be executed in SQL edit mode.
        /// </summary>
        string SqlStatement { get; set; }

        /// <summary>
        /// This member has no documentation comment and no explanation of how its keys and values
        /// are used.
        /// </summary>
        Dictionary<string, string> JsonObjects { get; set; }
        }
}
