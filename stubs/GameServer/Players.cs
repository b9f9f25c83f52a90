// The game server stand-in: the players it knows, their passwords, tokens and games, kept in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

namespace WelneRel.GameServer
{
    /// <summary>
    /// A player's game is hosted by WelneRel.Core as the real server runs it; Lock lets one request
    /// at a time touch it.
    /// </summary>
    public class Player
    {
        public string Username;
        public string Password;
        public GameViewModel Game;
        public readonly SemaphoreSlim Lock = new SemaphoreSlim(1, 1);
    }

    public class Players
    {
        public const string GameId = "MELTANIALife";
        static readonly object ContainerLock = new object();

        readonly ConcurrentDictionary<string, Player> _players = new ConcurrentDictionary<string, Player>(StringComparer.OrdinalIgnoreCase);
        readonly ConcurrentDictionary<string, Player> _tokens = new ConcurrentDictionary<string, Player>();

        public Players(byte[] definition)
        {
            Definition = definition;
        }

        /// <summary>
        /// The gzip-compressed game definition, as LoginResponse.Game carries it.
        /// </summary>
        public byte[] Definition { get; }

        public IEnumerable<Player> All => _players.Values;

        public Player Create(string password)
        {
            // The sender of Game.json's welcome mail, with no password, so nobody signs in as it. It joins with the first
            // player: a game made before a client in the same process registers its services would register the defaults.
            _players.GetOrAdd("scout", username =>
            {
                var scout = new Player { Username = username, Game = NewGame(username) };
                scout.Game.Resolver.Lookup<ElementViewModel>("Player.Properties.Name").Value = "Scout";
                return scout;
            });
            var player = new Player { Username = "player" + Guid.NewGuid().ToString("N").Substring(0, 10), Password = password };
            player.Game = NewGame(player.Username);
            _players[player.Username] = player;
            return player;
        }

        public Player Find(string username)
        {
            Player player;
            return username != null && _players.TryGetValue(username, out player) ? player : null;
        }

        /// <summary>
        /// Returns a new access token, or null when the username and password do not match.
        /// </summary>
        public string SignIn(string username, string password)
        {
            var player = Find(username);
            if (player == null || string.IsNullOrEmpty(password) || player.Password != password)
                return null;
            var token = Guid.NewGuid().ToString("N");
            _tokens[token] = player;
            return token;
        }

        public Player FromToken(string token)
        {
            Player player;
            return token != null && _tokens.TryGetValue(token, out player) ? player : null;
        }

        /// <summary>
        /// A fresh state built from the definition. ServiceContainer is process-wide, so the game
        /// is made with a DefaultServer of its own even when a client shares the process.
        /// </summary>
        public GameViewModel NewGame(string username)
        {
            lock (ContainerLock)
            {
                IServer shared;
                ServiceContainer.TryResolve(out shared);
                ServiceContainer.Register<IServer>(new DefaultServer(ServiceContainer.ResolveOrRegister<Logger>(() => new DebugLogger())));
                try
                {
                    var game = new GameViewModel(GameId) { IsRunningOnServer = true };
                    game.Load(new MemoryStream(Definition), null, DateTime.UtcNow);
                    game.State.Username = username;
                    return game;
                }
                finally
                {
                    if (shared != null)
                        ServiceContainer.Register(shared);
                }
            }
        }
    }
}
