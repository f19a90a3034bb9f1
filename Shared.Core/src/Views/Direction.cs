namespace Shared.Core.Views
{
    /// <summary>
    /// Which way the filter toggles scroll.
    /// </summary>
    public enum Direction
    {
        Left,
        Right
    }
}
