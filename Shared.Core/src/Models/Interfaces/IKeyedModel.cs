namespace Shared.Core.Models.Interfaces
{
    /// <summary>
    /// A model found again by its string Key (list and carousel items).
    /// </summary>
    public interface IKeyedModel
    {
        string Key { get; }
    }
}
