namespace PellaRa.DataLayer
{
    /// <summary>
    /// Pairs one key column from each source of a join; both columns must be set before ToString is
    /// called, since neither is checked for null.
    /// </summary>
    public class DataJoinInfoItem
    {
        /// <summary>
        /// Colonne del datasource primario da mettere in relazione con il campo {nomeDataSourcePrimario}
        /// </summary>
        public IDataColumnInfo KeyColumnPrimary { get; set; }

        /// <summary>
        /// Colonna del datasource secondario da mettere in relazione con il campo {nomeDataSourceSecondario}
        /// </summary>
        public IDataColumnInfo KeyColumnSecondary { get; set; }

        public override string ToString()
        {
            // Gives "primary column = secondary column" for display.
            return $"{this.KeyColumnPrimary.ColumnName} = {this.KeyColumnSecondary.ColumnName}";
        }
    }
}
