/*
 * Wraps Environment.GetFolderPath as an F# option, giving None when the folder path is empty or
 * whitespace.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[RequireQualifiedAccess]
public static class SpecialFolders {
  public static FSharpOption<string> tryGetFolderPath(Environment.SpecialFolder folder) =>
     string.IsNullOrWhiteSpace(Environment.GetFolderPath(folder))
       ? null : FSharpOption<string>.Some(Environment.GetFolderPath(folder));
}
