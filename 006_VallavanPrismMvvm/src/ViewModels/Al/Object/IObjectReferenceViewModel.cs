/*
 * View-model contract for an object reference. It exposes identity (name, optional id, type,
 * optional module and module id), display strings, obsolete state and topological sort order, plus
 * settable historic and bookmark flags, with change notification.
 */
using System;
using System.ComponentModel;
using Vallavan.Prism.Mvvm.Interfaces;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public interface IObjectReferenceViewModel : IObjectGraphNodeProvider, INotifyPropertyChanged
{
    string Name { get; }

    int? Id { get; }

    string FullFormat { get; }

    ObjectType Type { get; }

    ViewModel TypeView { get; }

    bool IsHistoric { get; set; }

    bool IsBookmarked { get; set; }

    ObsoleteState? ObsoleteState { get; }

    ViewModel? Module { get; }

    Guid? ModuleId { get; }

    int TopologicalSortOrder { get; }
}
