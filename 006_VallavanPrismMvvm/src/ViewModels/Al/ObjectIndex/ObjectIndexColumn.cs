namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

/// <summary>
/// A selectable column in the object index detail inspector.
/// </summary>
public enum ObjectIndexColumn
{
    /// <summary>
    /// Members are listed in the order the inspector columns are declared.
    /// </summary>
    Caption,
    Extends,
    SourceTable,
    ExtendedBy,
    EventPublishers,
    Namespace,
    Folder,
    Module
}
