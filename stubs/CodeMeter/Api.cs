// Stand-in for the licence runtime's API (namespace CodeMeter) that the licence manager calls.
// It answers like a local runtime that holds no container and no licence: the subsystem opens,
// lists no servers, boxes or entries, and every container, firm item or licence access and every
// licence operation (activation, borrowing, return, update) is refused with an error code that
// CmGetLastErrorCode2 reports.
using System;
using System.Collections.Generic;

namespace CodeMeter
{
    /// <summary>
    /// A handle given out by <see cref="Api.CmAccess2"/>; only subsystem handles exist here.
    /// </summary>
    public sealed class HCMSysEntry
    {
        internal HCMSysEntry()
        {
        }
    }

    public class Api
    {
        private const string Localhost = "127.0.0.1";

        private readonly HashSet<HCMSysEntry> _openHandles = new HashSet<HCMSysEntry>();

        [ThreadStatic]
        private static ErrorCodes2 _lastError;

        public HCMSysEntry CmAccess2(CmAccessOption option, CmAccess2 access)
        {
            if (access == null)
            {
                return Fail<HCMSysEntry>(ErrorCodes2.CMERROR_INVALID_PARAMETER, null);
            }

            // No network server is reachable: a search for a named remote server finds nothing.
            if (option == CmAccessOption.CMAPI_CM_ACCESS_NETWORKSEARCH && !IsLocal(access.Servername))
            {
                return Fail<HCMSysEntry>(ErrorCodes2.CMERROR_SERVER_NOT_FOUND, null);
            }

            if ((access.Ctrl & CmAccess.Option.CM_ACCESS_SUBSYSTEM) != 0)
            {
                var handle = new HCMSysEntry();
                lock (_openHandles)
                {
                    _openHandles.Add(handle);
                }

                _lastError = ErrorCodes2.CMERROR_NO_ERROR;
                return handle;
            }

            // The runtime holds no container, so neither a container, a firm item nor a licence
            // can be opened.
            bool containerNamed = access.BoxMask != 0 || access.SerialNumber != 0;
            return Fail<HCMSysEntry>(containerNamed ? ErrorCodes2.CMERROR_BOX_NOT_FOUND : ErrorCodes2.CMERROR_ENTRY_NOT_FOUND, null);
        }

        public bool CmRelease(HCMSysEntry handle)
        {
            bool removed;
            lock (_openHandles)
            {
                removed = handle != null && _openHandles.Remove(handle);
            }

            _lastError = removed ? ErrorCodes2.CMERROR_NO_ERROR : ErrorCodes2.CMERROR_INVALID_HANDLE;
            return removed;
        }

        public ErrorCodes2 CmGetLastErrorCode2()
        {
            return _lastError;
        }

        public Version CmGetVersion(HCMSysEntry handle)
        {
            if (!IsOpen(handle))
            {
                return Fail<Version>(ErrorCodes2.CMERROR_INVALID_HANDLE, null);
            }

            _lastError = ErrorCodes2.CMERROR_NO_ERROR;
            return typeof(Api).Assembly.GetName().Version;
        }

        public string[] CmGetServers(CmGetServersOption option)
        {
            // No other server announces itself on the network.
            _lastError = ErrorCodes2.CMERROR_NO_ERROR;
            return new string[0];
        }

        public CmBoxInfo[] CmGetBoxes(HCMSysEntry handle, CmGetBoxesOption option)
        {
            if (!IsOpen(handle))
            {
                return Fail(ErrorCodes2.CMERROR_INVALID_HANDLE, new CmBoxInfo[0]);
            }

            _lastError = ErrorCodes2.CMERROR_NO_ERROR;
            return new CmBoxInfo[0];
        }

        public CmBoxEntry2[] CmGetBoxContents2(HCMSysEntry handle, CmGetBoxContentsOption option, uint firmCode, CmBoxInfo box)
        {
            if (!IsOpen(handle))
            {
                return Fail(ErrorCodes2.CMERROR_INVALID_HANDLE, new CmBoxEntry2[0]);
            }

            // Every box asked for is unknown, since there is none.
            return Fail(ErrorCodes2.CMERROR_BOX_NOT_FOUND, new CmBoxEntry2[0]);
        }

        public object CmGetInfo(HCMSysEntry handle, CmGetInfoOption option)
        {
            if (!IsOpen(handle))
            {
                return Fail<object>(ErrorCodes2.CMERROR_INVALID_HANDLE, null);
            }

            _lastError = ErrorCodes2.CMERROR_NO_ERROR;
            switch (option)
            {
                // Network usage of the subsystem: nobody uses a licence here.
                case CmGetInfoOption.CM_GETINFO_NETCLUSTER:
                    return new CmNetInfoCluster[0];

                case CmGetInfoOption.CM_GETINFO_NETUSER_EX:
                    return new CmNetInfoUserExt[0];

                // Everything else describes a container, firm item or licence handle, which a
                // subsystem handle is not.
                default:
                    return Fail<object>(ErrorCodes2.CMERROR_WRONG_HANDLE_TYPE, null);
            }
        }

        public bool CmExecuteRemoteUpdate(HCMSysEntry handle, CmExecuteRemoteUpdateOption option, byte[] update, byte[] context, out CmFas[] containers)
        {
            containers = new CmFas[0];
            return Refuse(handle);
        }

        public bool CmLtCreateContext(HCMSysEntry handle, CmLtFlags flags, CmLtRequest request, byte[] context, out byte[] result)
        {
            result = null;
            return Refuse(handle);
        }

        public bool CmLtCreateReceipt(HCMSysEntry handle, CmLtFlags flags, CmLtRequest request, out byte[] receipt)
        {
            receipt = null;
            return Refuse(handle);
        }

        public bool CmLtDoTransfer(HCMSysEntry handle, CmLtFlags flags, CmLtTransfer transfer, byte[] request, out byte[] update)
        {
            update = null;
            return Refuse(handle);
        }

        public bool CmLtImportUpdate(HCMSysEntry handle, CmLtFlags flags, byte[] update)
        {
            return Refuse(handle);
        }

        public bool CmLtConfirmTransfer(HCMSysEntry handle, CmLtFlags flags, byte[] receipt)
        {
            return Refuse(handle);
        }

        public bool CmLtCleanup(HCMSysEntry handle, CmLtCleanupOption option)
        {
            return Refuse(handle);
        }

        private bool Refuse(HCMSysEntry handle)
        {
            // A licence operation needs a container or licence handle, which is never given out.
            return Fail(IsOpen(handle) ? ErrorCodes2.CMERROR_OPERATION_REFUSED : ErrorCodes2.CMERROR_INVALID_HANDLE, false);
        }

        private bool IsOpen(HCMSysEntry handle)
        {
            lock (_openHandles)
            {
                return handle != null && _openHandles.Contains(handle);
            }
        }

        private static bool IsLocal(string server)
        {
            return string.IsNullOrEmpty(server) || server == Localhost || string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase);
        }

        private static T Fail<T>(ErrorCodes2 error, T result)
        {
            _lastError = error;
            return result;
        }
    }
}
