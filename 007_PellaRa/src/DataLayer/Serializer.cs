using System;
using System.Text;
using System.Globalization;
using IZLocalization;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// This class provides methods to handle serialization of DataQueries and DataJoins
    /// </summary>
    public class Serializer
    {
        /// <summary>
        /// Serializes DataQueryInfoList and DataJoinInfoList
        /// </summary>
        /// <param name="_mngrJoinDesigner">Manager that has to be serialized</param>
        /// <param name="_fMayIncludePasswords">A bool, if password may be serialized</param>
        /// <param name="_strSerializeInfoVersion">Version of the Join</param>
        /// <returns>Serialized information</returns>
        public static string Serialize(IJoinDesignerManager _mngrJoinDesigner, bool _fMayIncludePasswords, string _strSerializeInfoVersion)
        {
            // Stays empty when serialization fails, so callers get an empty string rather than an
            // exception.
            string strSerialized = string.Empty;
            try
            {
                // if version information is to old or empty use current version
                if (String.IsNullOrEmpty(_strSerializeInfoVersion) == true || _strSerializeInfoVersion.Length < 13)
                    _strSerializeInfoVersion = CurrentVersion;
                else // length is enough
                    _strSerializeInfoVersion = _strSerializeInfoVersion.Substring(3, 4) + "-" + _strSerializeInfoVersion.Substring(8, 2) + "-" + _strSerializeInfoVersion.Substring(11, 2);

                SerializationWriter serializationWriter = new SerializationWriter();
                serializationWriter.OptimizeForSize = false;

                // The order of writes here defines the format. Deserialize must read the same
                // fields in the same order and under the same version checks.
                serializationWriter.Write(_strSerializeInfoVersion);
                serializationWriter.Write(_mngrJoinDesigner.ManageAllJoinsByJalvoNix);
                serializationWriter.Write(_mngrJoinDesigner.HasOwnGroupForEachTable);
                // The two SQL flags exist only in formats from this version on. Older version keys
                // leave them out.
                if (_strSerializeInfoVersion.CompareTo("2011-04-19") >= 0)
                {
                    serializationWriter.Write(_mngrJoinDesigner.EditSqlAllowed);
                    serializationWriter.Write(_mngrJoinDesigner.UserDefinedSqlStatement);
                }

                int nInterQueryDataJoinInfoListCount = _mngrJoinDesigner.InterQueryDataJoinInfoList.Count;
                int nDataQueryInfoListCount = _mngrJoinDesigner.DataQueryInfoList.Count;

                // write the amount of joins between queries to the serialized file
                serializationWriter.Write(nInterQueryDataJoinInfoListCount);
                serializationWriter.Write(nDataQueryInfoListCount);

                // write the DataQueryInfo data to the serialized file
                foreach (IDataQueryInfo dataQueryInfo in _mngrJoinDesigner.DataQueryInfoList)
                    dataQueryInfo.Serialize(serializationWriter, _fMayIncludePasswords, _strSerializeInfoVersion, _mngrJoinDesigner.UserDefinedSqlStatement);

                // write the DataJoin data to the serialized file
                foreach (IDataJoinInfo dataJoinInfo in _mngrJoinDesigner.InterQueryDataJoinInfoList)
                    dataJoinInfo.Serialize(serializationWriter, _strSerializeInfoVersion);

                serializationWriter.Flush();

                // encrypt serialized information
                strSerialized = Convert.ToBase64String(IZCrypto.EncryptTripleDES(serializationWriter.ToArray()));

            }
            catch (Exception exception)
            {
                IZDumpManager.DumpException(exception);
                string message = exception.Message;
            }

            return strSerialized;
        }

        /// <summary>
        /// <para>This method deserializes a formerly serialized IDataQueryInfo and IDataJoinInfo information and adds them to the IJoinDesignerManager (queries and joins regarding the INFOPROJECT)</para>
        /// </summary>
        /// <param name="_mngrJoinDesigner">Class that management the DataQueryInfos and DataJoinInfos</param>
        /// <param name="_strSerialized">Serialized IDataQueryInfo and IDataJoinInfo information</param>
        public static bool Deserialize(IJoinDesignerManager _mngrJoinDesigner, string _strSerialized)
        {
            // Returns false on any failure. The lists are cleared first, so after a failure the
            // manager may hold only part of the data.
            bool fOk = true;

            try
            {
                _mngrJoinDesigner.DataQueryInfoList.Clear();
                _mngrJoinDesigner.InterQueryDataJoinInfoList.Clear();
                // decrypt serialized information and get a specific deserialization reader
                SerializationReader reader = new SerializationReader(IZCrypto.DecryptTripleDES(Convert.FromBase64String(
                    _strSerialized
                )));

                // get serialization information version at first
                string strVersion = reader.ReadString();

                // get the self defined values -> join order or joins between INFOPROJECTs
                _mngrJoinDesigner.ManageAllJoinsByJalvoNix = reader.ReadBoolean();

                _mngrJoinDesigner.HasOwnGroupForEachTable = reader.ReadBoolean();

                if (strVersion.CompareTo("2011-04-19") >= 0)
                {
                    // The EditSqlAllowed value is read only to advance past it; it is not assigned
                    // back to the manager.
                    reader.ReadBoolean();
                    _mngrJoinDesigner.UserDefinedSqlStatement = reader.ReadBoolean();
                }

                // get the number of inter query joins
                int nInterQueryDataJoinInfoListCount = reader.ReadInt32();
                // get the number of data queries
                int nDataQueryInfosCount = reader.ReadInt32();

                // deserialize the DataQueryInfos wit regard to the serialization version
                for (int i = 0; i < nDataQueryInfosCount; i++)
                {
                    // create a new DataQueryInfo
                    IDataQueryInfo dataQueryInfo = PellaRaFactory.CreateDataQueryInfo(_mngrJoinDesigner, null);

                    // deserialize the DataQueryInfo and add it to the lists in the manager
                    dataQueryInfo.Deserialize(reader, strVersion);
                    // Each query's tables and joins are also copied into the manager's flat lists,
                    // so those lists must be empty or cleared by the caller. Only the query and
                    // inter-query lists are cleared above.
                    _mngrJoinDesigner.DataQueryInfoList.Add(dataQueryInfo);

                    foreach (IDataTableInfo dataTableInfo in dataQueryInfo.DataTableInfoList)
                        _mngrJoinDesigner.DataTableInfoList.Add(dataTableInfo);

                    foreach (IDataJoinInfo dataJoinInfo in dataQueryInfo.DataJoinInfoList)
                        _mngrJoinDesigner.DataJoinInfoList.Add(dataJoinInfo);
                }

                // Initialize all DataSourcePrefixes after loading all DataQueries
                SqlGenerator.InitializeDataSourcePrefix(_mngrJoinDesigner.DataQueryInfoList);

                // deserialize the DataJoinInfos and add them to the lists in the manager
                for (int i = 0; i < nInterQueryDataJoinInfoListCount; i++)
                {
                    IDataJoinInfo dataJoinInfo = PellaRaFactory.CreateDataJoinInfo(_mngrJoinDesigner);
                    dataJoinInfo.Deserialize(reader, strVersion, _mngrJoinDesigner);
                    _mngrJoinDesigner.InterQueryDataJoinInfoList.Add(dataJoinInfo);
                    // Inter-query joins are kept both in their own list and in the combined join
                    // list.
                    _mngrJoinDesigner.DataJoinInfoList.Add(dataJoinInfo);
                }

            }
            catch (Exception exception)
            {
                string message = exception.Message;
                IZDumpManager.DumpException(exception);
                fOk = false;
            }

            return fOk;
        }

        /// <summary>
        /// This property will be used to handle different versions of serialization
        /// </summary>
        public static string CurrentVersion
        {
            get
            {
                // This is the version key written when the caller gives none, or one shorter than
                // 13 characters. Raise it when the format changes, and guard new fields by
                // comparing against it.
                return "2018-04-23";
            }
        }


        /// <summary>
        /// <para>This method converts given bytes in byte-array into a string. Each single byte is expressed in Hex Code symbols (0-9, A-F)</para>
        /// </summary>
        public static string HexConvert(byte[] _ab)
        {
            StringBuilder stb = new StringBuilder();
            try
            {
                // Each byte becomes two upper-case digits, so { 0x0A, 0xFF } gives "0AFF". A null
                // array is caught and gives an empty string.
                for (int i = 0; i < _ab.Length; i++)
                    stb.Append(String.Format("{0:X2}", _ab[i]));
            }
            catch (Exception exception)
            {
                IZDumpManager.DumpException(exception);
                string message = exception.Message;
            }
            return stb.ToString();
        }
        // converts a hex string back to its byte representation.
        /// <summary>
        /// <para>This method converts a string into a byte-array. Used symbols to convert are Hex Code symbols (0-9, A-F)</para>
        /// </summary>
        public static byte[] HexConvert(string _str)
        {
            try
            {
                // Null or empty input gives null, not an empty array.
                if (String.IsNullOrEmpty(_str))
                    return null;

                byte[] ab = new byte[_str.Length / 2];

                // Reads two characters per byte. An odd length makes Substring throw on the last
                // pair, and the exception is caught, so the method returns null. A non-hex pair
                // also leads to null.
                for (int i = 0; i < _str.Length; i += 2)
                    ab[i / 2] = Byte.Parse(_str.Substring(i, 2),
                                          NumberStyles.AllowHexSpecifier);

                return ab;
            }
            catch (Exception exception)
            {
                IZDumpManager.DumpException(exception);
                string message = exception.Message;
            }
            return null;
        }
    }
}
