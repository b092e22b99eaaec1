/*
 * Describes a link between two tables of a query: a primary and a secondary table, a list of key
 * column pairs, a join type, a reversed flag and a product-specific flag. Saving picks a binary
 * layout from a yyyy-MM-dd version string. Before "2017-05-31" one key pair is written by column
 * name; from then on any number of pairs are written by column ID. Reading mirrors the chosen
 * layout, finds tables either in one query or across every query of a join designer manager, then
 * turns the legacy combined join type back into Left plus the flag. Reverse and Clone build new
 * instances through the factory, and Swap mirrors an instance in place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;


namespace PellaRa.DataLayer
{
	/// <summary>
	/// The debugger shows DebuggerDisplayInfo, which reads the name of both tables; e.g. a Left
	/// join from A to B with the flag set shows as "DataJoinInfo  A IZ [&gt; B".
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplayInfo}")]
	class DataJoinInfo : IDataJoinInfo
	{
		/// <summary>
		/// Key column pairs of the join. The single-column layout writes only element 0, so saving
		/// with a version before "2017-05-31" needs at least one item, and any further pairs are
		/// not saved.
		/// </summary>
		List<DataJoinInfoItem> joinInfoItems = new List<DataJoinInfoItem>();
		public List<DataJoinInfoItem> JoinInfoItems
		{
			get { return joinInfoItems; }
			set { joinInfoItems = value; }
		}
		
		/// <summary>
		/// New links start as Inner joins until a setter or Deserialize changes the type.
		/// </summary>
		private JoinType joinType = JoinType.Inner;
		public JoinType JoinType
		{
			get { return joinType;}
			set { joinType = value;}
		}


		#region Constructor
		/// <summary>
		/// The manager is kept so Reverse and Clone can hand it to the factory, which makes copies
		/// share it.
		/// </summary>
		internal DataJoinInfo ( IJoinDesignerManager _mngrJoinDesigner )
		{
			JoinDesignerManager = _mngrJoinDesigner;
		}
		#endregion Constructor


		#region DebuggerDisplayInfo
		internal string DebuggerDisplayInfo
		{
			get
			{
				string result = string.Format ( "DataJoinInfo  {0} ", DataTableInfoPrimary.DataTableName );
				if ( IsJalvoNixJoin )
				{
					result += "IZ ";
				}
				// Join types other than these four, such as JalvoNixLeft, add no marker.
				switch ( JoinType )
				{
					case JoinType.Inner:
						result += "[]";
						break;
					case JoinType.Left:
						result += "[>";
						break;
					case JoinType.Right:
						result += "<]";
						break;
					case JoinType.Full:
						result += "<>";
						break;
				}
				result += string.Format ( " {0}", DataTableInfoSecondary.DataTableName );
				return result;
			}
		}
		#endregion DebuggerDisplayInfo


		#region Methods
		/// <summary>
		/// Version strings have the form yyyy-MM-dd, so string order matches date order; e.g.
		/// "2016-12-01" sorts before "2017-05-31" and selects the single-column layout. The method
		/// returns true on every path, and any exception from the writer passes to the caller.
		/// </summary>
		public bool Serialize ( SerializationWriter writer, string version )
		{
			if ( string.Compare ( version, "2017-05-31" ) < 0 )
			{
				SerializeJoinOverSingleColumn ( writer, version );
			}
			else
			{
				SerializeJoinOverMultipleColumns ( writer, version );
			}
			return true;
		}


		/// <summary>
		/// Field order: primary table ID, primary key column name, secondary table ID, secondary
		/// key column name, join type name, then IsReversed from "2012-10-15" on. IsJalvoNixJoin
		/// has no field here and survives only through the combined join type.
		/// </summary>
		public bool SerializeJoinOverSingleColumn ( SerializationWriter writer, string version )
		{
			writer.Write ( DataTableInfoPrimary.UniqueID );
			writer.Write ( JoinInfoItems [ 0 ].KeyColumnPrimary.ColumnName );
			writer.Write ( DataTableInfoSecondary.UniqueID );
			writer.Write ( JoinInfoItems [ 0 ].KeyColumnSecondary.ColumnName );
			// Before "2017-08-17" the product-specific flag had no field of its own and was
			// encoded as the join type JalvoNix; only a Left join carries it, otherwise the flag
			// is lost on save.
			if ( string.Compare ( version, "2017-08-17" ) < 0 )
			{
				if ( IsJalvoNixJoin && JoinType == JoinType.Left )
				{
					writer.Write ( Enum.GetName ( typeof ( JoinType ), JoinType.JalvoNixLeft ) );
				}
				else
				{
					writer.Write ( Enum.GetName ( typeof ( JoinType ), JoinType ) );
				}
			}
			else
			{
				writer.Write ( Enum.GetName ( typeof ( JoinType ), JoinType ) );
			}
			// This bound must match the one in DeserializeJoinOverSingleColumn, or every later
			// field would be read one position off.
			if ( string.Compare ( version, "2012-10-15" ) >= 0 )
			{
				writer.Write ( IsReversed );
			}
			return true;
		}


		/// <summary>
		/// Field order: both table IDs, the pair count, then the primary and secondary column ID of
		/// each pair, the join type name, IsReversed, and IsJalvoNixJoin from "2017-08-17" on.
		/// Columns are stored by UniqueID, not by name as in the single-column layout.
		/// </summary>
		private void SerializeJoinOverMultipleColumns ( SerializationWriter writer, string version )
		{
			writer.Write ( DataTableInfoPrimary.UniqueID );
			writer.Write ( DataTableInfoSecondary.UniqueID );

			writer.Write ( JoinInfoItems.Count );
			for ( int i = 0; i < JoinInfoItems.Count; i += 1 )
			{
				DataJoinInfoItem joinInfoItem = JoinInfoItems [ i ];
				writer.Write ( joinInfoItem.KeyColumnPrimary.UniqueID );
				writer.Write ( joinInfoItem.KeyColumnSecondary.UniqueID );
			}
			// The same old encoding as the single-column path: before "2017-08-17" the flag
			// travels only inside the join type name.
			if ( string.Compare ( version, "2017-08-17" ) < 0 )
			{
				if ( IsJalvoNixJoin && JoinType == JoinType.Left )
				{
					writer.Write ( Enum.GetName ( typeof ( JoinType ), JoinType.JalvoNixLeft ) );
				}
				else
				{
					writer.Write ( Enum.GetName ( typeof ( JoinType ), JoinType ) );
				}
			}
			else
			{
				writer.Write ( Enum.GetName ( typeof ( JoinType ), JoinType ) );
			}
			writer.Write ( IsReversed );
			if ( string.Compare ( version, "2017-08-17" ) >= 0 )
			{
				writer.Write ( IsJalvoNixJoin );
			}
		}


		/// <summary>
		/// Finds tables only in the given query's list. An exception is sent to the dump manager
		/// and turns into false, so the object can be left half filled, e.g. with its tables set
		/// but without its join type.
		/// </summary>
		public bool Deserialize ( SerializationReader reader, string version, IDataQueryInfo _infoDataQuery )
		{
			bool result = true;
			try
			{
				if ( string.Compare ( version, "2017-05-31" ) < 0 )
				{
					DeserializeJoinOverSingleColumn ( reader, version, _infoDataQuery );
				}
				else
				{
					DeserializeJoinOverMultipleColumns ( reader, version, _infoDataQuery );
				}
				// Must run after reading so that an JalvoNix join type from an old layout is
				// turned back into a Left join with IsJalvoNixJoin set.
				JalvoNixJoinFallback ( version );
			}
			catch ( Exception ex )
			{
				IZLocalization.IZDumpManager.DumpException ( ex );
				result = false;
			}
			return result;
		}


		/// <summary>
		/// Example: a file saved as "2016-01-01" with JalvoNixLeft is read as Left with
		/// IsJalvoNixJoin true. The bound here includes "2017-08-17" itself, one step past the
		/// writer's bound.
		/// </summary>
		private void JalvoNixJoinFallback ( string version )
		{
			#region In case of regression
			if ( string.Compare ( version, "2017-08-17" ) <= 0 )
			{
				if ( JoinType == JoinType.JalvoNixLeft )
				{
					IsJalvoNixJoin = true;
					JoinType = JoinType.Left;
				}
			}
			#endregion In case of regression
		}


		private void DeserializeJoinOverSingleColumn ( SerializationReader reader, string version, IDataQueryInfo _infoDataQuery )
		{
			Guid guidPrimary = reader.ReadGuid ();
			DataTableInfoPrimary = _infoDataQuery.DataTableInfoList.FindElementByUniqueID ( guidPrimary );
			DataJoinInfoItem joinInfoItem = new DataJoinInfoItem ();
			// The name is read even when the primary table was not found, so the fields after it
			// stay aligned in the stream.
			string columnName = reader.ReadString ();
			if ( DataTableInfoPrimary != null )
			{
				joinInfoItem.KeyColumnPrimary = DataTableInfoPrimary.DataColumnInfoList.FindElementByColumnName ( columnName );
			}

			Guid guidSecondary = reader.ReadGuid();
			DataTableInfoSecondary = _infoDataQuery.DataTableInfoList.FindElementByUniqueID ( guidSecondary );
			string columnName2 = reader.ReadString();
			if ( DataTableInfoSecondary != null )
			{
				joinInfoItem.KeyColumnSecondary = DataTableInfoSecondary.DataColumnInfoList.FindElementByColumnName ( columnName2 );
			}
			JoinInfoItems.Add ( joinInfoItem );
			// Enum.Parse throws on an unknown name; Deserialize catches that and returns false.
			string joinType = reader.ReadString ();
			JoinType = ( JoinType ) Enum.Parse ( typeof ( JoinType ), joinType );
			if ( string.Compare ( version, "2012-10-15" ) >= 0 )
			{
				IsReversed = reader.ReadBoolean ();
			}
		}


		/// <summary>
		/// Reads the layout of SerializeJoinOverMultipleColumns. Both column IDs of a pair are
		/// always consumed, and a side whose table was not found is left unset.
		/// </summary>
		private void DeserializeJoinOverMultipleColumns ( SerializationReader reader, string version, IDataQueryInfo _infoDataQuery )
		{
			Guid guidPrimary = reader.ReadGuid ();
			DataTableInfoPrimary = _infoDataQuery.DataTableInfoList.FindElementByUniqueID ( guidPrimary );

			Guid guidSecondary = reader.ReadGuid();
			DataTableInfoSecondary = _infoDataQuery.DataTableInfoList.FindElementByUniqueID ( guidSecondary );

			// Pairs are appended to whatever JoinInfoItems already holds, and a count of zero adds
			// nothing.
			Int32 itemsCount = reader.ReadInt32();
			for ( Int32 i = 0; i < itemsCount; i += 1 )
			{
				DataJoinInfoItem joinInfoItem = new DataJoinInfoItem ();
				Guid guidfieldPrimary = reader.ReadGuid();
				if ( DataTableInfoPrimary != null )
				{
					joinInfoItem.KeyColumnPrimary = DataTableInfoPrimary.DataColumnInfoList.FindElementByUniqueID ( guidfieldPrimary );
				}
				Guid guidfieldSecondary = reader.ReadGuid();
				if ( DataTableInfoSecondary != null )
				{
					joinInfoItem.KeyColumnSecondary = DataTableInfoSecondary.DataColumnInfoList.FindElementByUniqueID ( guidfieldSecondary );
				}
				JoinInfoItems.Add ( joinInfoItem );
			}
			string joinType = reader.ReadString ();
			JoinType = ( JoinType ) Enum.Parse ( typeof ( JoinType ), joinType );
			IsReversed = reader.ReadBoolean ();
			if ( string.Compare ( version, "2017-08-17" ) >= 0 )
			{
				IsJalvoNixJoin = reader.ReadBoolean();
			}
		}


		/// <summary>
		/// Same steps as the query overload, but every query of the given manager is searched for
		/// each table ID.
		/// </summary>
		public bool Deserialize ( SerializationReader reader, string version, IJoinDesignerManager _mngrJoinDesigner )
		{
			bool result = true;
			try
			{
				if ( string.Compare ( version, "2017-05-31" ) < 0 )
				{
					DeserializeJoinOverSingleColumn ( reader, version, _mngrJoinDesigner );
				}
				else
				{
					DeserializeJoinOverMultipleColumns ( reader, version, _mngrJoinDesigner );
				}
				JalvoNixJoinFallback ( version );
			}
			catch ( Exception ex )
			{
				IZLocalization.IZDumpManager.DumpException ( ex );
				result = false;
			}
			return result;
		}


		private void DeserializeJoinOverSingleColumn ( SerializationReader reader, string version, IJoinDesignerManager _mngrJoinDesigner )
		{
			Guid guidPrimary = reader.ReadGuid ();
			// The first query whose table list holds the ID wins. If no query holds it, the
			// property keeps the result of the last lookup, and an empty query list leaves it
			// untouched.
			foreach ( IDataQueryInfo infoDataQuery in _mngrJoinDesigner.DataQueryInfoList )
			{
				DataTableInfoPrimary = infoDataQuery.DataTableInfoList.FindElementByUniqueID ( guidPrimary );
				if ( DataTableInfoPrimary != null )
				{
					break;
				}
			}
			DataJoinInfoItem joinInfoItem = new DataJoinInfoItem ();
			string columnName1 = reader.ReadString ();
			if ( DataTableInfoPrimary != null )
			{
				joinInfoItem.KeyColumnPrimary = DataTableInfoPrimary.DataColumnInfoList.FindElementByColumnName ( columnName1 );
			}

			Guid guidSecondary = reader.ReadGuid();
			foreach ( IDataQueryInfo infoDataQuery in _mngrJoinDesigner.DataQueryInfoList )
			{
				DataTableInfoSecondary = infoDataQuery.DataTableInfoList.FindElementByUniqueID ( guidSecondary );
				if ( DataTableInfoSecondary != null )
				{
					break;
				}
			}
			string columnName2 = reader.ReadString();
			if ( DataTableInfoSecondary != null )
			{
				joinInfoItem.KeyColumnSecondary = DataTableInfoSecondary.DataColumnInfoList.FindElementByColumnName ( columnName2 );
			}
			JoinInfoItems.Add ( joinInfoItem );
			string joinType = reader.ReadString ();
			JoinType = ( JoinType ) Enum.Parse ( typeof ( JoinType ), joinType );
			if ( string.Compare ( version, "2012-10-15" ) >= 0 )
			{
				IsReversed = reader.ReadBoolean ();
			}
		}


		/// <summary>
		/// Unlike the query overload, a column ID that is missing from its own table is then looked
		/// up in the other table.
		/// </summary>
		private void DeserializeJoinOverMultipleColumns ( SerializationReader reader, string version, IJoinDesignerManager _mngrJoinDesigner )
		{
			Guid guidPrimary = reader.ReadGuid ();
			foreach ( IDataQueryInfo infoDataQuery in _mngrJoinDesigner.DataQueryInfoList )
			{
				DataTableInfoPrimary = infoDataQuery.DataTableInfoList.FindElementByUniqueID ( guidPrimary );
				if ( DataTableInfoPrimary != null )
				{
					break;
				}
			}

			Guid guidSecondary = reader.ReadGuid ();
			foreach ( IDataQueryInfo infoDataQuery in _mngrJoinDesigner.DataQueryInfoList )
			{
				DataTableInfoSecondary = infoDataQuery.DataTableInfoList.FindElementByUniqueID ( guidSecondary );
				if ( DataTableInfoSecondary != null )
				{
					break;
				}
			}

			Int32 itemsCount = reader.ReadInt32 ();
			for ( Int32 i = 0; i < itemsCount; i += 1 )
			{
				DataJoinInfoItem joinInfoItem = new DataJoinInfoItem ();
				Guid guidfieldPrimary = reader.ReadGuid ();
				if ( DataTableInfoPrimary != null )
				{
					joinInfoItem.KeyColumnPrimary = DataTableInfoPrimary.DataColumnInfoList.FindElementByUniqueID ( guidfieldPrimary );

					// A primary column ID not found in the primary table is searched in the
					// secondary table, so a pair stored the opposite way round still resolves.
					if ( joinInfoItem.KeyColumnPrimary == null )
					{
						joinInfoItem.KeyColumnPrimary = DataTableInfoSecondary.DataColumnInfoList.FindElementByUniqueID ( guidfieldPrimary );
					}
				}
				Guid guidfieldSecondary = reader.ReadGuid ();
				if ( DataTableInfoSecondary != null )
				{
					joinInfoItem.KeyColumnSecondary = DataTableInfoSecondary.DataColumnInfoList.FindElementByUniqueID ( guidfieldSecondary );
					// The mirror of the primary fallback: a secondary ID missing from its table is
					// searched in the primary table.
					if ( joinInfoItem.KeyColumnSecondary == null )
					{
						joinInfoItem.KeyColumnSecondary = DataTableInfoPrimary.DataColumnInfoList.FindElementByUniqueID ( guidfieldSecondary );

					}
				}
				JoinInfoItems.Add ( joinInfoItem );
			}
			string joinType = reader.ReadString ();
			JoinType = ( JoinType ) Enum.Parse ( typeof ( JoinType ), joinType );
			IsReversed = reader.ReadBoolean ();
			if ( string.Compare ( version, "2017-08-17" ) >= 0 )
			{
				IsJalvoNixJoin = reader.ReadBoolean ();
			}
		}
		#endregion Methods


		#region IDataJoinInfo
		public IDataTableInfo DataTableInfoPrimary { get; set; }
		public IDataTableInfo DataTableInfoSecondary { get; set; }
		/// <summary>
		/// Product-specific flag. Layouts from "2017-08-17" on store it in a field of its own;
		/// older layouts fold it into the join type as JalvoNixLeft.
		/// </summary>
		public bool IsJalvoNixJoin { get; set; }
		/// <summary>
		/// Swap flips this flag, and both layouts from "2012-10-15" on save it.
		/// </summary>
		public bool IsReversed { get; set; }

		/// <summary>
		/// Returns false when either table or its data source is missing; otherwise compares the
		/// two data source UniqueIDs.
		/// </summary>
		public bool IsSameDataSource()
		{
			if ( DataTableInfoPrimary == null || DataTableInfoPrimary.DataSourceInfo == null || DataTableInfoSecondary == null || DataTableInfoSecondary.DataSourceInfo == null )
			{
				return false;
			}
			return DataTableInfoPrimary.DataSourceInfo.UniqueID == DataTableInfoSecondary.DataSourceInfo.UniqueID;
		}


		/// <summary>
		/// The new object gets its own copies of the key pairs, so Swap leaves this link's items as
		/// they are.
		/// </summary>
		public IDataJoinInfo Reverse()
		{
			IDataJoinInfo joinInfoReversed = PellaRaFactory.CreateDataJoinInfo ( JoinDesignerManager );
			// Both tables are shared by reference with this link; only the key pair objects are
			// new.
			joinInfoReversed.DataTableInfoPrimary = DataTableInfoPrimary;
			joinInfoReversed.DataTableInfoSecondary = DataTableInfoSecondary;
			joinInfoReversed.JoinType = JoinType;
			joinInfoReversed.JoinInfoItems = JoinInfoItems.Select ( item => new DataJoinInfoItem { KeyColumnPrimary = item.KeyColumnPrimary, KeyColumnSecondary = item.KeyColumnSecondary } ).ToList ();
			joinInfoReversed.IsReversed = IsReversed;
			joinInfoReversed.IsJalvoNixJoin = IsJalvoNixJoin;
			// IsReversed is copied before Swap flips it, so the result carries the opposite value;
			// e.g. false here gives true on the reverse.
			Swap ( joinInfoReversed );
			return joinInfoReversed;
		}

		/// <summary>
		/// Swaps both tables and every key pair, mirrors Left and Right, and leaves Inner, Full and
		/// other types as they are. Calling it twice restores the original state.
		/// </summary>
		public static void Swap ( IDataJoinInfo infoDataJoin )
		{
			IDataTableInfo infoDataTablePrimary = infoDataJoin.DataTableInfoPrimary;
			IDataTableInfo infoDataTableSecondary = infoDataJoin.DataTableInfoSecondary;
			infoDataJoin.DataTableInfoPrimary = infoDataTableSecondary;
			infoDataJoin.DataTableInfoSecondary = infoDataTablePrimary;

			// Items are changed in place, so anything else holding the same item objects sees the
			// swapped columns.
			foreach ( DataJoinInfoItem joinInfoItem in infoDataJoin.JoinInfoItems )
			{
				IDataColumnInfo columnPrimary = joinInfoItem.KeyColumnPrimary;
				IDataColumnInfo columnSecondary = joinInfoItem.KeyColumnSecondary;
				joinInfoItem.KeyColumnSecondary = columnPrimary;
				joinInfoItem.KeyColumnPrimary = columnSecondary;
			}
			switch ( infoDataJoin.JoinType )
			{
				case JoinType.Left:
					infoDataJoin.JoinType = JoinType.Right;
					break;
				case JoinType.Right:
					infoDataJoin.JoinType = JoinType.Left;
					break;
				default:
					infoDataJoin.JoinType = infoDataJoin.JoinType;
					break;
			}
			infoDataJoin.IsReversed = !infoDataJoin.IsReversed;
		}


		/// <summary>
		/// Copies every field into a new factory-made instance. Tables and columns are shared
		/// references, while each key pair is a new object, so a Swap on the clone leaves this link
		/// intact.
		/// </summary>
		public IDataJoinInfo Clone()
		{
			IDataJoinInfo infoDataJoin = PellaRaFactory.CreateDataJoinInfo ( JoinDesignerManager );
			infoDataJoin.DataTableInfoPrimary = DataTableInfoPrimary;
			infoDataJoin.DataTableInfoSecondary = DataTableInfoSecondary;
			infoDataJoin.JoinType = JoinType;

			List<DataJoinInfoItem> joinInfoItems = JoinInfoItems.ToList ();
			// The target list is emptied first so the copy holds exactly this link's pairs in
			// their order.
			infoDataJoin.JoinInfoItems.Clear ();
			foreach ( DataJoinInfoItem joinInfoItem in joinInfoItems )
			{
				DataJoinInfoItem joinInfoItemClone = new DataJoinInfoItem ();
				joinInfoItemClone.KeyColumnPrimary = joinInfoItem.KeyColumnPrimary;
				joinInfoItemClone.KeyColumnSecondary = joinInfoItem.KeyColumnSecondary;
				infoDataJoin.JoinInfoItems.Add ( joinInfoItemClone );
			}
			infoDataJoin.IsReversed = IsReversed;
			infoDataJoin.IsJalvoNixJoin = IsJalvoNixJoin;
			return infoDataJoin;
		}


		/// <summary>
		/// Reverse and Clone read this property; the manager overload of Deserialize uses its own
		/// argument instead.
		/// </summary>
		public IJoinDesignerManager JoinDesignerManager { get; set; }
		#endregion IDataJoinInfo
	}
}
