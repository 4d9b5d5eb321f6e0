/*
 * Turns recorded workspace XML into the DataTypes records. parseDirectoryContents sends every
 * child element through parseDirectoryContent, which picks a case from the element's local name.
 * Unknown names yield None, so those elements are dropped. AlPackageCachePath elements call back
 * into parseDirectoryContents for their children, which builds a nested tree. Attribute text is
 * converted with TryParse-style checks, and a file kind that matches no case raises an exception.
 * The nested FSharpFunc classes let these methods be passed to F# Seq functions.
 */
using System;
using Vallavan.Basis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections.Generic;

using System.Xml.Linq;

namespace Vallavan.Workspace.Recorder {
/// <summary>
/// Parses the recorded code workspace XML format.
/// </summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class CodeWorkspaceParser
{

  /// <summary>
  /// Reads an attribute value or returns null if missing.
  /// </summary>
  internal static string? attributeValueOrNull(XAttribute? attr)
  {
    // A null attribute becomes None, which the F# runtime represents as null, so the check below
    // returns null; otherwise the attribute's Value string is returned.
    var a = attr == null ? FSharpOption<XAttribute>.None : FSharpOption<XAttribute>.Some(attr);

    var value = a == null ? null : a.Value?.Value;
    return value;
  }




  /// <summary>
  /// Parses a child element into a DirectoryContent.
  /// </summary>
  public static FSharpOption<DataTypes.DirectoryContent> parseDirectoryContent(XElement element)
  {
    // Matching uses only LocalName and is case-sensitive; the null returned by the default branch
    // is None, so Choose in parseDirectoryContents skips such elements, for example an unrelated
    // Comment child.
    switch (element.Name.LocalName)
    {
      case "Directory":
        return FSharpOption<DataTypes.DirectoryContent>.Some(DataTypes.DirectoryContent.NewDirectory(parseDirectory(element)));
      case "FileRef":
        return FSharpOption<DataTypes.DirectoryContent>.Some(DataTypes.DirectoryContent.NewFileRef(parseFileRef(element)));
      case "AlPackageCachePath":
        return FSharpOption<DataTypes.DirectoryContent>.Some(DataTypes.DirectoryContent.NewAlPackageCachePath(parseAlPackageCachePath(element)));
      default:
        return null;
    }
  }

  /// <summary>
  /// Collects all recognized directory content elements into a DirectoryContents list.
  /// </summary>
  public static DataTypes.DirectoryContents parseDirectoryContents(IEnumerable<XElement> elements)
  {
    // Choose keeps only the Some results, in document order, so unrecognised children disappear
    // without an error.
    var choose = SeqModule.Choose<XElement, DataTypes.DirectoryContent>(
                    DirectoryContentParseFunc.Instance,
                    elements
    );
    return new DataTypes.DirectoryContents(SeqModule.ToList(
            choose
    ));
  }

  /// <summary>
  /// Parses a FileRef element (with name, kind and sha256 attributes).
  /// </summary>
  public static DataTypes.FileRef parseFileRef(XElement element)
  {
    var kind = getAttributeValueOrNull("kind", element);
    var name = getAttributeValueOrNull("name", element);

    // Each union case's ToString is compared ordinally with the kind text, so "file" would not
    // match a case named File, and a missing kind matches nothing; TryFind then yields None
    // (null), which triggers the throw.
    var kindCase = SeqModule.TryFind(
        new FileKindPredicate(kind),
        Vallavan.Basis.Reflection.getAllUnionCases<WorkspaceRecorderFileKind>()) ?? throw new Exception("Unknown workspace file kind");

    return new DataTypes.FileRef(
        name!,
        kindCase.Value,
        getAttributeValueOrNull("sha256", element)
    );
  }

  /// <summary>
  /// Parses an AlPackageCachePath element (with source, name, resolvedName, subsumed attributes).
  /// </summary>
  public static DataTypes.AlPackageCachePath parseAlPackageCachePath(XElement element)
  {
    var source = getAttributeValueOrNull("source", element);
    var name = getAttributeValueOrNull("name", element);
    var resolvedName = getAttributeValueOrNull("resolvedName", element);
    var subsumedStr = getAttributeValueOrNull("subsumed", element);

    var subsumedBool = false;
    // bool.TryParse accepts "true" or "false" in any letter case; a missing attribute or any other
    // value, such as "yes", leaves subsumed false.
    var subsumed = bool.TryParse(subsumedStr, out subsumedBool) ? subsumedBool : false;

    // Every child element is parsed recursively, so a package cache path can hold its own
    // directories, file refs and further cache paths.
    var innerContent = parseDirectoryContents(element.Elements());

    return new DataTypes.AlPackageCachePath(source!, name!, resolvedName!, subsumed, innerContent);
  }

  /// <summary>
  /// Parses WorkspaceOptions from a workspaceOptions element.
  /// </summary>
  public static DataTypes.WorkspaceOptions parseWorkspaceOptions(XElement element)
  {
    var pdStr = getAttributeValueOrNull("packageResolutionDepth", element);

    var pdFs = PackageResolutionDepth.TryParse(pdStr);

    var ridStr = getAttributeValueOrNull("isResolvingModulesUsingPackageCache", element);

    var ridBool = false;
    // ValueNone when the attribute is absent or unparseable, which keeps that case apart from an
    // explicit false.
    var isResolvingModules = bool.TryParse(ridStr, out ridBool) ?
                        FSharpValueOption<bool>.NewValueSome(ridBool) :
                        FSharpValueOption<bool>.ValueNone;

    return new DataTypes.WorkspaceOptions(pdFs, isResolvingModules);
  }

  /// <summary>
  /// Stateless adapter so parseDirectoryContent can be handed to SeqModule.Choose; the single
  /// shared Instance is reused for every call.
  /// </summary>
  internal sealed class DirectoryContentParseFunc : FSharpFunc<XElement, FSharpOption<DataTypes.DirectoryContent>>
  {
    internal static readonly DirectoryContentParseFunc Instance = new DirectoryContentParseFunc();

    internal DirectoryContentParseFunc()
    {
    }

    public override FSharpOption<DataTypes.DirectoryContent> Invoke(XElement element)
    {
      return parseDirectoryContent(element);
    }
  }

  internal sealed partial class FileKindPredicate : FSharpFunc<WorkspaceRecorderFileKind, bool>
  {
    public string kind;

    internal FileKindPredicate(string kind)
    {
      this.kind = kind;
    }

    public override bool Invoke(WorkspaceRecorderFileKind candidate)
    {
      return string.Equals(candidate.ToString(), kind, StringComparison.Ordinal);
    }
  }
}

}
