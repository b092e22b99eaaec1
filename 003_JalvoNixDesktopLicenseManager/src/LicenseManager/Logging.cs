using System;
using System.IO;

namespace LicenseManager
{
    /// <summary>
    /// Writes the text log of a <see cref="WibuLicenseManager"/> and the transfer files (WibuCmRaC,
    /// WibuCmRaU, WibuCmRaR) it creates, into the base log path.
    /// </summary>
    public class Logging
    {
        private readonly object _sync = new object();
        private readonly string _baseLogPath;
        private readonly uint _firmCode;

        public Logging(string baseLogPath, uint firmCode)
        {
            _baseLogPath = baseLogPath;
            _firmCode = firmCode;
        }

        /// <summary>
        /// The text log, one file per firm code, e.g. WibuLicenseManager-6000402.log.
        /// </summary>
        public string LogFileName => Path.Combine(_baseLogPath, $"WibuLicenseManager-{_firmCode}.log");

        /// <summary>
        /// Appends a line with the local time in front.
        /// </summary>
        public void WriteEntry(string text)
        {
            lock (_sync)
            {
                Directory.CreateDirectory(_baseLogPath);
                File.AppendAllText(LogFileName, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {text}{Environment.NewLine}");
            }
        }

        /// <summary>
        /// Saves a transfer file of the container, its kind as the extension, e.g.
        /// 130-1234567-20240305-104237.WibuCmRaC, and notes it in the text log.
        /// </summary>
        public void WriteFile(string fileType, byte[] content, CmContainer container)
        {
            string fileName = Path.Combine(_baseLogPath, $"{container}-{DateTime.Now:yyyyMMdd-HHmmss}.{fileType}");
            lock (_sync)
            {
                Directory.CreateDirectory(_baseLogPath);
                File.WriteAllBytes(fileName, content ?? new byte[0]);
            }

            WriteEntry($"{fileType} written: {fileName}");
        }
    }
}
