namespace Vallavan.Prism.Mvvm.ViewModels.History;

/// <summary>
/// The history ID is the reference to an item on the back-/forward stack.
/// </summary>
/// <param name="Value">The underlying value of the history ID.</param>
public readonly record struct HistoryId(Guid Value)
{
    /// <summary>
    /// A fresh random GUID, so every call yields a distinct id.
    /// </summary>
    public static HistoryId NewId() => new HistoryId(Guid.NewGuid());
}
