/*
 * Checks that IZDumpManager writes exception and info texts into a file handed over as a native
 * handle only between CreateDumpFile and CloseDumpFile, with DumpMode going from TextFile back to
 * None.
 */
using System;
using System.IO;
using IZLocalization;
using Xunit;

namespace IZLocalization.Tests
{
    public class IZDumpManagerTests
    {
        [Fact]
        public void DumpFile_ReceivesExceptionAndInfoText_OnlyWhileOpen()
        {
            string strPath = Path.GetTempFileName();
            try
            {
                // The host opens the file and hands over its native handle.
                using (var fileHost = new FileStream(strPath, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    // Sent before CreateDumpFile, so this text must not appear in the file.
                    IZDumpManager.DumpInfoText("before open");

                    Assert.True(IZDumpManager.CreateDumpFile(fileHost.SafeFileHandle.DangerousGetHandle()));
                    Assert.Equal(DumpMode.TextFile, IZDumpManager.DumpMode);
                    IZDumpManager.DumpException(new InvalidOperationException("query failed"), "ExecuteSqlStatement _strSql='SELECT 1'");
                    IZDumpManager.DumpInfoText("PreExecuteQuery info");
                    IZDumpManager.CloseDumpFile();

                    Assert.Equal(DumpMode.None, IZDumpManager.DumpMode);
                    IZDumpManager.DumpInfoText("after close");
                }

                string strDump = File.ReadAllText(strPath);
                // The exception is written as its type name, a colon and its message.
                Assert.Contains("InvalidOperationException: query failed", strDump);
                Assert.Contains("ExecuteSqlStatement _strSql='SELECT 1'", strDump);
                Assert.Contains("PreExecuteQuery info", strDump);
                Assert.DoesNotContain("before open", strDump);
                Assert.DoesNotContain("after close", strDump);
            }
            finally
            {
                // Closing again here keeps the shared static dump state closed even when an
                // assertion above fails.
                IZDumpManager.CloseDumpFile();
                File.Delete(strPath);
            }
        }
    }
}
