using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Syntax;

namespace Vallavan.Workspace;

/// <summary>Functions over workspace files.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_WorkspaceFile
{
    public static FileStamp GetFileStamp(WorkspaceFile file) =>
        file is WorkspaceFile.ModuleFile moduleFile ? moduleFile.item.fileStamp : ((WorkspaceFile.CompilationUnitFile)file).item.fileStamp;

    public static WorkspaceFileType GetFileType(WorkspaceFile file) =>
        file is WorkspaceFile.ModuleFile ? WorkspaceFileType.Module : WorkspaceFileType.NewCompilationUnit(((WorkspaceFile.CompilationUnitFile)file).item.unitType);

    /// <summary>
    /// The compilation unit type that a file's name gives: ".al" source, a package's symbol file
    /// (SymbolReference.json) or one object's symbols (".prism-symbol"); ValueNone for any other file.
    /// </summary>
    public static FSharpValueOption<CompilationUnitType> TryGetCompilationUnitType(FilePath path)
    {
        string name = path.Name;
        if (name.EndsWith(PackageConstants.ALCompilationUnitFileExtension, StringComparison.OrdinalIgnoreCase))
        {
            return FSharpValueOption<CompilationUnitType>.NewValueSome(CompilationUnitType.AlSource);
        }
        if (name.EndsWith(PackageConstants.PrismSymbolCompilationUnitFileExtension, StringComparison.OrdinalIgnoreCase))
        {
            return FSharpValueOption<CompilationUnitType>.NewValueSome(CompilationUnitType.SymbolReferenceObject);
        }
        if (name.EndsWith(PackageConstants.SymbolReferenceFileName, StringComparison.OrdinalIgnoreCase))
        {
            return FSharpValueOption<CompilationUnitType>.NewValueSome(CompilationUnitType.SymbolReference);
        }
        return FSharpValueOption<CompilationUnitType>.ValueNone;
    }

    /// <summary>What the workspace keeps of a parsed object: its references, file and extent.</summary>
    public static AlObjectInfo ToObjectInfo(AlObject no, FileStamp fs)
    {
        var positions = Vallavan.Syntax.Extensions.ObjectPositions(no);
        return new AlObjectInfo(no.IdReference, no.NameReference, fs, positions[0], Vallavan.Basis.Block.last(positions));
    }

    /// <summary>Whether the object is the one the reference names, by its name or by its id.</summary>
    internal static bool IsObjectNamedBy(AlObjectInfo info, ObjectReference reference) =>
        ObjectReferenceEqualityComparer.Instance.Equals(info.nameReference, reference)
        || (info.idReference != null && ObjectReferenceEqualityComparer.Instance.Equals(info.idReference.Value, reference));
}
