/*
 * One checkbox cell in an object-type filter, which reads and writes its included state through
 * delegates supplied by its owner.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using System;

using Vallavan.Syntax;

public sealed class ObjectTypeFilterCellViewModel : ViewModel
{
    public ObjectTypeFilterCellViewModel(ObjectType objectType, int count, Func<ObjectType, bool> isIncluded, Action<ObjectType, bool> setIncluded)
    {
        this.isIncluded = isIncluded;
        this.setIncluded = setIncluded;
        ObjectType = objectType;
        Count = count;
    }

    public ObjectType ObjectType { get; }
    public int Count { get; }
    public bool HasObjects => Count > 0;
    /// <summary>
    /// Example: ObjectType Table gives ObjectIndexFilterPanel_IncludesTableCheckBox.
    /// </summary>
    public string AutomationId => $"ObjectIndexFilterPanel_Includes{ObjectType}CheckBox";

    public bool IsIncluded
    {
        get => isIncluded(ObjectType);
        set => setIncluded(ObjectType, value);
    }

    /// <summary>
    /// The cell cannot see changes made to the owner's state, so the owner calls this to make
    /// bindings reread IsIncluded.
    /// </summary>
    public void Refresh() => OnPropertyChanged(nameof(IsIncluded));

    private readonly Func<ObjectType, bool> isIncluded;
    private readonly Action<ObjectType, bool> setIncluded;
}
