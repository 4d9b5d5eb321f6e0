/*
 * Produces lazy sequences of FileStamp values for workspace files, either by walking a file
 * provider or by reading an in-memory map of WorkspaceFile entries, and keeps only files whose
 * names pass a FilePathPattern. Both public methods build F# Seq pipelines out of the small
 * FSharpFunc subclasses below. Nothing runs until the result is enumerated, and each enumeration
 * repeats the work.
 */
namespace Vallavan.Workspace {
  public static class WorkspaceFileUtils {
    /// <summary>
    /// Walks the provider from the empty root path down to PathRecursionDepth.Bottom, letting the
    /// provider apply the pattern. Each path becomes an optional stamp through FileStampMapper, and
    /// Choose with OptionIdentity keeps only the present ones. A path with no stamp is therefore
    /// skipped silently rather than raising an error.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<FileStamp> ListWorkspaceFilestamps(Vallavan.FileSystem.IFileProvider fileProvider, bool dummyFileStamps, Vallavan.FileSystem.FilePathPattern pattern) {
      return Microsoft.FSharp.Collections.SeqModule.Choose<Microsoft.FSharp.Core.FSharpOption<FileStamp>, FileStamp>(WorkspaceFileUtils.OptionIdentity.Identity, Microsoft.FSharp.Collections.SeqModule.Map<Vallavan.FileSystem.FilePath, Microsoft.FSharp.Core.FSharpOption<FileStamp>>(new WorkspaceFileUtils.FileStampMapper(fileProvider, dummyFileStamps), Typex_IFileProvider.EnumerateFilePaths(fileProvider, Vallavan.FileSystem.FilePath.Empty, Vallavan.FileSystem.PathRecursionDepth.Bottom, pattern)));
    }
    /// <summary>
    /// Takes the values of the map, keeps those whose stamp file name the compiled pattern accepts,
    /// and projects each one to its FileStamp. FSharpMap enumerates in key order, so the output
    /// follows the map's key order.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<FileStamp> Filestamps(Microsoft.FSharp.Collections.FSharpMap<Vallavan.FileSystem.FilePath, WorkspaceFile> fileMap, Vallavan.FileSystem.FilePathPattern pattern) {
      // The pattern is compiled once per call and shared by every filter invocation.
      Microsoft.FSharp.Core.FSharpFunc<string, bool> accept = pattern.Compile;
      return Microsoft.FSharp.Collections.SeqModule.Map<WorkspaceFile, FileStamp>(WorkspaceFileUtils.WorkspaceFileStampSelector.StampSelector, Microsoft.FSharp.Collections.SeqModule.Filter<WorkspaceFile>(new WorkspaceFileUtils.PatternFileFilter(accept), Microsoft.FSharp.Collections.SeqModule.Map<System.Collections.Generic.KeyValuePair<Vallavan.FileSystem.FilePath, WorkspaceFile>, WorkspaceFile>(WorkspaceFileUtils.PairValueSelector.ValueSelector, fileMap)));
    }
    [System.Serializable]
    internal sealed class FileStampMapper : Microsoft.FSharp.Core.FSharpFunc<Vallavan.FileSystem.FilePath, Microsoft.FSharp.Core.FSharpOption<FileStamp>> {
      public Vallavan.FileSystem.IFileProvider fileProvider;
      public bool dummyFileStamps;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FileStampMapper(Vallavan.FileSystem.IFileProvider fileProvider, bool dummyFileStamps) {
        this.fileProvider = fileProvider;
        this.dummyFileStamps = dummyFileStamps;
      }
      public override Microsoft.FSharp.Core.FSharpOption<FileStamp> Invoke(Vallavan.FileSystem.FilePath x) {
        if (dummyFileStamps) {
          // Builds a stamp from the path alone without asking the provider, so a dummy stamp
          // always exists. DateTimeOffset.Now is read again on every enumeration.
          return Microsoft.FSharp.Core.FSharpOption<FileStamp>.Some(new FileStamp(x, null, System.DateTimeOffset.Now, 0L, System.DateTimeOffset.MinValue));
        } 
        // Returns an option; a None result is later dropped by the Choose step.
        return Typex_IFileProvider.TryGetFileStamp(fileProvider, x);
      }
    }
    [System.Serializable]
    internal sealed class OptionIdentity : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<FileStamp>, Microsoft.FSharp.Core.FSharpOption<FileStamp>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal OptionIdentity() {
      }
      public override Microsoft.FSharp.Core.FSharpOption<FileStamp> Invoke(Microsoft.FSharp.Core.FSharpOption<FileStamp> x) {
        return x;
      }
      internal static readonly WorkspaceFileUtils.OptionIdentity Identity = new WorkspaceFileUtils.OptionIdentity();
    }
    [System.Serializable]
    internal sealed class PairValueSelector : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Generic.KeyValuePair<Vallavan.FileSystem.FilePath, WorkspaceFile>, WorkspaceFile> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PairValueSelector() {
      }
      public override WorkspaceFile Invoke(System.Collections.Generic.KeyValuePair<Vallavan.FileSystem.FilePath, WorkspaceFile> kv) {
        return kv.Value;
      }
      /// <summary>
      /// Stateless, so one shared instance is reused by every call.
      /// </summary>
      internal static readonly WorkspaceFileUtils.PairValueSelector ValueSelector = new WorkspaceFileUtils.PairValueSelector();
    }
    [System.Serializable]
    internal sealed class PatternFileFilter : Microsoft.FSharp.Core.FSharpFunc<WorkspaceFile, bool> {
      public Microsoft.FSharp.Core.FSharpFunc<string, bool> accept;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PatternFileFilter(Microsoft.FSharp.Core.FSharpFunc<string, bool> accept) {
        this.accept = accept;
      }
      public override bool Invoke(WorkspaceFile x) {
        Microsoft.FSharp.Core.FSharpFunc<string, bool> filter = accept;
        // Matches on the name taken from the file's own stamp path, not on the map key or the full
        // path.
        Vallavan.FileSystem.FilePath path = Typex_WorkspaceFile.GetFileStamp(x).filePath;
        return filter.Invoke(path.Name);
      }
    }
    [System.Serializable]
    internal sealed class WorkspaceFileStampSelector : Microsoft.FSharp.Core.FSharpFunc<WorkspaceFile, FileStamp> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal WorkspaceFileStampSelector() {
      }
      public override FileStamp Invoke(WorkspaceFile f) {
        return Typex_WorkspaceFile.GetFileStamp(f);
      }
      internal static readonly WorkspaceFileUtils.WorkspaceFileStampSelector StampSelector = new WorkspaceFileUtils.WorkspaceFileStampSelector();
    }
  }
}
