/*
 * Gets an OAuth2 access token with the password grant. Login posts the credentials to the tenant's
 * token endpoint, turns a 400 response into a ReasonException that carries the server's error
 * description, and otherwise deserializes the token JSON and returns its access token. The
 * serializer and HttpClient are created once per instance and reused by every Login call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneRel.Core.Models
{
    public class AuthenticationClient
    {
        readonly JsonSerializer _serializer = JsonConstants.CreateSerializer();
        readonly HttpClient _httpClient = new HttpClient();

        public string Resource { get; set; }
        public string TenantId { get; set; }
        public string ClientId { get; set; }

        public virtual async Task<string> Login(string username, string password, CancellationToken token = default(CancellationToken))
        {
            // The host comes from the WELNEREL_SERVER environment variable, with a fixed login
            // host when that is unset; TenantId forms the next path segment.
            HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, String.Format("{0}/{1}/oauth2/token", Environment.GetEnvironmentVariable("WELNEREL_SERVER") ?? "https://login.microsoftonline.com", TenantId));
            message.Content = new FormUrlEncodedContent(new[] {
                new KeyValuePair<string, string>("resource", Resource),
                new KeyValuePair<string, string>("client_id", ClientId),
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("username", username),
                new KeyValuePair<string, string>("password", password),
                new KeyValuePair<string, string>("scope", "openid")
            });

            HttpResponseMessage response = await _httpClient.SendAsync(message, token);
            // A 400 is handled first so its error_description can surface; if the body cannot be
            // parsed, ThrowBadRequest returns and EnsureSuccessStatusCode then throws
            // HttpRequestException for the 400.
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                await ThrowBadRequest(response);
            }
            response.EnsureSuccessStatusCode();

            using (var responseStream = await response.Content.ReadAsStreamAsync())
            using (StreamReader sr = new StreamReader(responseStream))
            using (JsonTextReader reader = new JsonTextReader(sr))
            {
                var tokenResult = _serializer.Deserialize<Token>(reader);
                return tokenResult.AccessToken;
            }
        }

        /// <summary>
        /// The ReasonException thrown here is not among the caught types, so it propagates; a body
        /// that is not valid JSON is swallowed and the method returns normally.
        /// </summary>
        private async Task ThrowBadRequest(HttpResponseMessage response)
        {
            try
            {
                String content = await response.Content.ReadAsStringAsync();
                throw new ReasonException(new Reason(JObject.Parse(content)["error_description"].Value<string>()));
            }
            catch (IndexOutOfRangeException) { }
            catch (JsonException) { }
        }

        [DataContract]
        public class Token
        {
            [DataMember(Name = "expires_on")]
            public long ExpiresOn { get; }
            [DataMember(Name = "access_token")]
            public string AccessToken { get; set; }
        }
    }
}
