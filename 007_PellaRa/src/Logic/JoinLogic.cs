using System;
using System.Linq;
using PellaRa.DataLayer;

namespace PellaRa.Logic
{
    /// <summary>
    /// Contains only Functions that are UI independent.
    /// </summary>
    public static class JoinLogic
    {
        /// <summary>
        /// This Property has to be set befor you can call ErstelleJoin.
        /// </summary>
        public static IJoinDesignerManager JoinDesignerManager { get; set; }

        /// <summary>
        /// Creates a join between two Tables with contain given columns.
        /// </summary>
        public static bool ErstelleJoin(IDataTableInfo primaryTable, IDataColumnInfo primaryColumn, IDataTableInfo secondaryTable, IDataColumnInfo secondaryColumn, IDataJoinInfoList joins, bool manageAllJoinsByJalvoNix, out IDataJoinInfo join, out DataJoinInfoItem joinItem)
        {
            join = null;
            joinItem = null;

            bool isReversed;
            // Pairs already joined in either direction count as one join; isReversed tells whether
            // the stored join has the two tables the other way round.
            bool joinExist = ExistiertJoin(primaryTable, secondaryTable, joins, out join, out isReversed);

            // If a join already exists and it is no JalvoNixJoin
            // we can add another join key combination.
            // If a join already exists and it is a JalvoNixJoin
            // we create no further join key combination.
            if (joinExist)
            {
                // A join the tool performs itself gets no further key pairs, and with
                // manageAllJoinsByJalvoNix set every existing join counts as such.
                if (IstJoinBereitsJalvoNixJoin(join, manageAllJoinsByJalvoNix))
                    return false;
                // A column may serve in only one key pair of a join, so any overlap with an
                // existing pair rejects the new pair.
                if (SpaltenWerdenImJoinVerwendet(join, primaryColumn, secondaryColumn))
                    return false;

                // The new pair is oriented to match the stored join, so its primary column always
                // belongs to the join's primary table.
                joinItem = FuegeSpaltenZuJoinHinzu(join, primaryColumn, secondaryColumn, isReversed);
                return true;
            }

            // No join exist
            if (joinExist == false)
            {
                // The new join starts as an inner join with a single key pair; MacheJalvoNixJoin
                // then decides whether the tool performs it.
                ErstelleUndFuegeNeuenJoinHinzu(primaryTable, primaryColumn, secondaryTable, secondaryColumn, joins, out join, out joinItem);
                MacheJalvoNixJoin(join, joinItem, manageAllJoinsByJalvoNix);
                return true;
            }

            // Never reached, since one of the two branches above always returns.
            return false;
        }

        public static bool IstJoinBereitsJalvoNixJoin(IDataJoinInfo join, bool manageAllJoinsByJalvoNix)
        {
            // The flag overrides whatever is stored on the join.
            if (manageAllJoinsByJalvoNix)
            {
                return true;
            }

            return join.IsJalvoNixJoin;
        }

        public static void ErstelleUndFuegeNeuenJoinHinzu(IDataTableInfo primaryTable, IDataColumnInfo primaryColumn, IDataTableInfo secondaryTable, 
            IDataColumnInfo secondaryColumn, IDataJoinInfoList joins, out IDataJoinInfo join, out DataJoinInfoItem joinItem)
        {
            //Join Instanz
            join = PellaRaFactory.CreateDataJoinInfo(JoinDesignerManager);
            join.DataTableInfoPrimary = primaryTable;
            join.DataTableInfoSecondary = secondaryTable;

            //Key Colum Instanz
            joinItem = new DataJoinInfoItem()
            {
                KeyColumnPrimary = primaryColumn,
                KeyColumnSecondary = secondaryColumn
            };

            join.JoinInfoItems.Add(joinItem);

            join.JoinType = JoinType.Inner;

            // Starts false so that MacheJalvoNixJoin alone sets it after the join is complete.
            join.IsJalvoNixJoin = false;

            joins.Add(join);
        }

