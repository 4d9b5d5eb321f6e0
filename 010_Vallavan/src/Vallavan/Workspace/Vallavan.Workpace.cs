/*
 * Builds SourceFileInfo records for files reached through an IFileProvider, in synchronous, F#
 * async and Task forms, and adds stamp lookup, path enumeration and a root check. Each constructor
 * picks either a lazy accessor source or eagerly read text, then attaches a FileStamp from
 * GetFileStamp with zero, no symbol reference and the given module id. GetFileStamp throws when
 * the path is missing or names a directory, and TryGetFileStamp turns those failures into None.
 * The Task form uses RunInBackground to leave any current synchronization context or custom
 * scheduler.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
namespace Vallavan.Workspace;
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Typex_IFileProvider{[CompilationArgumentCounts(new int[]{1, 3})]public static SourceFileInfo CreateSourceFileInfo(Vallavan.FileSystem.IFileProvider @this, Vallavan.FileSystem.FilePath path, Guid moduleId, [OptionalArgument] FSharpOption<bool> isLazy){
// isLazy is optional, and an absent option (null) counts as false, so text is read eagerly unless
// Some true is passed.
var makeAccess = isLazy != null && isLazy.Value;
var pair = makeAccess
    ? Source.NewAccess(new Vallavan.FileSystem.FileProviderFileAccessor(@this, path))
    : Source.NewText(Vallavan.FileSystem.Typex_IFileProvider.ReadAllText(@this, path));
var source = pair;
// In lazy mode nothing is read here, but GetFileStamp still throws if the file is absent or is a
// directory.
return new SourceFileInfo(GetFileStamp(@this, path), source, 0, FSharpValueOption<SymbolRef>.ValueNone, moduleId);
}
[CompilationArgumentCounts(new int[]{1, 3})]public static FSharpAsync<SourceFileInfo> CreateSourceFileInfoAsync(Vallavan.FileSystem.IFileProvider @this, Vallavan.FileSystem.FilePath path, Guid moduleId, [OptionalArgument] FSharpOption<bool> isLazy)
{
 var builder = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder;
 // Delay defers all the work until the async is run, so each run builds a fresh source and takes a
 // new stamp.
 return builder.Delay(FuncConvert.FromFunc(() =>
 {
  var makeAccess = isLazy != null && isLazy.Value;
  FSharpAsync<Source> computation = makeAccess
   ? builder.Delay(FuncConvert.FromFunc(() => builder.Return(Source.NewAccess(new Vallavan.FileSystem.FileProviderFileAccessor(@this, path)))))
   : builder.Delay(FuncConvert.FromFunc(() => builder.Bind(
      Vallavan.FileSystem.Typex_IFileProvider.ReadAllTextAsync(@this, path),
      FuncConvert.FromFunc<string, FSharpAsync<Source>>(text => builder.Return(Source.NewText(text))))));
  // The stamp is taken only after the source computation finishes, inside the same deferred body.
  return builder.Bind(
   computation,
   FuncConvert.FromFunc<Source, FSharpAsync<SourceFileInfo>>(source => builder.Return(new SourceFileInfo(GetFileStamp(@this, path), source, 0, FSharpValueOption<SymbolRef>.ValueNone, moduleId))));
 }
 ));
}
[CompilationArgumentCounts(new int[]{1, 3})]public static Task<SourceFileInfo> CreateSourceFileInfoTask(Vallavan.FileSystem.IFileProvider @this, Vallavan.FileSystem.FilePath path, Guid moduleId, [OptionalArgument] FSharpOption<bool> isLazy) =>
 RunInBackground(async () => {
var makeAccess = isLazy != null && isLazy.Value;
var value = await(
    makeAccess ? (
        Task.FromResult(Source.NewAccess(new Vallavan.FileSystem.FileProviderFileAccessor(@this, path)))
    ) : (
        RunInBackground(async()=> 
            Source.NewText(await Vallavan.FileSystem.Typex_IFileProvider.ReadAllTextTask(@this, path, null)))));
var source = value;
return new SourceFileInfo(GetFileStamp(@this, path), source, 0, FSharpValueOption<SymbolRef>.ValueNone, moduleId);
});

private static Task<T> RunInBackground<T>(Func<Task<T>> start)
{
 // With no synchronization context and the default scheduler, start runs inline on the caller.
 // Otherwise Task.Run moves it to the thread pool, so its awaits do not resume on the caller's
 // context.
 if (SynchronizationContext.Current == null && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
 {
  return start();
 }
 return Task.Run(start);
}

[CompilationArgumentCounts(new int[]{1, 1})]public static FileStamp GetFileStamp(Vallavan.FileSystem.IFileProvider @this, Vallavan.FileSystem.FilePath filePath)
{
 var value = Vallavan.FileSystem.FileName.NewFile(filePath);
 var fileName = value;
 var optionValue = @this.TryGet(fileName);
 if (optionValue == null)
 {
  // A None from TryGet means the provider has no entry for this name.
  throw new Exception($"File does not exist {fileName.Name}");
 }

 // A name built with NewFile can still resolve to a directory entry, and that case is rejected
 // here.
 if (!(optionValue.Value is Vallavan.FileSystem.FileSystemInfo.File f))
 {
  throw new Exception("Unexpected directory when asking for file");
 }

 var fileInfo = f.Item;
 var path = fileInfo.Path;
 var physicalPath = fileInfo.Alias;
 var length = fileInfo.Length;
 // DateTimeOffset.Now records when the stamp was taken, separately from the file's LastWriteTime,
 // and the file's Alias is passed as the physical path.
 var fileStamp = new FileStamp(path, physicalPath, DateTimeOffset.Now, length, fileInfo.LastWriteTime);
 return fileStamp;
}
[CompilationArgumentCounts(new int[]{1, 1})]public static FSharpOption<FileStamp> TryGetFileStamp(Vallavan.FileSystem.IFileProvider @this, Vallavan.FileSystem.FilePath filePath){
try{
// Exists is checked first, so a missing file gives None without throwing. Any exception, such as
// the directory case in GetFileStamp, also gives None.
if (@this.Exists(Vallavan.FileSystem.FileName.NewFile(filePath))){
var fileStamp = GetFileStamp(@this, filePath);
return FSharpOption<FileStamp>.Some(fileStamp);
}
return null;
} catch(Exception){
return null;
}
}
/// <summary>
/// Filters the depth-limited listing by pattern lazily, so nothing is listed until the sequence is
/// enumerated.
/// </summary>
[CompilationArgumentCounts(new int[]{1, 3})]public static System.Collections.Generic.IEnumerable<Vallavan.FileSystem.FilePath> EnumerateFilePaths(Vallavan.FileSystem.IFileProvider @this, Vallavan.FileSystem.FilePath path, Vallavan.FileSystem.PathRecursionDepth recursion, Vallavan.FileSystem.FilePathPattern pattern) => 
 Microsoft.FSharp.Collections.SeqModule.Filter<Vallavan.FileSystem.FilePath>(FuncConvert.FromFunc<Vallavan.FileSystem.FilePath, bool>(candidate => candidate.Matches(pattern)), EnumerateFilePaths(@this, path, recursion));
/// <summary>The paths of the files the provider lists under the path, to the given depth.</summary>
public static System.Collections.Generic.IEnumerable<Vallavan.FileSystem.FilePath> EnumerateFilePaths(Vallavan.FileSystem.IFileProvider @this, Vallavan.FileSystem.FilePath path, Vallavan.FileSystem.PathRecursionDepth recursion) =>
 System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(@this.List(path, recursion), fileName => fileName.IsFile), fileName => fileName.Path);
/// <summary>Whether the provider's root can be read (an inaccessible or missing folder cannot).</summary>
public static bool IsAccessible(Vallavan.FileSystem.IFileProvider @this)
{
 // An empty path named as a directory stands for the provider root, and any exception is reported
 // as not accessible.
 try { return @this.Exists(Vallavan.FileSystem.FileName.NewDirectory(Vallavan.FileSystem.FilePath.Empty)); }
 catch (Exception) { return false; }
}}
