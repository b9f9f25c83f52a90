/*
 * Sends the game's HTTP API calls as JSON and reads the JSON replies, adding a Bearer token when
 * one is held. Each public call builds a relative path and goes through SendAsync. SendAsync uses
 * CreateRequest to put Host and /api in front of the path, then sends the request. On a 401 while
 * a token is held, it drops the token, logs in again through AuthenticationClient with the stored
 * Username and Password, and resends once. EnsureSuccessStatusCode then turns failures into
 * exceptions, and typed calls deserialize the body on a task. Username, Password and AuthToken are
 * shared mutable state read by every request.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneRel.Core.Models
{
    public class GameClient
    {
        /// <summary>
        /// The retry limit for GetState. A count of 1 allows one retry, so there are at most two
        /// attempts, with ForegroundDelay milliseconds between them.
        /// </summary>
        private const int ForegroundRetries = 1;
        private const int ForegroundDelay = 1000;
        private const string UrlFormat = "{0}/api/{1}";
        private readonly Logger _logger;
        private readonly HttpClient _client;
        private readonly JsonSerializer _serializer = JsonConstants.CreateSerializer();

        public GameClient(Logger logger)
        {
            _logger = logger;

            // The platform may supply its own message handler; when it gives null, the default
            // HttpClient handler is used.
            var handler = Platform.HttpHandler;
            if (handler != null)
                _client = new HttpClient(handler);
            else
                _client = new HttpClient();

            // Gzip is requested only when the platform says the Accept-Encoding header must be
            // added by hand.
            if (Platform.IsGzipHeaderRequired)
                _client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));

            // The default target until Host is set. CreateRequest reads Host on every call, so a
            // change affects later requests only.
            Host = "http://localhost:8080";
        }

        public string Host { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string AuthToken { get; set; }

        public async Task<GameState> GetState(LoginRequest request, CancellationToken token = default(CancellationToken))
        {
            // Authentication runs once before the loop, so retries reuse whatever token it
            // produced.
            await AuthenticateIfNeeded(token);

            int count = 0;
            while (true)
            {
                try
                {
                    return await SendAsync<GameState>(HttpMethod.Post, "game/state", request, token);
                }
                catch (Exception)
                {
                    // Trace: the first failure makes count 1, which is not above
                    // ForegroundRetries, so it waits and retries. A second failure makes count 2
                    // and rethrows. Any exception type counts, including a cancellation from
                    // token, and the delay itself ignores token.
                    if (++count > ForegroundRetries)
                        throw;
                    await Task.Delay(ForegroundDelay);
                }
            }
        }

        public Task CheckUsername(string username, CancellationToken token = default(CancellationToken))
        {
            // Only success matters here. The deserialized string is discarded, and a failing
            // status surfaces as an exception.
            return SendAsync<string>(HttpMethod.Get, "username?name=" + Uri.EscapeUriString(username), null, token);
        }

        public async Task<LoginResponse> Login(LoginRequest request)
        {
            await AuthenticateIfNeeded();
            return await SendAsync<LoginResponse>(HttpMethod.Post, "login", request);
        }

        public async Task<LoginResponse> NewUser(LoginRequest request)
        {
            // This call is sent without authenticating first. The new account's credentials are
            // then stored and any old token cleared, so AuthenticateIfNeeded logs in as the new
            // user. If the response or its State is null, Username becomes null and no login
            // happens.
            LoginResponse response = await SendAsync<LoginResponse>(HttpMethod.Post, "user", request);
            Username = response?.State?.Username;
            Password = request.Password;
            AuthToken = null;
            await AuthenticateIfNeeded();

            return response;
        }

        public async Task<ActionResponse> RunAction(ActionRequest request)
        {
            await AuthenticateIfNeeded();
            return await SendAsync<ActionResponse>(HttpMethod.Post, "game/action", request);
        }

        public async Task SendAnalytics(AnalyticsRequest request)
        {
            await AuthenticateIfNeeded();
            await SendAsync(HttpMethod.Post, "game/analytics", request);
        }

        public async Task AuthenticateIfNeeded(CancellationToken token = default(CancellationToken))
        {
            // Logs in only when no token is held and both credentials are non-empty. Otherwise it
            // does nothing, and requests go out without an Authorization header.
            if (string.IsNullOrEmpty(AuthToken) && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
                AuthToken = await ServiceContainer.Resolve<AuthenticationClient>().Login(Username, Password, token);
        }

        public async Task RestartUser()
        {
            await SendAsync(HttpMethod.Post, "user/restart");
        }

        public Task<FriendMatch[]> MatchFriends(FriendsRequest request)
        {
            return SendAsync<FriendMatch[]>(HttpMethod.Post, "friends/match", request);
        }

        public Task<ActionResponse> RunAdminAction(string playerId, string path, Dictionary<string, ParameterValue> parameters)
        {
            return SendAsync<ActionResponse>(HttpMethod.Post, $"game/admin/{playerId}?path={path}", parameters);
        }

        public Task<ActionResponse> RunBulkAdminAction(string playerId, ActionRequest[] requests)
        {
            return SendAsync<ActionResponse>(HttpMethod.Post, $"game/admin/bulk/{playerId}", requests);
        }

        public Task<ActionResponse> RunAdminAction(string elementId, string instanceId, string path, Dictionary<string, ParameterValue> parameters)
        {
            return SendAsync<ActionResponse>(HttpMethod.Post, $"game/admin/{elementId}/{instanceId}?path={path}", parameters);
        }

        public Task<ActionResponse> RunBulkAdminAction(string elementId, string instanceId, ActionRequest[] requests)
        {
            return SendAsync<ActionResponse>(HttpMethod.Post, $"game/admin/bulk/{elementId}/{instanceId}", requests);
        }

        public async Task<JObject> Performance(Element element, int count)
        {
            return await SendAsync<JObject>(HttpMethod.Post, "performance/" + count, element);
        }

        private HttpRequestMessage CreateRequest(HttpMethod method, string url, object content = null)
        {
            url = string.Format(UrlFormat, Host, url);
            HttpRequestMessage message = new HttpRequestMessage(method, url);

            if (!string.IsNullOrEmpty(AuthToken))
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", AuthToken);

            if (content != null)
                message.Content = new JsonContent(_serializer, content);

            return message;
        }

        public virtual async Task SendAsync(HttpMethod method, string url, object content = null, CancellationToken token = default(CancellationToken))
        {
            HttpRequestMessage message = CreateRequest(method, url, content);
            HttpResponseMessage response = await _client.SendAsync(message, token);
            // A 401 is retried only when a token was sent. The token is dropped, fetched again
            // from the stored credentials, and the request resent once. A fresh HttpRequestMessage
            // is built because HttpClient will not send the same message instance twice.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(AuthToken))
            {
                AuthToken = null;
                await AuthenticateIfNeeded(token);
                message = CreateRequest(method, url, content);
                response = await _client.SendAsync(message, token);
            }
            // A second 401, or any other failure, throws here.
            await EnsureSuccessStatusCode(response);
        }

        public virtual async Task<T> SendAsync<T>(HttpMethod method, string url, object content = null, CancellationToken token = default(CancellationToken))
        {
            HttpRequestMessage message = CreateRequest(method, url, content);
            HttpResponseMessage response = await _client.SendAsync(message, token);
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(AuthToken))
            {
                AuthToken = null;
                await AuthenticateIfNeeded(token);
                message = CreateRequest(method, url, content);
                response = await _client.SendAsync(message, token);
            }
            await EnsureSuccessStatusCode(response);

            if (method == HttpMethod.Get && response.StatusCode == System.Net.HttpStatusCode.NotFound)
                return default(T);

            using (var stream = await response.Content.ReadAsStreamAsync())
            {
                return await Deserialize<T>(url, stream, token);
            }
        }

        Task<T> Deserialize<T>(string url, System.IO.Stream stream, CancellationToken token)
        {
            // Runs on a task from Task.Factory.StartNew; token cancels it only if it has not
            // started yet.
            return Task.Factory.StartNew(() =>
            {
                using (stream)
                using (var reader = new System.IO.StreamReader(stream))
                using (var jsonReader = new JsonTextReader(reader))
                {
                    return _serializer.Deserialize<T>(jsonReader);
                }
            }, token);
        }

        async Task EnsureSuccessStatusCode(HttpResponseMessage response)
        {
            // A 400 is first logged as important with its raw body. If the body is JSON with a
            // Message field, it becomes a ReasonException with that text. A body that does not
            // parse as JSON is swallowed and the code falls through, so the caller gets the
            // standard HttpRequestException.
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                string content = await response.Content.ReadAsStringAsync();
                if (!string.IsNullOrEmpty(content))
                {
                    _logger.Important("ERROR: " + content);
                    try
                    {
                        JObject jObject = JObject.Parse(content);
                        throw new ReasonException(new Reason(jObject["Message"].Value<string>()));
                    }
                    catch (JsonException) { }
                    catch (IndexOutOfRangeException) { }
                }
            }

            // Clearing the token here makes the next AuthenticateIfNeeded log in again.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                AuthToken = null;

            // Throws HttpRequestException for any remaining non-success status, including a 400
            // that did not yield a ReasonException.
            response.EnsureSuccessStatusCode();
        }
    }
}
