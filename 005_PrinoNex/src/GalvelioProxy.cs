/*
 * Client for a REST API authenticated by a bearer token: each public method sends one request
 * relative to the configured base URL. On a non-success status every method except TestConnection
 * throws an Exception carrying only the reason phrase; otherwise the JSON body is deserialized
 * into the matching DTO. GetProjects returns the project DTOs that the POST methods for
 * attributes, attribute groups and contents take as input.
 */
using PrinoNex.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace PrinoNex
{
    public class GalvelioProxy : IApiProxy
    {
        private readonly string apiUrl;

        private readonly string token;

        /// <summary>
        /// Evaluated on every access, so each request below runs on its own newly built client and
        /// handler.
        /// </summary>
        private HttpClient HttpClient => GetHttpClient();

        public GalvelioProxy(string apiUrl, string token)
        {
            this.apiUrl = apiUrl;
            this.token = token;
        }

        private HttpClient GetHttpClient()
        {
            // The handler decompresses gzip and deflate responses before the body is read as JSON.
            var client = new HttpClient(
                    new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate
                    }
                );

            // Relative paths such as GetProjectList resolve against this; new Uri throws if apiUrl
            // is not an absolute URI.
            client.BaseAddress = new Uri(apiUrl);
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("AcceptEncoding", "gzip");
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

            return client;
        }

        public async Task<List<GalvelioProjectDto>> GetProjects()
        {
            var response = await HttpClient.GetAsync("GetProjectList")
                .ConfigureAwait(false);

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(
                    response.ReasonPhrase
                );
            }

            return await response.Content.ReadFromJsonAsync<List<GalvelioProjectDto>>()
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Same error handling as GetProjects; the project is sent as the JSON request body.
        /// </summary>
        public async Task<List<AttributeDto>> GetAttributes(GalvelioProjectDto projectDto)
        {
            var response = await HttpClient.PostAsJsonAsync("GetAttributeList", projectDto, false)
                .ConfigureAwait(false);

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(
                    response.ReasonPhrase
                );
            }

            return await response.Content.ReadFromJsonAsync<List<AttributeDto>>()
                .ConfigureAwait(false);
        }

        public async Task<List<JalvoNixAttributeGroupDto>> GetAttributeGroups(GalvelioProjectDto projectDto)
        {
            var response = await HttpClient.PostAsJsonAsync("GetAttributeGroupList", projectDto, false)
                .ConfigureAwait(false);

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(
                    response.ReasonPhrase
                );
            }

            return await response.Content.ReadFromJsonAsync<List<JalvoNixAttributeGroupDto>>()
                .ConfigureAwait(false);
        }

        public async Task<JalvoNixContentDto> GetContents(ContentRequestDto contentRequestDto)
        {
            // The request body holds the attribute list together with the project.
            var response = await HttpClient.PostAsJsonAsync("GetContents", contentRequestDto, false)
                .ConfigureAwait(false);

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(
                    response.ReasonPhrase
                );
            }

            return await response.Content.ReadFromJsonAsync<JalvoNixContentDto>()
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Returns false instead of throwing on a non-success status; a request that fails
        /// outright, such as an unreachable host, still throws from GetAsync.
        /// </summary>
        public async Task<bool> TestConnection()
        {
            var response = await HttpClient.GetAsync("")
                .ConfigureAwait(false);

            return response.IsSuccessStatusCode;
        }

        public async Task<int> GetNumberOfRecords(string projectId)
        {
            // projectId goes into the path as is, e.g. GetNumberOfRecords/42, and the body is read
            // as a bare JSON integer.
            var response = await HttpClient.GetAsync($"GetNumberOfRecords/{projectId}")
                .ConfigureAwait(false);

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(
                    response.ReasonPhrase
                );
            }

            return await response.Content.ReadFromJsonAsync<int>()
                .ConfigureAwait(false);
        }
    }
}
