/*
 * Builds display view models for version constraints. A constraint gives a version and an
 * operator: "=" when exact, "≥" otherwise. A failed F# result gives only the conflict's text as
 * Error.
 */
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public sealed class VersionConstraintViewModel : ViewModel
{
  public Version?   Version { get; init; }
  public string?    Operator { get; init; }
  public string?    Error { get; init; }
  public bool       HasError => String.IsNullOrEmpty(Error) == false;

  public static VersionConstraintViewModel Create(VersionConstraint versionConstraint)
  {
    Version version = versionConstraint.Version;
    string @operator = versionConstraint.IsExactConstraint ? "=" : "≥";
    return new VersionConstraintViewModel
    {
      Version = version,
      Operator = @operator,
    };
  }

  public static VersionConstraintViewModel Create(FSharpResult<VersionConstraint, VersionConstraintsConflict> result)
  {
    if (result.IsOk == false)
    {
      // Version and Operator stay null here, so views can rely on HasError alone.
      return new VersionConstraintViewModel { Error = result.ErrorValue.ToString() };
    }

    return Create(result.ResultValue);
  }
}
