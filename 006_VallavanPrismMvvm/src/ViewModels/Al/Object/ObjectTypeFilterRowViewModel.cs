/*
 * One filter row that pairs a base object-type cell with an optional extension cell.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using System.Collections.Generic;

public sealed class ObjectTypeFilterRowViewModel
{
    public ObjectTypeFilterRowViewModel(string name, ObjectTypeFilterCellViewModel @base, ObjectTypeFilterCellViewModel? extension)
    {
        Name = name;
        Base = @base;
        Extension = extension;
    }

    public string Name { get; }
    public ObjectTypeFilterCellViewModel Base { get; }
    public ObjectTypeFilterCellViewModel? Extension { get; }
    /// <summary>
    /// True when either cell has objects; a missing extension counts as having none.
    /// </summary>
    public bool HasObjects => Base.HasObjects || Extension?.HasObjects == true;
    public string OnlyAutomationId => $"ObjectIndexFilterPanel_Only{Base.ObjectType}Button";

    /// <summary>
    /// Yields the base cell first, then the extension only when it is present.
    /// </summary>
    public IEnumerable<ObjectTypeFilterCellViewModel> Cells
    {
        get
        {
            yield return Base;

            if (Extension is not null)
                yield return Extension;
        }
    }

    /// <summary>
    /// Forwards Refresh to every cell so each one rereads IsIncluded.
    /// </summary>
    public void Refresh()
    {
        foreach (var cell in Cells)
            cell.Refresh();
    }
}
