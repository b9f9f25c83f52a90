namespace WelneRel.Core
{
    /// <summary>
    /// Display format values as the state uses them; Default is "not set", so it is inherited.
    /// </summary>
    public static class StateDisplayFormat
    {
        public const DisplayFormat Default = DisplayFormat.None;
    }
}
