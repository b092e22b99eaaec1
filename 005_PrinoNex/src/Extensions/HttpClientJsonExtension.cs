/*
 * Helpers that move JSON through streams using Newtonsoft.Json and UTF-8 without a byte order
 * mark. ReadFromJsonAsync reads the content stream and hands it to DeserializeJsonIntoStream.
 * PostAsJsonAsync serializes the value into a MemoryStream through SerializeJsonIntoStream,
 * rewinds that stream and posts it as application/json.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PrinoNex.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class HttpClientJsonExtension
    {
        public static async Task<T> ReadFromJsonAsync<T>(this HttpContent httpContent)
        {
            return DeserializeJsonIntoStream<T>(await httpContent.ReadAsStreamAsync());
        }

        public static T DeserializeJsonIntoStream<T>(Stream stream)
        {
            // The JsonTextReader closes the StreamReader on dispose, and the StreamReader closes
            // the passed stream, so the stream cannot be reused after this call.
            using (var streamReader = new StreamReader(stream, new UTF8Encoding(false)))
            using (var jsonTextReader = new JsonTextReader(streamReader))
            {
                var jsonSerializer = new JsonSerializer();
                return jsonSerializer.Deserialize<T>(jsonTextReader);
            }
        }

        public static Task<HttpResponseMessage> PostAsJsonAsync<T>(this HttpClient httpClient, string requestUri, T data, bool ignoreNullValues = false)
        {
            var settings = new JsonSerializerSettings()
            {
                NullValueHandling = ignoreNullValues ? NullValueHandling.Ignore : NullValueHandling.Include
            };

            var stream = new MemoryStream();

            SerializeJsonIntoStream(data, stream, settings);
            // The writer leaves the position at the end of the written JSON. Without rewinding,
            // StreamContent would send an empty body.
            stream.Seek(0, SeekOrigin.Begin);

            var content = new StreamContent(stream);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

            return httpClient.PostAsync(requestUri, content);
        }

        public static void SerializeJsonIntoStream(object value, Stream stream, JsonSerializerSettings settings = null)
        {
            // leaveOpen is true, so disposing the writers keeps the MemoryStream open for
            // PostAsJsonAsync to send.
            using (var streamWriter = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            using (var jsonTextWriter = new JsonTextWriter(streamWriter) { Formatting = Formatting.None })
            {
                var jsonSerializer = settings != null
                    ? JsonSerializer.Create(settings)
                    : JsonSerializer.Create();
                jsonSerializer.Serialize(jsonTextWriter, value);
                // Pushes buffered text into the stream before the using blocks end.
                jsonTextWriter.Flush();
            }
        }
    }
}
