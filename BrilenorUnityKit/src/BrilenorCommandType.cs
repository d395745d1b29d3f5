namespace Brilenor.UnityKit
{
    /// <summary>
    /// The kind of a BrilenorCommand.
    /// </summary>
    public enum BrilenorCommandType
    {
    }
}
