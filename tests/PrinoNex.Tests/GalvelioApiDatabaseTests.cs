/*
 * Runs the Galvelio web API source against a local server process that serves the JSON files the
 * constructor writes. The constructor picks a free port, starts the server with the port, the data
 * folder and the token, and waits for its first line of output. Dispose kills the server and
 * removes the folder. The test follows the wizard steps, then restores the source and reads its
 * records in pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace PrinoNex.Tests
{
    /// <summary>
    /// The Galvelio web API source against the stand-in server stubs/GalvelioApi on a loopback port.
    /// </summary>
    public class GalvelioApiDatabaseTests : IDisposable
    {
        private const string Token = "token-of-the-test";
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Process m_server;
        private readonly string m_strApiUrl;

        public GalvelioApiDatabaseTests()
        {
            Directory.CreateDirectory(m_strFolder);
            // Project p1 has a record file and p2 has none, and the Miller record holds a null
            // city.
            File.WriteAllText(Path.Combine(m_strFolder, "projects.json"),
                "[{\"ProjectId\": \"p1\", \"ProjectName\": \"Orders\"}, {\"ProjectId\": \"p2\", \"ProjectName\": \"Empty\"}]");
            File.WriteAllText(Path.Combine(m_strFolder, "p1.json"),
                "{\"Attributes\": [{\"Name\": \"Customer\"}, {\"Name\": \"City\"}, {\"Name\": \"Amount\"}]," +
                " \"AttributeGroups\": []," +
                " \"Records\": [[\"Smith\", \"Boston\", \"12.5\"], [\"Miller\", null, \"7\"], [\"O'Neil\", \"Paris\", \"30\"]]}");

            // Port 0 lets the system pick a free port, and the listener is stopped so that the
            // server can bind to it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int nPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            string strServer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalvelioApi.exe");
            string strArguments = nPort + " \"" + m_strFolder + "\" " + Token;
            // The Mono.Runtime type exists only under Mono, where the exe is launched through the
            // mono command with its quoted path first.
            bool fMono = Type.GetType("Mono.Runtime") != null;
            m_server = Process.Start(new ProcessStartInfo(fMono ? "mono" : strServer, fMono ? "\"" + strServer + "\" " + strArguments : strArguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            m_server.StandardOutput.ReadLine(); // it listens once it says so
            m_strApiUrl = "http://127.0.0.1:" + nPort + "/api/galvelio-dataloader/Dataloader/";
        }

        public void Dispose()
        {
            m_server.Kill();
            // Waiting for the exit makes sure the process is gone before its folder is deleted.
            m_server.WaitForExit();
            Directory.Delete(m_strFolder, true);
        }

        [Fact]
        public void GalvelioApi_JobRuns()
        {
            Assert.False(PrinoNexFactory.CreateGalvelioApiDatabase(m_strApiUrl, "wrong token").TestConnection());

            // As the wizard pages do: connect, pick the project, then its attributes.
            IZGalvelioApiDatabase database = (IZGalvelioApiDatabase)PrinoNexFactory.CreateGalvelioApiDatabase(m_strApiUrl, Token);
            Assert.True(database.TestConnection());
            List<GalvelioProjectDto> projects = database.GetProjects();
            Assert.Equal(new[] { "Orders", "Empty" }, projects.ConvertAll(p => p.ProjectName));
            database.ProjectDto = projects[0];
            List<AttributeDto> attributes = database.GetAttributes(database.ProjectDto);
            // Dropping City leaves two columns, so each row below carries only Customer and
            // Amount.
            database.Attributes = attributes.FindAll(a => a.Name != "City");
            database.NumberOfRecords = database.GetNumberOfRecords(database.ProjectDto.ProjectId);
            Assert.Equal(3, database.NumberOfRecords);

            List<TableInfo> tables = new List<TableInfo>();
            // Only the picked project is listed as a table, and Empty is not.
            Assert.True(database.ReadDataTables(null, ref tables, false));
            Assert.Equal(new[] { "Orders" }, DatabaseJob.TableNames(tables));
            List<ColumnInfo> columns = null;
            Assert.True(database.ReadDataColumns(ref columns, null, "Orders", null));
            Assert.Equal(new[] { "Customer", "Amount" }, columns.ConvertAll(c => c.ColumnName));

            IPrinoNex restored = DatabaseJob.Restore(database, ProviderType.GalvelioApi);
            DataTable schema;
            // The visible column indexes are null and the schema still has two rows, so the
            // restored source keeps the attribute choice from its connect info.
            List<object[]> rows = DatabaseJob.ReadAllRows(restored, null, null, null, null, out schema);
            Assert.Equal(2, schema.Rows.Count);
            Assert.Equal(3, rows.Count);
            Assert.Equal(new object[] { "Smith", "12.5" }, rows[0]);
            Assert.Equal(new object[] { "O'Neil", "30" }, rows[2]);
        }
    }
}
