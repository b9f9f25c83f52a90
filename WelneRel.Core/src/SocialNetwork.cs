namespace WelneRel.Core
{
    /// <summary>
    /// Social network an account is linked to; Google and GooglePlayGames are the same network. Sent as an int.
    /// </summary>
    public enum SocialNetwork
    {
        None = 0,
        Facebook = 1,
        GameCenter = 2,
        Google = 3,
        GooglePlayGames = Google,
    }
}
