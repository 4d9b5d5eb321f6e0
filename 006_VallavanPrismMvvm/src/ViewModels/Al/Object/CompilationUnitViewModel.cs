/*
 * Holds display data for one compilation unit. The creator sets file location, messages,
 * diagnostics and exception state once through init-only properties. Module, file URI, rendered
 * source and parse error are instead read from the injected service on every access, so they
 * follow the service's current state. Matches lets a list filter these units by text.
 */
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Prism.Mvvm.ViewModels.Al.Module;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

/// <summary>
/// A view model representing a compilation unit (CU).
/// <para>
/// For complete details, see the overview <a href="https://learn.microsoft.com/dynamics365/business-central/dev-itpro/developer/devenv-programming-in-al#application-units">documentation</a>.
/// </para>
/// </summary>
public sealed class CompilationUnitViewModel : ViewModel
{
    public CompilationUnitViewModel(ICompilationUnitService compilationUnitService)
      => this.compilationUnitService = compilationUnitService;
    
    private readonly ICompilationUnitService compilationUnitService;

    /// <summary>
    /// Null when the service has no module, which makes ModuleSourceType null and the publisher and
    /// name fall back to placeholder text.
    /// </summary>
    public ModuleViewModel? Module => this.compilationUnitService.ModuleViewModel;

    public required string Path { get; init; }

    public required FilePath FilePath { get; init; }

    public Uri? FileUri => this.compilationUnitService.FileUri;

    public required string ShortMessage { get; init; }
    public required string Message { get; init; }
    public required string GroupName { get; init; }
    public ModuleSourceType? ModuleSourceType => this.Module?.SourceType;

    public required bool IsSymbolSource { get; init; }
    public string ModulePublisher =>
      this.Module?.Publisher ?? "Not associated with a module";

    public string ModuleName =>
      this.Module?.Name ?? "Not associated with a module";

    public required Exception? Exception { get; init; }
    public bool HasException => this.Exception is not null;
    public required bool HasParseException { get; init; }
    public required string DiagnosticMessage { get; init; }
    public required string DiagnosticError { get; init; }
    public UIElement? SourceCodeUi => this.compilationUnitService.SourceCodeUi;
    public ParseErrorView? ParseError => this.compilationUnitService.ParseError;
    public required Brush DiagnosticColor { get; init; }
    public required IRelayCommand CopyDiagnosticErrorToClipboardCommand { get; init; }
    public IRelayCommand? OpenInVisualStudioCodeCommand { get; init; }

    /// <summary>
    /// Case-insensitive search over two fields only; an empty filter text matches every unit
    /// because Contains returns true for an empty string.
    /// </summary>
    public bool Matches(string filterText)
      => this.Message.Contains(filterText, StringComparison.OrdinalIgnoreCase) ||
         this.DiagnosticError.Contains(filterText, StringComparison.OrdinalIgnoreCase);
}
