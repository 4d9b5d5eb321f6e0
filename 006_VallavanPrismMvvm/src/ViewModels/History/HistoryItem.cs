using Vallavan.Semantics;
using System;

namespace Vallavan.Prism.Mvvm.ViewModels.History;

/// <summary>
/// Represents an item in the history.
/// </summary>
public sealed record HistoryItem
{
    #region Public Constructors
    /// <summary>
    /// Each new item gets a new Id and the local creation time.
    /// </summary>
    public HistoryItem(Link link, int counter)
    {
        this.link = link;
        this.counter = counter;
        this.Id = HistoryId.NewId();
        this.Time = DateTime.Now;
    }

    /// <summary>
    /// Copy constructor used by with-expressions; it keeps Id and Time, so a modified copy still
    /// refers to the same history entry.
    /// </summary>
    private HistoryItem(HistoryItem original)
    {
        this.link = original.link;
        this.counter = original.counter;
        this.Id = original.Id;
        this.Time = original.Time;
    }
    #endregion

    #region Deconstruct
    /// <summary>
    /// Deconstruct the object into its properties.
    /// </summary>
    /// <param name="link"></param>
    /// <param name="counter"></param>
    public void Deconstruct(out Link link, out int counter)
    {
        link = this.link;
        counter = this.counter;
    }
    #endregion

    #region IHistoryItem
    /// <summary>
    /// The link to the element.
    /// </summary>
    public Link link { get; init; }

    /// <summary>
    /// The value of the counter at the time of reference creation. The counter defined the chronological order 
    /// references are stacking withing the history.
    /// </summary>
    public int counter { get; init; }

    /// <summary>
    /// The strongly type value of the history ID used.
    /// </summary>
    public HistoryId Id { get; }

    /// <summary>
    /// Timestamp of the creation.
    /// </summary>
    public DateTime Time { get; }
    #endregion

    #region IHistoryItem View Model Support
    /// <summary>
    /// PascalCase aliases of link and counter for view bindings.
    /// </summary>
    public Link Link => link;
    public int Counter => counter;
    #endregion
}
