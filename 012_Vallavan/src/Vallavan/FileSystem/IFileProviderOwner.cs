using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// A provider that owns the providers it is made of and disposes them (asynchronously) with
/// itself.
/// </summary>
[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IFileProviderOwner
{
}
