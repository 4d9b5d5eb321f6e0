/*
 * Shortens a file path by swapping a known leading directory for a short alias, returning the
 * path, matched prefix, alias and leftover tail as a PathAliasAnalysis.
 * rewritePathWithPatternAlias tests a single alias. rewritePathWithAliases runs that test over
 * alias/prefix pairs and keeps the longest matching prefix. commonAliases supplies user and system
 * folder pairs, and rewritePathWithCommonAliasing joins the two. No match gives None for one alias
 * and an Error holding the input path for a list.
 */
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[RequireQualifiedAccess]
public static class PathAliasing {
  internal static bool IsDirectorySeparator(char c) => c == Path.DirectorySeparatorChar || c == Path.AltDirectorySeparatorChar;
  public static FSharpOption<PathAliasAnalysis> rewritePathWithPatternAlias(string pathToAlias, string alias, string prefix, StringComparison stringComparison) {
    // Trailing separators are trimmed so a prefix such as C:\Users\me\ compares as C:\Users\me and
    // the leftover keeps its leading separator. A root such as / trims to empty and is then
    // rejected.
    string TruncateTrailingPathSeparatorIfAmbiguous() => !string.IsNullOrEmpty(prefix) && IsDirectorySeparator(prefix[^1]) ? prefix.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : prefix;

    if (TruncateTrailingPathSeparatorIfAmbiguous() is not { } paddedText || string.IsNullOrWhiteSpace(paddedText))
      return null;

    // The match must end at a separator or at the end of the path, so prefix /home/al matches
    // /home/al/x but not /home/alice.
    if (pathToAlias.StartsWith(paddedText, stringComparison) && (pathToAlias.Length == paddedText.Length || IsDirectorySeparator(pathToAlias[paddedText.Length]))) {
      // The leftover is empty or starts with a separator; for example, path C:\Users\me\a.txt with
      // prefix C:\Users\me gives \a.txt.
      string clippedPartial = pathToAlias[paddedText.Length..];
      return FSharpOption<PathAliasAnalysis>.Some(new(pathToAlias, paddedText, alias, clippedPartial));
    }
    return null;
  }

  public static FSharpOption<PathAliasAnalysis> rewritePathWithSpecialFolderAlias(string pathToAlias, Environment.SpecialFolder specialFolder, StringComparison stringComparison) =>
     SpecialFolders.tryGetFolderPath(specialFolder) is { } path
       ? rewritePathWithPatternAlias(pathToAlias, specialFolder.ToString(), path.Value, stringComparison) : null;

  /// <summary>
  /// Pairs whose prefix is None are skipped before matching.
  /// </summary>
  public static FSharpResult<PathAliasAnalysis, string> rewritePathWithAliases(string pathToAlias, IEnumerable<Tuple<string, FSharpOption<string>>> candidates, StringComparison stringComparison) {
    FSharpList<PathAliasAnalysis> matches = SeqModule.ToList(SeqModule.Choose(
      FSharpFunc<Tuple<string, FSharpOption<string>>, FSharpOption<PathAliasAnalysis>>.FromConverter(tupledArg =>
        tupledArg.Item2 is { } candidatePrefix
          ? PathAliasing.rewritePathWithPatternAlias(pathToAlias, tupledArg.Item1, candidatePrefix.Value, stringComparison)
          : null),
      candidates));
    if (matches.IsEmpty)
      return FSharpResult<PathAliasAnalysis, string>.NewError(pathToAlias);

    // Strict greater-than keeps the first of equally long prefixes, and the longer prefix wins, so
    // Documents inside the profile beats ~ for files under it.
    PathAliasAnalysis longest = matches.Head;
    int longestLength = longest.prefix.Length;
    foreach (PathAliasAnalysis candidate in matches.Tail) {
      int length = candidate.prefix.Length;
      if (length > longestLength) {
        longest = candidate;
        longestLength = length;
      }
    }
    return FSharpResult<PathAliasAnalysis, string>.NewOk(longest);
  }

  /// <summary>
  /// Temp is always present; other entries carry None when the platform reports no path for that
  /// folder.
  /// </summary>
  public static FSharpList<Tuple<string, FSharpOption<string>>> commonAliases() =>
    FSharpList<Tuple<string, FSharpOption<string>>>.Cons(new("Desktop", SpecialFolders.tryGetFolderPath(Environment.SpecialFolder.Desktop)),
    FSharpList<Tuple<string, FSharpOption<string>>>.Cons(new("Documents", SpecialFolders.tryGetFolderPath(Environment.SpecialFolder.MyDocuments)),
    FSharpList<Tuple<string, FSharpOption<string>>>.Cons(new("Public Documents", SpecialFolders.tryGetFolderPath(Environment.SpecialFolder.CommonDocuments)),
    FSharpList<Tuple<string, FSharpOption<string>>>.Cons(new($"AppData{Path.DirectorySeparatorChar}Local", SpecialFolders.tryGetFolderPath(Environment.SpecialFolder.LocalApplicationData)),
    FSharpList<Tuple<string, FSharpOption<string>>>.Cons(new($"AppData{Path.DirectorySeparatorChar}Roaming", SpecialFolders.tryGetFolderPath(Environment.SpecialFolder.ApplicationData)),
    FSharpList<Tuple<string, FSharpOption<string>>>.Cons(new("Temp", FSharpOption<string>.Some(Path.GetTempPath())),
    FSharpList<Tuple<string, FSharpOption<string>>>.Cons(new("~", SpecialFolders.tryGetFolderPath(Environment.SpecialFolder.UserProfile)), FSharpList<Tuple<string, FSharpOption<string>>>.Empty)))))));

  public static FSharpResult<PathAliasAnalysis, string> rewritePathWithCommonAliasing(string pathToAlias, StringComparison stringComparison) =>
    PathAliasing.rewritePathWithAliases(pathToAlias, PathAliasing.commonAliases(), stringComparison);
}
