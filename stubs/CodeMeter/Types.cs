// Stand-in for the data types and options of the licence runtime (namespace CodeMeter) that the
// licence manager reads and passes: access descriptions, box, entry, transfer and network usage
// information. Plain data; the stand-in runtime fills none of them, since it holds no container.
using System;

namespace CodeMeter
{
    public class CmAccess
    {
        [Flags]
        public enum Option : uint
        {
            /// <summary>
            /// Only three of the runtime's access options are defined here; the real API has more.
            /// </summary>
            CM_ACCESS_SUBSYSTEM = 0x0001,
            CM_ACCESS_USEHTTPS = 0x0002,
            CM_ACCESS_DEACTIVATELOCALACCESS = 0x0004
        }
    }

    public class CmAccess2
    {
        public CmAccess.Option Ctrl { get; set; }

        public string Servername { get; set; }

        public ushort BoxMask { get; set; }

        public uint SerialNumber { get; set; }

        public uint FirmCode { get; set; }

        public uint ProductCode { get; set; }

        public uint ProductItemReference { get; set; }
    }

    public class CmBoxInfo
    {
        public ushort BoxMask { get; set; }

        public uint SerialNumber { get; set; }

        public byte MajorVersion { get; set; }

        public byte MinorVersion { get; set; }
    }

    public class CmBoxEntry2
    {
        public enum Status
        {
            TRANSFERSTATUS_BORROWED = 1,
            TRANSFERSTATUS_BORROWEDEXPIRED = 2
        }

        public uint FirmCode { get; set; }

        public uint ProductCode { get; set; }

        public ushort ProductItemRef { get; set; }

        public ushort ModuleRef { get; set; }

        public uint LicenseQuantity { get; set; }

        public Status TransferStatus { get; set; }

        public CmTime ExpirationTime { get; set; } = new CmTime();

        public CmTime MaintenancePeriodEnd { get; set; } = new CmTime();

        public CmTime TransferBorrowExpirationTime { get; set; } = new CmTime();

        public ushort TransferBoxMask { get; set; }

        public uint TransferSerialNumber { get; set; }

        public byte[] TransferId { get; set; } = new byte[0];
    }

    public class CmEntryData
    {
        /// <summary>
        /// Lower 16 bits: the entry option; upper 16 bits: the extended type.
        /// </summary>
        public uint Ctrl { get; set; }

        public uint DataLen { get; set; }

        public byte[] Data { get; set; } = new byte[0];
    }

    public static class CmConvert
    {
        /// <summary>
        /// The entry option part (lower 16 bits) of an entry's control word.
        /// </summary>
        public static uint ToGlobalEntryOption(uint ctrl)
        {
            return ctrl & 0xFFFF;
        }
    }

    public class CmLtHistory
    {
        public enum HistoryStatus
        {
            ACTIVE = 1
        }

        public HistoryStatus Status { get; set; }

        public byte[] TransferId { get; set; } = new byte[0];
    }

    public class CmLtTransferOptions
    {
        public enum eTransferType
        {
            BORROW = 1
        }

        public eTransferType TransferType { get; set; }

        public uint TransferDepth { get; set; }

        public uint MaxBorrowPeriod { get; set; }
    }

    public class CmLtRequest
    {
        public uint FirmCode { get; set; }
    }

    public class CmLtTransfer
    {
        [Flags]
        public enum Option : uint
        {
            CMLTTRANS_DONT_GENERATE_COUNTER = 0x04
        }

        public Option Ctrl { get; set; }

        public CmTime BorrowExpirationTime { get; set; }
    }

    public class CmFas
    {
        public ushort Mask { get; set; }

        public uint Serial { get; set; }
    }

    public class CmActLicenseInfo2
    {
        public uint CmActId { get; set; }
    }

    /// <summary>
    /// System information of a container; the callers only name the type.
    /// </summary>
    public class CmSystem
    {
    }

    public class CmNetInfoCluster
    {
        public uint FirmCode { get; set; }

        public ushort Mask { get; set; }

        public uint Serial { get; set; }

        public ushort ProductItemRef { get; set; }

        public uint TotalLicenses { get; set; }

        public uint UsedLicenses { get; set; }

        public uint FreeLicenses { get; set; }
    }

    public class CmCredential
    {
        public string Username { get; set; }
    }

    public class CmNetInfoUserExt
    {
        public uint FirmCode { get; set; }

        public ushort Mask { get; set; }

        public uint Serial { get; set; }

        public ushort ProductItemRef { get; set; }

        public string ClientAddress { get; set; }

        public CmCredential Credential { get; set; } = new CmCredential();
    }

    public enum CmAccessOption
    {
        CMAPI_CM_ACCESS_LOCAL = 1,
        CMAPI_CM_ACCESS_NETWORKSEARCH = 2
    }

    [Flags]
    public enum CmGetServersOption
    {
        WIBU_CM_GETSERVERS_ALL = 0x01,
        WIBU_CM_GETSERVERS_ACTIVECT = 0x02,
        WIBU_CM_GETSERVERS_CT = 0x04
    }

    public enum CmGetBoxesOption
    {
        CMGETBOXES_ALLBOXINFO = 1
    }

    [Flags]
    public enum CmGetBoxContentsOption
    {
        CMGETBOXCONTENTS_INFO = 0x01,
        CMGETBOXCONTENTS_INFOEXTENDED = 0x02
    }

    public enum CmGetInfoOption
    {
        CM_GETINFO_BOX = 1,
        CM_GETINFO_SYSTEM,
        CM_GETINFO_ENTRYDATA,
        CM_GETINFO_TRANSTARGET,
        CM_GETINFO_LTTRANSFEROPTIONS,
        CM_GETINFO_LTHISTORY,
        CM_GETINFO_ACT20,
        CM_GETINFO_NETCLUSTER,
        CM_GETINFO_NETUSER_EX
    }

    public enum CmExecuteRemoteUpdateOption
    {
        CMREMOTEUPDATEOPTION_LIC = 1
    }

    public enum CmLtFlags
    {
        CMLTFLAG_UPDATE_LICENSE = 1,
        CMLTFLAG_RETURN_LICENSE,
        CMLTFLAG_TRANSFER_FSB
    }

    public enum CmLtCleanupOption
    {
        CMLTCLEANUP_CLIENT = 1
    }

    /// <summary>
    /// Result of the last call on the calling thread.
    /// </summary>
    public enum ErrorCodes2
    {
        /// <summary>
        /// Only the codes this stub returns are defined, while the real runtime has many more, so
        /// these numbers need not match its codes.
        /// </summary>
        CMERROR_NO_ERROR = 0,
        CMERROR_INVALID_PARAMETER,
        CMERROR_INVALID_HANDLE,
        CMERROR_WRONG_HANDLE_TYPE,
        CMERROR_SERVER_NOT_FOUND,
        CMERROR_BOX_NOT_FOUND,
        CMERROR_ENTRY_NOT_FOUND,
        CMERROR_OPERATION_REFUSED
    }
}
