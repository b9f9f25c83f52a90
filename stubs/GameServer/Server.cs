// The game server stand-in: the endpoints GameClient and AuthenticationClient call and the maintenance status, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

namespace WelneRel.GameServer
{
    public static class Server
    {
        /// <summary>
        /// The one setting that points the app at this stand-in, e.g. http://127.0.0.1:5080.
        /// </summary>
        public const string AddressVariable = "WELNEREL_SERVER";
        public const string DefaultAddress = "http://127.0.0.1:5080";

        /// <summary>
        /// Listens on the given address, else on --urls, else on WELNEREL_SERVER, else on
        /// DefaultAddress. Game.json and Language.json are read from beside the server, status.json at each request.
        /// </summary>
        public static WebApplication Create(string[] args, string address = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();
            if (address != null || string.IsNullOrEmpty(builder.Configuration["urls"]))
                app.Urls.Add(address ?? Environment.GetEnvironmentVariable(AddressVariable) ?? DefaultAddress);

            var players = new Players(Gzip(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Game.json"))));
            var language = Deserialize<Language>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Language.json")));
            Map(app, players, language);
            return app;
        }

        static void Map(WebApplication app, Players players, Language language)
        {
            // The sign-in authority's password grant, at the path AuthenticationClient posts to.
            app.MapPost("/{tenant}/oauth2/token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var token = form["grant_type"] == "password" ? players.SignIn(form["username"], form["password"]) : null;
                if (token == null)
                    return Json(new { error = "invalid_grant", error_description = "The username or password is incorrect." }, 400);
                return Json(new { token_type = "Bearer", access_token = token, expires_on = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds() });
            });

            // The maintenance status, at the path shape of the environment URLs App sets: status.json beside the
            // server, read on each request.
            app.MapGet("/{environment}/status.json", () => Results.Text(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "status.json")), "application/json"));

            LoginResponse Login(Player player) => new LoginResponse
            {
                Game = players.Definition,
                Language = language,
                Images = new ImageAsset[0],
                State = player.Game.State,
            };

            app.MapPost("/api/user", async (HttpRequest request) =>
            {
                var player = players.Create((await Read<LoginRequest>(request))?.Password);
                return await Locked(player, () => Json(Login(player)));
            });

            var api = app.MapGroup("/api").AddEndpointFilter(async (context, next) =>
            {
                var header = (string)context.HttpContext.Request.Headers.Authorization;
                var player = header != null && header.StartsWith("Bearer ") ? players.FromToken(header.Substring(7)) : null;
                if (player == null)
                    return Results.Unauthorized();
                context.HttpContext.Items[nameof(Player)] = player;
                return await next(context);
            });

            api.MapPost("/login", (HttpRequest request) => Locked(Caller(request), () => Json(Login(Caller(request)))));

            api.MapPost("/game/state", (HttpRequest request) => Locked(Caller(request), () => Json(Caller(request).Game.State)));

            api.MapPost("/game/action", async (HttpRequest request) =>
            {
                var action = await Read<ActionRequest>(request);
                return await Locked(Caller(request), async () => Json(await Apply(Caller(request).Game, action)));
            });

            api.MapPost("/game/analytics", () => Results.Ok());

            // The name a player picks is free unless another player has it as username or name.
            api.MapGet("/username", (HttpRequest request, string name) =>
            {
                var taken = players.All.Any(p => p != Caller(request) && (string.Equals(p.Username, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Value(p, "Player.Properties.Name") as string, name?.Trim(), StringComparison.OrdinalIgnoreCase)));
                return taken ? Json(new { Message = "That name is taken." }, 400) : Results.Ok();
            });

            api.MapPost("/user/restart", async (HttpRequest request) =>
            {
                var player = Caller(request);
                var game = players.NewGame(player.Username);
                return await Locked(player, () =>
                {
                    player.Game.Dispose();
                    player.Game = game;
                    return Results.Ok();
                });
            });

