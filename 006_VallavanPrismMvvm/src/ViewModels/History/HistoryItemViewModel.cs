using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging.Messages;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;
using System;

namespace Vallavan.Prism.Mvvm.ViewModels.History;

/// <summary>
/// The view model for a history item, providing access to its properties and commands.
/// </summary>
public sealed partial class HistoryItemViewModel : ObservableObject
{
    #region Instance Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="HistoryItemViewModel"/> class.
    /// </summary>
    /// <param name="historyService">The history service providing information on the 'current item'.</param>
    /// <param name="target">The symbol this item links to</param>
    public HistoryItemViewModel(IHistoryService historyService, Link target)
    {
        // The target is stored apart from the init-only properties and is read only through Target
        // and GoTo.
        this.historyService = historyService;
        this.target = target;
    }
    #endregion

    #region External Object References
    private IHistoryService historyService;
    private Link target;
    #endregion

    #region History Item Properties

    /// <summary>
    /// The workspace this item belongs to.
    /// </summary>
    public required WorkspaceId WorkspaceId { get; init; }

    /// <summary>
    /// The strongly typed reference to the ID for this item.
    /// </summary>
    public required HistoryId Id { get; init; }

    /// <summary>
    /// The timestamp associated with the creation of this item.
    /// </summary>
    public required DateTime Timestamp { get; init; }

    /// <summary>
    /// The counter value defines the element's chronological position within the stack.
    /// </summary>
    public required int Counter { get; init; }

    /// <summary>
    /// A hint about the source origin of this item.
    /// </summary>
    public required string Group { get; init; }

    /// <summary>
    /// The object type that this symbol represents.
    /// </summary>
    public required ObjectType ObjectType { get; init; }

    /// <summary>
    /// A descriptive hint about the target of this item.
    /// </summary>
    public required string Label { get; init; }

    /// <summary>
    /// The link defining the referenced element, which might be a container.
    /// </summary>
    public Link Target => target;

    /// <summary>
    /// Determines if this item is the current one on the history's back-/forward stack.
    /// </summary>
    public bool IsCurrent => historyService.IsCurrent(Id);
    #endregion

    #region Commands
    /// <summary>
    /// This command initiates a go-to operation to the element that this item refers to. While navigating, the
    /// history's back and forward stack will be updated accordingly.
    /// </summary>
    [RelayCommand]
    public void GoTo()
    {
        // Navigates to the linked element through the workspace's messenger, as a new navigation,
        // not by moving to this entry in the history.
        PrismMessenger.Workspace(WorkspaceId).Send(new NavigateToLinkMessage(target));
    }

    /// <summary>
    /// This command initiates a go-to operation to a history item. This effectively would select the current element
    /// on either the back- or forward stack.
    /// </summary>
    [RelayCommand]
    public void GoToId()
    {
        // Navigates by history Id, so the stack moves to this existing entry instead of adding a
        // new one.
        PrismMessenger.Workspace(WorkspaceId).Send(new NavigateToHistoryItemMessage(Id));
    }
    #endregion
}
