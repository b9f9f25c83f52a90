namespace WelneRel.Core
{
    /// <summary>
    /// Where the game runs. Sent as an int.
    /// </summary>
    public enum Location
    {
        Client = 0,
        Server = 1,
    }
}
