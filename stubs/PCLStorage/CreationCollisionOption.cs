// Replacement of the PCLStorage package (not served here): what to do when the name is taken.
namespace PCLStorage
{
    public enum CreationCollisionOption
    {
        /// <summary>An existing file is emptied.</summary>
        ReplaceExisting,
        OpenIfExists,
    }
}
