namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>A data flow's state plus what it says about itself on the data and privacy page.</summary>
public sealed record DataFlowStatus(DataFlowState State, string? LastSentText) : IUnchanging;
