using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Extensions
{
    public static class LocalizeExtensions
    {
        /// <summary>
        /// The game's text for the id (and tag), with parameters resolved against parent. Without a
        /// game the id itself is the text.
        /// </summary>
        public static string Localize(this string id, string tag = null, ElementViewModel parent = null)
        {
            var game = parent?.Game;
            if (game == null && !ServiceContainer.TryResolve(out game))
                return id;

            return game.Language.Lookup(id, tag, parent);
        }
    }
}
