/*
 * Appends log text to a file, either at a given path or at a per-day file under the local
 * application data folder. Each call opens, appends and closes the file, so nothing is buffered,
 * and Clear leaves existing content alone.
 */
using System;
using System.IO;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    /// <summary>
    /// Schreibt Text in eine Datei. Dabei wird nach Datum der Inhalt in entsprechende Dateien aufgeteilt.
    /// </summary>
    public class FileTextSink : ITextSink
    {
        private readonly string _filename;

        public FileTextSink(string filename)
        {
            _filename = filename;
            CreateDirectoryForFile(_filename);
        }

        public FileTextSink(Func<DateTime> now)
        {
            // The date is read once here, so a sink kept past midnight keeps writing to the
            // earlier day's file.
            _filename = GetFilename(now);
            CreateDirectoryForFile(_filename);
        }

        public void Append(string text)
        {
            File.AppendAllText(this._filename, text);
        }

        public void AppendLine(string text)
        {
            if (!text.EndsWith(Environment.NewLine))
            {
                text += Environment.NewLine;
            }

            File.AppendAllText(this._filename, text);
        }

        public void Clear()
        {
        }

        private void CreateDirectoryForFile(string path)
        {
            string dir = Path.GetDirectoryName(path);
            // A bare file name has no directory part, so there is nothing to create.
            if (string.IsNullOrEmpty(dir))
            {
                return;
            }

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        private string GetFilename(Func<DateTime> getNow)
        {
            // The two-digit year, month and day name the file, in the form log-yy-MM-dd.txt.
            string dateString = getNow.Invoke().ToString("yy-MM-dd");
            string logFileName = "log-" + dateString + ".txt";

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LicenseManager", logFileName);
        }
    }
}