            // Matches the given social-network ids with the ids other players have stored.
            api.MapPost("/friends/match", async (HttpRequest request) =>
            {
                var match = await Read<FriendsRequest>(request);
                var path = match?.Network == SocialNetwork.Facebook ? "Player.Properties.FacebookId"
                    : match?.Network == SocialNetwork.Google ? "Player.Properties.GoogleId"
                    : match?.Network == SocialNetwork.GameCenter ? "Player.Properties.GameCenterId" : null;
                var friends = match?.Friends ?? new string[0];
                var matches = path == null ? new FriendMatch[0] : players.All
                    .Where(p => p != Caller(request))
                    .Select(p => new FriendMatch { Username = p.Username, SocialNetworkId = Value(p, path) as string })
                    .Where(m => !string.IsNullOrEmpty(m.SocialNetworkId) && friends.Contains(m.SocialNetworkId))
                    .ToArray();
                return Json(matches);
            });

            // The player search Spotlight calls: each player whose name holds the text, with his properties.
            api.MapGet("/players/search", (string text) =>
                Json(players.All.Where(p => Holds(Value(p, "Player.Properties.Name") as string, text)).Select(Profile).ToArray()));

            // A player's profile, as the stats buttons (Mailer, chat) show it: a list of one.
            api.MapGet("/players/{username}/stats", (string username) =>
            {
                var player = players.Find(username);
                return player == null ? Results.NotFound() : Json(new[] { Profile(player) });
            });

            // The crew search Spotlight calls: each crew whose name holds the text, with its members counted.
            api.MapGet("/crews/search", (string text) =>
                Json(players.All.GroupBy(p => Value(p, "Player.Properties.MyCrew") as string)
                    .Where(g => !string.IsNullOrEmpty(g.Key) && Holds(Value(g.First(), "Player.Properties.MyCrew.Name") as string ?? g.Key, text))
                    .Select(g => new JObject
                    {
                        ["Id"] = g.Key,
                        ["Name"] = new JObject { ["Value"] = Value(g.First(), "Player.Properties.MyCrew.Name") as string ?? g.Key },
                        ["BadgeId"] = new JObject { ["Value"] = Value(g.First(), "Player.Properties.MyCrew.BadgeId")?.ToString() },
                        ["Fame"] = new JObject { ["Value"] = g.Sum(p => Value(p, "Player.Properties.Fame").ToInt()) },
                        ["Members"] = new JObject { ["Value"] = g.Count() },
                    }).ToArray()));

            // The rankings: players by fame, best first, each with his place (rank_order); Crew and Team rank the caller's crew and team mates.
            api.MapGet("/rankings", (HttpRequest request, string type) =>
            {
                var path = type == "Crew" ? "Player.Properties.MyCrew" : type == "Team" ? "Player.Properties.TeamId" : null;
                var mine = path == null ? null : Value(Caller(request), path) as string;
                return Json(players.All
                    .Where(p => path == null || (!string.IsNullOrEmpty(mine) && Value(p, path) as string == mine))
                    .OrderByDescending(p => Value(p, "Player.Properties.Fame").ToInt())
                    .Select((p, i) => { var row = Profile(p); row["rank_order"] = new JObject { ["Value"] = i + 1 }; return row; }).ToArray());
            });

            api.MapPost("/game/admin/{username}", async (HttpRequest request, string username, string path) =>
            {
                var parameters = await Read<Dictionary<string, ParameterValue>>(request);
                return await Admin(players.Find(username), new[] { new ActionRequest { Path = path, Parameters = parameters } });
            });

            api.MapPost("/game/admin/bulk/{username}", async (HttpRequest request, string username) =>
                await Admin(players.Find(username), await Read<ActionRequest[]>(request)));
        }

        static Player Caller(HttpRequest request) => (Player)request.HttpContext.Items[nameof(Player)];

        static Task<IResult> Admin(Player player, ActionRequest[] requests)
        {
            if (player == null)
                return Task.FromResult(Results.NotFound());
            return Locked(player, async () =>
            {
                var response = new ActionResponse { Success = true };
                foreach (var request in requests ?? new ActionRequest[0])
                    if (!(response = await Apply(player.Game, request)).Success)
                        break;
                return Json(response);
            });
        }

