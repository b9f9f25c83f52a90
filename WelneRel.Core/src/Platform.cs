using System;
using System.Net.Http;

namespace WelneRel.Core
{
    /// <summary>
    /// Process-wide switches, set by the platform head at start.
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// Handler for the game server's HttpClient; null uses the default handler.
        /// </summary>
        public static HttpMessageHandler HttpHandler { get; set; }

        public static bool IsGzipHeaderRequired { get; set; }

        public static ServerEnvironment Environment { get; set; }

        public static bool IsProduction => Environment == ServerEnvironment.Production;

        public static bool IsDev => Environment == ServerEnvironment.Development;

        public static string Store { get; set; }

        public static bool UseCustomSignalRClient { get; set; }

        public static class String
        {
            /// <summary>
            /// Shares equal strings read from the game definition; null passes through.
            /// </summary>
            public static Func<string, string> Intern { get; set; } = s => s == null ? null : string.Intern(s);
        }
    }
}
