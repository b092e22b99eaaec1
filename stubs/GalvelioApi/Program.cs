// Stand-in for the Galvelio web API server (its data loader service) that PrinoNex's GalvelioProxy
// calls. It serves, on http://127.0.0.1:PORT/, the routes the proxy uses, below any base path
// (the client builds <Url>/api/galvelio-dataloader/Dataloader/):
//   GET  <base>/                          200 when the bearer token is accepted (the connection test)
//   GET  <base>/GetProjectList            the projects
//   POST <base>/GetAttributeList          the attributes of the project in the body
//   POST <base>/GetAttributeGroupList     the attribute groups of that project
//   POST <base>/GetContents               the values of the requested attributes of the project
//   GET  <base>/GetNumberOfRecords/{id}   the number of records of a project
// Every request needs "Authorization: Bearer <token>" with the token given on the command line,
// otherwise it gets 401.
//
// Usage: GalvelioApi.exe PORT DATAFOLDER TOKEN
// DATAFOLDER holds projects.json (a list of {ProjectId, ProjectName, TableName, Description}) and,
// per project, <ProjectId>.json: {"Attributes": [{Name, DatabaseName, ParentAttributeGroupName,
// IsFormulaOrAggregated}...], "AttributeGroups": [{Name, ParentAttributeGroupName, Type}...],
// "Records": [["value of attribute 1", ...], ...]} with one value per attribute, in their order.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalvelioApi
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: GalvelioApi.exe PORT DATAFOLDER TOKEN");
                return 2;
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("Galvelio API stand-in listening on port " + args[0]);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, args[1], args[2]);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    Send(context.Response, 500, "\"" + ex.Message + "\"");
                }
            }
        }

        private static void Answer(HttpListenerContext context, string dataFolder, string token)
        {
            HttpListenerRequest request = context.Request;
            if (request.Headers["Authorization"] != "Bearer " + token)
            {
                Send(context.Response, 401, "\"Unauthorized\"");
                return;
            }

            string[] segments = request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string route = segments.Length > 0 ? segments[segments.Length - 1] : string.Empty;
            string parent = segments.Length > 1 ? segments[segments.Length - 2] : string.Empty;
            JObject body = null;
            if (request.HttpMethod == "POST")
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = JObject.Parse(reader.ReadToEnd());
                }
            }

            if (request.HttpMethod == "GET" && route == "GetProjectList")
            {
                Send(context.Response, 200, File.ReadAllText(Path.Combine(dataFolder, "projects.json")));
            }
            else if (request.HttpMethod == "GET" && parent == "GetNumberOfRecords")
            {
                Send(context.Response, 200, ((JArray)LoadProject(dataFolder, route)["Records"]).Count.ToString());
            }
            else if (request.HttpMethod == "POST" && route == "GetAttributeList")
            {
                Send(context.Response, 200, LoadProject(dataFolder, (string)body["ProjectId"])["Attributes"].ToString());
            }
            else if (request.HttpMethod == "POST" && route == "GetAttributeGroupList")
            {
                Send(context.Response, 200, LoadProject(dataFolder, (string)body["ProjectId"])["AttributeGroups"].ToString());
            }
            else if (request.HttpMethod == "POST" && route == "GetContents")
            {
                Send(context.Response, 200, GetContents(LoadProject(dataFolder, (string)body["Project"]["ProjectId"]), (JArray)body["Attributes"]));
            }
            else if (request.HttpMethod == "GET" && request.Url.AbsolutePath.EndsWith("/"))
            {
                Send(context.Response, 200, "\"Galvelio data loader\"");
            }
            else
            {
                Send(context.Response, 404, "\"Not found\"");
            }
        }

        private static JObject LoadProject(string dataFolder, string projectId)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(dataFolder, Path.GetFileName(projectId) + ".json")));
        }

        /// <summary>
        /// The columns of the requested attributes (by name, in the requested order) of every record.
        /// </summary>
        private static string GetContents(JObject project, JArray requested)
        {
            JArray attributes = (JArray)project["Attributes"];
            int[] columns = requested.Select(r => attributes.ToList().FindIndex(a => (string)a["Name"] == (string)r["Name"])).ToArray();
            if (columns.Contains(-1))
            {
                throw new ArgumentException("Unknown attribute");
            }

            JObject content = new JObject
            {
                ["AttributeGroups"] = project["AttributeGroups"],
                ["Attributes"] = new JArray(requested.Select(r => (string)r["Name"])),
                ["Values"] = new JArray(((JArray)project["Records"]).Select(record => new JArray(columns.Select(c => record[c]))))
            };
            return content.ToString(Formatting.None);
        }

        private static void Send(HttpListenerResponse response, int statusCode, string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            response.StatusCode = statusCode;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }
    }
}
