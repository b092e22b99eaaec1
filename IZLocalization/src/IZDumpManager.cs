using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace IZLocalization
{
    /// <summary>
    /// The diagnostic dump of the data access layer: a text file that the host opens and hands
    /// over by its native file handle (<see cref="CreateDumpFile"/>). Exceptions and info texts are
    /// written to it, each entry with its time, until <see cref="CloseDumpFile"/>. With no dump file
    /// open (<see cref="DumpMode"/> None), every call writes nothing.
    /// </summary>
    public static class IZDumpManager
    {
        private static readonly object s_lock = new object();
        private static StreamWriter s_writer;

        public static DumpMode DumpMode { get; private set; } = DumpMode.None;

        /// <summary>
        /// Starts writing to the file of a native handle; a dump file open before is closed first.
        /// The handle stays the host's: closing the dump does not close it.
        /// </summary>
        /// <returns>False when the handle cannot be written to; no dump file is then open.</returns>
        public static bool CreateDumpFile(IntPtr _hFile)
        {
            lock (s_lock)
            {
                CloseDumpFile();
                try
                {
                    var stream = new FileStream(new SafeFileHandle(_hFile, false), FileAccess.Write);
                    s_writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
                    DumpMode = DumpMode.TextFile;
                    return true;
                }
                catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        public static void CloseDumpFile()
        {
            lock (s_lock)
            {
                if (s_writer != null)
                {
                    s_writer.Dispose();
                    s_writer = null;
                }
                DumpMode = DumpMode.None;
            }
        }

        /// <summary>Writes a text as it is, on a line of its own.</summary>
        public static void WriteToDumpFile(string _strText)
        {
            lock (s_lock)
            {
                if (s_writer != null)
                    s_writer.WriteLine(_strText);
            }
        }

        /// <summary>Writes an info text after the current time.</summary>
        public static void DumpInfoText(string _strInfo)
        {
            WriteToDumpFile(Timestamp() + _strInfo);
        }

        public static void DumpException(Exception _ex)
        {
            DumpException(_ex, null);
        }

        /// <summary>Writes an exception (type, message, stack, inner exceptions) with the caller's info about where it happened.</summary>
        public static void DumpException(Exception _ex, string _strInfo)
        {
            if (DumpMode == DumpMode.None)
                return;

            var sb = new StringBuilder();
            sb.Append(Timestamp()).Append("Exception");
            if (!string.IsNullOrEmpty(_strInfo))
                sb.Append(" in ").Append(_strInfo);
            sb.AppendLine();
            sb.Append(_ex);
            WriteToDumpFile(sb.ToString());
        }

        /// <summary>Writes name, version, file version and location of each assembly.</summary>
        public static void DumpAssemblyInfos(params Assembly[] _assemblies)
        {
            foreach (Assembly assembly in _assemblies)
            {
                string strLocation = assembly.Location;
                string strFileVersion = string.IsNullOrEmpty(strLocation) ? string.Empty : FileVersionInfo.GetVersionInfo(strLocation).FileVersion;
                DumpInfoText(string.Format("Assembly {0}, file version {1}, {2}", assembly.FullName, strFileVersion, strLocation));
            }
        }

        private static string Timestamp()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "  ";
        }
    }
}
