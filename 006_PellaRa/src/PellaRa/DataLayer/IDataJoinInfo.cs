using System;
using System.Collections.Generic;
using System.Linq;
using PrinoNex;


namespace PellaRa.DataLayer
{
    /// <summary>
    /// Join types applying to JalvoNix and databases.
    /// </summary>
    public enum JoinType
    {
        /// <summary>
        /// Unknown is the first member with the value 0, so a join type that was never assigned
        /// reads as Unknown. The JalvoNix join kinds come before the database join kinds, and
        /// values are implicit, so inserting a member changes every later number.
        /// </summary>
        Unknown,
        JalvoNixInner,
        JalvoNixLeft,
        Inner,
        Left,
        Right,
        Full,
    }


    /// <summary>
    /// Interface for accessing a data join info object.
    /// </summary>
    public interface IDataJoinInfo
    {
        /// <summary>
        /// Serializes the object to the supplied SerializationWriter.
        /// </summary>
        /// <param name="_sw">The SerializationWriter to use.</param>
        /// <param name="_strSerializeInfoVersion">Version info.</param>
        /// <returns>True if successful</returns>
        bool Serialize(SerializationWriter _sw,
                       string _strSerializeInfoVersion);

        /// <summary>
        /// Deserializes an object from the serialization reader.
        /// </summary>
        /// <param name="_sr">Serialization reader</param>
        /// <param name="_strSerializeInfoVersion">Version info.</param>
        /// <param name="_infoDataQuery">The join's data query info object.</param>
        /// <returns>True if successful</returns>
        bool Deserialize(SerializationReader _sr,
                         string _strSerializeInfoVersion,
                         IDataQueryInfo _infoDataQuery);

        /// <summary>
        /// Deserializes an object from the serialization reader.
        /// </summary>
        /// <param name="_sr">Serialization reader</param>
        /// <param name="_strSerializeInfoVersion">Version info.</param>
        /// <param name="_mngrJoinDesigner">The reference from the Design Manager.</param>
        /// <returns>True if successful</returns>
        bool Deserialize(SerializationReader _sr,
                         string _strSerializeInfoVersion,
                         IJoinDesignerManager _mngrJoinDesigner);


        /// <summary>
        /// Gets/sets the table info object of the primary table.
        /// </summary>
        IDataTableInfo DataTableInfoPrimary { get; set; }

        /// <summary>
        /// Gets/sets the table info object of the secondary table.
        /// </summary>
        IDataTableInfo DataTableInfoSecondary { get; set; }

        /// <summary>
        /// Gets/sets the join info items.
        /// </summary>
        List<DataJoinInfoItem> JoinInfoItems { get; set; }

        /// <summary>
        /// Gets/sets the join type.
        /// </summary>
        JoinType JoinType { get; set; }


        /// <summary>
        /// Gets/sets a value indicating wether this is an JalvoNix join or not.
        /// </summary>
        bool IsJalvoNixJoin { get; set; }

        /// <summary>
        /// Gets/sets a value indicating wether this join is reversed or not.
        /// </summary>
        bool IsReversed { get; set; }


        /// <summary>
        /// Returns a value indicating wether the join is working on the same server and database as another one.
        /// </summary>
        bool IsSameDataSource();


        /// <summary>
        /// Returns a new reversed object of this one.
        /// </summary>
        IDataJoinInfo Reverse();

        /// <summary>
        /// Returns a cloned objecct of this one.
        /// </summary>
        IDataJoinInfo Clone();


        /// <summary>
        /// Gets/sets the reference to the Join Designer Manager.
        /// </summary>
        IJoinDesignerManager JoinDesignerManager { get; set; }
    }
}
