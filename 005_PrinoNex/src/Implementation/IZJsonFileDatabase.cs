/*
 * Reads a JSON file through the XML file database base class, set to JSON format without creating
 * records for each entity.
 */
using PrinoNex.Implementation.Xml;

namespace PrinoNex.Implementation
{
    public class IZJsonFileDatabase : IZXmlFileDatabase
    {
        public IZJsonFileDatabase(string fileName) : base()
        {
            Filename = fileName;
            CreateRecordsForEachEntity = false;
            Format = JsonXmlFileDatabaseFormat.Json;
        }

        /// <summary>
        /// Counts records on a fresh instance for the same file. That instance loads and
        /// denormalizes the data and returns the root table's row count, or null when there is no
        /// root table. This instance's own data is not used.
        /// </summary>
        public int? GetRecordsCount()
        {
            var tempXmlFileDatabase = new IZJsonFileDatabase(this.Filename);
            tempXmlFileDatabase.LoadXmlFile(); // Load into datatable
            tempXmlFileDatabase.CreateDenormalizer().DenormalizeDataSet(); // Transform DataTables
            var rootTable = tempXmlFileDatabase.s_DataSet.GetRootTable();
            return rootTable?.Rows.Count;
        }
    }
}
