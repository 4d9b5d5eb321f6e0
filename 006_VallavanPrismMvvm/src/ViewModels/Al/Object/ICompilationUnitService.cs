/*
 * Exposes a compilation unit's source TextBlock and, when present, its parse error, file URI and
 * module view model.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using System;
using System.Windows.Controls;
using Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public interface ICompilationUnitService
{
    TextBlock SourceCodeUi { get; }

    ParseErrorView? ParseError { get; }

    Uri? FileUri { get; }

    ModuleViewModel? ModuleViewModel { get; }
}