        /// <summary>
        /// Replays the action on the kept state at the request's time and random state, as the
        /// client ran it. A purchase receipt is not verified here, so it is refused as unpaid.
        /// </summary>
        static async Task<ActionResponse> Apply(GameViewModel game, ActionRequest request)
        {
            var time = request.Time ?? DateTime.UtcNow;
            if (time > game.Time)
                game.Update(time);
            game.State.RandomState = request.RandomState;

            var parameters = request.Parameters ?? new Dictionary<string, ParameterValue>();
            if (parameters.Values.Any(p => p?.Value is Receipt))
                return new ActionResponse { Reason = new Reason("The purchase is not paid.") };
            foreach (var parameter in parameters.Values)
            {
                parameter.Target.SetParentIfNeeded(game.RootElement);
                parameter.Value.SetParentIfNeeded(game.RootElement);
            }

            var action = request.Path == null ? null : game.Resolver.Lookup<ActionViewModel>(request.Path);
            if (action == null)
                return new ActionResponse { Reason = new Reason("Action not found: " + request.Path) };
            var reason = await action.Execute(parameters);
            return new ActionResponse { Success = reason == null, Reason = reason };
        }

        /// <summary>
        /// Runs the answer while holding the player's lock, after bringing the game to the current
        /// time.
        /// </summary>
        static async Task<IResult> Locked(Player player, Func<Task<IResult>> answer)
        {
            await player.Lock.WaitAsync();
            try
            {
                if (DateTime.UtcNow > player.Game.Time)
                    player.Game.Update(DateTime.UtcNow);
                return await answer();
            }
            finally
            {
                player.Lock.Release();
            }
        }

        static Task<IResult> Locked(Player player, Func<IResult> answer) => Locked(player, () => Task.FromResult(answer()));

        /// <summary>
        /// Reads the player's game while holding his lock.
        /// </summary>
        static T Inspect<T>(Player player, Func<GameViewModel, T> read)
        {
            player.Lock.Wait();
            try
            {
                return read(player.Game);
            }
            finally
            {
                player.Lock.Release();
            }
        }

        static object Value(Player player, string path) => Inspect(player, game => game.Resolver.Lookup<ElementViewModel>(path)?.Value);

        /// <summary>
        /// The player as ApiViewModel reads him: Id, then his properties as nested objects with Value.
        /// </summary>
        static JObject Profile(Player player) => Inspect(player, game =>
            new JObject { ["Id"] = player.Username, ["Properties"] = ToJson(game.Resolver.Lookup<ElementViewModel>("Player.Properties")) });

        /// <summary>
        /// Whether the name holds the text, in any case; a blank text finds nothing.
        /// </summary>
        static bool Holds(string name, string text) =>
            name != null && !string.IsNullOrWhiteSpace(text) && name.IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;

        static JObject ToJson(ElementViewModel element)
        {
            var json = new JObject();
            var value = element.Value.Unwrap();
            // A link to another element is no value of the player's.
            if (value != null && !(value is BaseViewModel))
                json["Value"] = JToken.FromObject(value);
            foreach (var child in element.Elements)
                json[child.Id] = ToJson(child);
            return json;
        }

        static IResult Json(object value, int status = 200)
        {
            var writer = new StringWriter();
            JsonConstants.CreateSerializer().Serialize(writer, value);
            return Results.Text(writer.ToString(), "application/json", statusCode: status);
        }

        static T Deserialize<T>(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)))
                return JsonConstants.CreateSerializer().Deserialize<T>(reader);
        }

        static async Task<T> Read<T>(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body))
                return Deserialize<T>(await reader.ReadToEndAsync());
        }

        static byte[] Gzip(byte[] bytes)
        {
            var memory = new MemoryStream();
            using (var gzip = new GZipStream(memory, CompressionLevel.Optimal))
                gzip.Write(bytes, 0, bytes.Length);
            return memory.ToArray();
        }
    }
}
