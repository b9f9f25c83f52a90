namespace WelneRel.Core
{
    /// <summary>
    /// Server the app talks to; Prod and Production are the same environment.
    /// </summary>
    public enum ServerEnvironment
    {
        Development = 0,
        Staging = 1,
        Production = 2,
        Prod = Production,
    }
}