        public static DataJoinInfoItem FuegeSpaltenZuJoinHinzu(IDataJoinInfo join, IDataColumnInfo primaryColumn, IDataColumnInfo secondaryColumn, bool isReversed)
        {
            DataJoinInfoItem joinItem = new DataJoinInfoItem()
            {
                KeyColumnPrimary = isReversed ? secondaryColumn : primaryColumn,
                KeyColumnSecondary = isReversed ? primaryColumn : secondaryColumn
            };

            join.JoinInfoItems.Add(joinItem);

            return joinItem;
        }

        public static bool SpaltenWerdenImJoinVerwendet(IDataJoinInfo join, IDataColumnInfo primaryColumn, IDataColumnInfo secondaryColumn)
        {
            foreach (DataJoinInfoItem existentItem in join.JoinInfoItems)
            {
                // Checks both columns against both sides of every pair, so a column counts as used
                // whichever side it was stored on.
                if (existentItem.KeyColumnPrimary == primaryColumn || existentItem.KeyColumnSecondary == secondaryColumn ||
                    existentItem.KeyColumnPrimary == secondaryColumn || existentItem.KeyColumnSecondary == primaryColumn)
                {
                    return true;
                }
            }
        
            return false;
        }

        public static bool ExistiertJoin(IDataTableInfo primaryTable, IDataTableInfo secondaryTable, IDataJoinInfoList joins, 
            out IDataJoinInfo joinFound, out bool isReversed)
        {
            foreach (IDataJoinInfo join in joins)
            {
                // Comparison is by reference, so tables count as the same only if they are the
                // same info object.
                if (join.DataTableInfoPrimary == primaryTable && join.DataTableInfoSecondary == secondaryTable)
                {
                    joinFound = join;
                    isReversed = false;
                    return true;
                }
                // Only the first matching join is returned; a later duplicate for the same table
                // pair is never seen.
                if (join.DataTableInfoPrimary == secondaryTable && join.DataTableInfoSecondary == primaryTable)
                {
                    joinFound = join;
                    isReversed = true;
                    return true;
                }
            }

            joinFound = null;
            isReversed = false;
            return false;
        }

        public static void MacheJalvoNixJoin(IDataJoinInfo dataJoin, DataJoinInfoItem joinInfoItem, bool manageAllJoinsByJalvoNix)
        {
            // The tool performs the join itself when the tables come from different data sources,
            // when the flag demands it, or when either key column is a composite key.
            if (dataJoin.DataTableInfoPrimary.DataSourceInfo.UniqueID != dataJoin.DataTableInfoSecondary.DataSourceInfo.UniqueID ||
                manageAllJoinsByJalvoNix || joinInfoItem.KeyColumnPrimary.IsCompositeKey || joinInfoItem.KeyColumnSecondary.IsCompositeKey)
            {
                dataJoin.IsJalvoNixJoin = true;

                // We also show the used foreign keys columns of the JalvoNix Join in the jalvonix results.
                joinInfoItem.KeyColumnPrimary.VisibleInJalvoNix = true;
                joinInfoItem.KeyColumnSecondary.VisibleInJalvoNix = true;
            }
        }

        public static void EntferneJoin(IDataJoinInfo dataJoinInfo, DataJoinInfoItem joinInfoItem, IDataJoinInfoList dataJoinInfoList)
        {
            // Single throws if no pair or more than one pair matches both key columns of the given
            // item.
            DataJoinInfoItem itemToRemove = dataJoinInfo.JoinInfoItems.Single(x => x.KeyColumnPrimary == joinInfoItem.KeyColumnPrimary && x.KeyColumnSecondary == joinInfoItem.KeyColumnSecondary);

            dataJoinInfo.JoinInfoItems.Remove(itemToRemove);

            // Lösche kompletten Join wenn kein Join-Schluessel mehr im Join ist
            if (dataJoinInfo.JoinInfoItems.Count == 0)
            {
                // A join with no key pairs left is dropped from the list rather than kept empty.
                dataJoinInfoList.Remove(dataJoinInfo);
            }
        }
    }
}
