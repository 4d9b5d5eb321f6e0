/*
 * Builds in-memory copies of file trees and wraps them as providers, using chains of F# async
 * continuation objects. Loading a directory creates an empty MemoryDirectory and walks the
 * provider's listing entry by entry. For each entry it either reads a file's bytes or loads a
 * subdirectory recursively, adding the result to the parent before the filled directory is
 * returned. Other chains read one disk file asynchronously into a MemoryFile, turn a provider into
 * a MemoryFileProvider over a snapshot directory, and load a tree and then call InvalidatePath on
 * it. A lazy sequence walks a directory's entries and yields their file names, descending into
 * each entry as a depth value allows.
 */
#pragma warning disable 1178
namespace FileQueries {
  internal static partial class AsyncClosureHost {
    /// <summary>
    /// Final step of the provider snapshot chain. It receives the MemoryDirectory produced by
    /// FromProviderAsync and wraps it in a MemoryFileProvider that reuses the source provider's
    /// Comparison, so the copy keeps the same Comparison setting as the original.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MemoryProviderFactoryFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.MemoryDirectory, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.IFileProvider>> {
      /// <summary>
      /// Source provider; only its Comparison is read here, after the directory has already been
      /// loaded.
      /// </summary>
      public global::Vallavan.FileSystem.IFileProvider provider;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal MemoryProviderFactoryFunc(global::Vallavan.FileSystem.IFileProvider provider) {
        this.provider = provider;
      }
      /// <summary>
      /// The MemoryFileProvider is built as soon as Invoke runs. The returned async only hands that
      /// ready object to the continuation through ProviderSuccessContinuation.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.IFileProvider> Invoke(global::Vallavan.FileSystem.MemoryDirectory dir) => global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.IFileProvider>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.IFileProvider>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.ProviderSuccessContinuation(new global::Vallavan.FileSystem.MemoryFileProvider(dir, this.provider.Comparison)));
    }
    /// <summary>
    /// Middle step of the snapshot chain. It runs the directory-loading computation and passes its
    /// result to MemoryProviderFactoryFunc; Bind reaches the factory step only when the load
    /// succeeds.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindProviderContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.IFileProvider>, global::Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Carried along only so the factory step can read its Comparison.
      /// </summary>
      public global::Vallavan.FileSystem.IFileProvider provider;
      /// <summary>
      /// The load of the source tree, stored here and run when Invoke binds it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindProviderContinuation(global::Vallavan.FileSystem.IFileProvider provider, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation) {
        this.provider = provider;
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.IFileProvider> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Vallavan.FileSystem.IFileProvider, global::Vallavan.FileSystem.MemoryDirectory>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.MemoryDirectory, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.IFileProvider>>)new global::FileQueries.AsyncClosureHost.MemoryProviderFactoryFunc(this.provider));
    }
    /// <summary>
    /// Entry of the snapshot chain; it takes unit, so nothing is loaded until it is invoked. The
    /// computation returned by FromProviderAsync is handed to BindProviderContinuation, which runs
    /// it. The steps then go through MemoryProviderFactoryFunc and ProviderSuccessContinuation in
    /// that order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LoadMemoryDirectoryThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.IFileProvider>> {
      public global::Vallavan.FileSystem.IFileProvider provider;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal LoadMemoryDirectoryThunk(global::Vallavan.FileSystem.IFileProvider provider) {
        this.provider = provider;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.IFileProvider> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) => global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.IFileProvider>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.IFileProvider>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.BindProviderContinuation(this.provider, global::Vallavan.FileSystem.MemoryDirectory.FromProviderAsync(this.provider)));
    }
    /// <summary>
    /// Last link of the snapshot chain: completes the caller's activation with the prebuilt
    /// provider and does no further work.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProviderSuccessContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.IFileProvider>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.FileSystem.IFileProvider value;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ProviderSuccessContinuation(global::Vallavan.FileSystem.IFileProvider value) {
        this.value = value;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.IFileProvider> ctxt) => global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.IFileProvider>.Success(ctxt, this.value);
    }
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class EnumerateFileNamesSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.FileSystem.FileName> {
      public global::Vallavan.FileSystem.MemoryEntry @this;
      public global::Vallavan.FileSystem.PathRecursionDepth depth;
      /// <summary>
      /// Entry most recently taken from the outer enumerator; its children are enumerated next if
      /// depth allows.
      /// </summary>
      public global::Vallavan.FileSystem.MemoryEntry @file;
      /// <summary>
      /// Enumerator over the directory's own entries. It stays open from the start until the last
      /// entry is passed or Close runs.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.MemoryEntry> @enum;
      /// <summary>
      /// Enumerator over the current entry's descendants; it is open only in states 3 and 4.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FileName> enum0;
      /// <summary>
      /// Position of the walk: 0 not started, 1 outer enumerator open, 2 an entry was just yielded,
      /// 3 the child enumerator was just opened, 4 a child was just yielded, 5 finished. Close and
      /// CheckClose read it to know which enumerators are still open.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int state;
      /// <summary>
      /// Value returned by LastGenerated. It is set before each return of 1 and reset to default
      /// when the walk ends.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.FileSystem.FileName current;
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.FileSystem.FileName> next) {
        switch (this.state) {
          // Resuming in state 1 ends the walk: FinishEntries disposes the outer enumerator without
          // reading further entries.
          case 1:
            return this.FinishEntries();
          // The entry yielded on the last call is expanded now, so each entry's own name comes
          // before any names beneath it.
          case 2:
            // When depth's Tag is not 1 and its item is 0, the entry's children are skipped and
            // the walk moves to the next sibling; any other depth value lets the walk descend.
            if (this.depth.Tag != 1 && this.depth.item == 0u) {
              this.@file = null;
              return this.MoveNextEntry();
            }
            // The child walk gets depth.Up, not depth itself. State becomes 3 before the first
            // MoveNext, so Close will dispose enum0 if that call throws.
            this.enum0 = this.@file.Enumerate(this.depth.Up).GetEnumerator();
            this.state = 3;
            return this.MoveNextChild();
          // Resuming in state 3 means the child enumerator was opened but nothing was yielded from
          // it, so it is closed and the outer walk continues.
          case 3:
            return this.FinishChildren();
          // State 4 means a child was yielded on the last call, so the walk keeps reading the
          // child enumerator.
          case 4:
            return this.MoveNextChild();
          // State 5 is terminal: every later call returns 0 again.
          case 5:
            return this.Finish();
          default:
            // Only a Directory entry has entries to walk. Any other MemoryEntry case goes straight
            // to state 5 and yields nothing.
            if (this.@this is global::Vallavan.FileSystem.MemoryEntry.Directory) {
              global::Vallavan.FileSystem.MemoryEntry.Directory directory = (global::Vallavan.FileSystem.MemoryEntry.Directory)this.@this;
              global::Vallavan.FileSystem.MemoryDirectory dir = directory._dir;
              // The cast gives an enumerator over the directory's entries. State 1 is set right
              // after, so Close knows @enum must be disposed.
              this.@enum = ((global::System.Collections.Generic.IEnumerable<global::Vallavan.FileSystem.MemoryEntry>)dir.Entries).GetEnumerator();
              this.state = 1;
              return this.MoveNextEntry();
            }
            this.state = 5;
            return this.Finish();
        }
      }
      /// <summary>
      /// Advances the outer enumerator. On a new entry it yields that entry's FileName and records
      /// state 2, so the next call decides whether to descend into it.
      /// </summary>
      private int MoveNextEntry() {
        if (this.@enum.MoveNext()) {
          this.@file = this.@enum.Current;
          this.state = 2;
          this.current = this.@file.FileName;
          return 1;
        }
        return this.FinishEntries();
      }
      private int FinishEntries() {
        this.state = 5;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.MemoryEntry>>(this.@enum);
        this.@enum = null;
        this.state = 5;
        return this.Finish();
      }
      /// <summary>
      /// Yields the next descendant name unchanged. When the child enumerator is exhausted, the
      /// outer walk resumes.
      /// </summary>
      private int MoveNextChild() {
        if (this.enum0.MoveNext()) {
          global::Vallavan.FileSystem.FileName fileName = this.enum0.Current;
          this.state = 4;
          this.current = fileName;
          return 1;
        }
        return this.FinishChildren();
      }
      private int FinishChildren() {
        this.state = 1;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FileName>>(this.enum0);
        this.enum0 = null;
        this.@file = null;
        return this.MoveNextEntry();
      }
      /// <summary>
      /// Resets current so LastGenerated does not keep the last name after the walk is over, and
      /// returns 0 to signal the end.
      /// </summary>
      private int Finish() {
        global::Vallavan.FileSystem.FileName FileName = default;
        this.current = FileName;
        return 0;
      }
      public override void Close() {
        global::System.Exception e = null;
        while (this.state != 5) {
          try {
            if (this.state == 3 || this.state == 4) {
              this.state = 1;
              global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FileName>>(this.enum0);
            }
            if (this.state == 1 || this.state == 2) {
              this.state = 5;
              global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.MemoryEntry>>(this.@enum);
            }
            this.state = 5;
            global::Vallavan.FileSystem.FileName FileName = default;
            this.current = FileName;
          } catch (global::System.Exception ex) {
            // A RuntimeWrappedException is replaced by its WrappedException before being stored
            // for the rethrow.
            e = ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (global::System.Exception)wrapped.WrappedException : ex;
          }
        }
        if (e != null) throw e;
      }
      /// <summary>
      /// True in states 1 to 4, when an enumerator is open and Close has work to do; false before
      /// the walk starts and after it ends.
      /// </summary>
      public override bool CheckClose {
        get {
          switch (this.state) {
            case 1:
            case 2:
            case 3:
            case 4:
              return true;
            default:
              return false;
          }
        }
      }
      [global::System.Diagnostics.DebuggerNonUserCode()]
      public override global::Vallavan.FileSystem.FileName LastGenerated => this.current;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FileName> GetFreshEnumerator() {
        global::Vallavan.FileSystem.FileName FileName = default;
        return (global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FileName>)new global::FileQueries.AsyncClosureHost.EnumerateFileNamesSequence(this.@this, this.depth, null, null, null, 0, FileName);
      }
    }
    /// <summary>
    /// Computes a MemoryFile's path from its parent on demand.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MemoryFilePathThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, string> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.FileSystem.MemoryFile @this;
      /// <summary>
      /// A present parent gives Path.Join of the parent's Path and the file's name. A missing
      /// parent is None, which F# represents as null, so the type test fails and the bare name is
      /// returned. Example: parent Path "docs" and name "a.txt" give "docs/a.txt", using the
      /// platform's separator.
      /// </summary>
      public override string Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
        if (this.@this.parent is global::Microsoft.FSharp.Core.FSharpOption < global::Vallavan.FileSystem.MemoryDirectory > _result) return global::System.IO.Path.Join((_result.Value).Path, this.@this.name);
        else return this.@this.name;
      }
    }
    /// <summary>
    /// Second step of the single-file read. It receives the cancellation token of the running async
    /// and reads the whole file at path with it, so cancelling the workflow also cancels the read.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReadFileAsyncFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryFile>> {
      public string path;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReadFileAsyncFunc(string path) {
        this.path = path;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryFile> Invoke(global::System.Threading.CancellationToken cancellationToken) {
        // The in-memory file is named by the last path segment only; for example, "data/x.bin"
        // becomes "x.bin".
        string fname = global::System.IO.Path.GetFileName(path);
        // ReadAllBytesAsync starts its task here, once the token is known. AwaitTask turns that
        // task into an async whose failure or cancellation flows on to the caller's activation.
        global::Microsoft.FSharp.Control.FSharpAsync<byte[]> computation = global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<byte[]>(global::System.IO.File.ReadAllBytesAsync(path, cancellationToken));
        // The rest of the chain runs ReadBytesBindContinuation, then
        // CreateMemoryFileFromBytesFunc, then MemoryFileSuccessContinuation.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.MemoryFile>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.ReadBytesBindContinuation(fname, computation));
      }
    }
    /// <summary>
    /// First bound step of the single-file read: runs the token-fetching computation and passes the
    /// token to ReadFileAsyncFunc.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReadFileBindContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile>, global::Microsoft.FSharp.Control.AsyncReturn> {
      public string path;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReadFileBindContinuation(string path, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation) {
        this.path = path;
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Vallavan.FileSystem.MemoryFile, global::System.Threading.CancellationToken>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryFile>>)new global::FileQueries.AsyncClosureHost.ReadFileAsyncFunc(this.path));
    }
    /// <summary>
    /// Entry of the single-file read; it takes unit, so nothing happens until it is invoked.
    /// FSharpAsync.CancellationToken yields the token of whichever workflow runs it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CancellationTokenThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryFile>> {
      public string path;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CancellationTokenThunk(string path) {
        this.path = path;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryFile> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) => global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.MemoryFile>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.ReadFileBindContinuation(this.path, global::Microsoft.FSharp.Control.FSharpAsync.CancellationToken));
    }
    /// <summary>
    /// Builds the MemoryFile once the bytes arrive. Its timestamp is DateTimeOffset.Now at that
    /// moment, not a value read from the file on disk.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CreateMemoryFileFromBytesFunc : global::Microsoft.FSharp.Core.FSharpFunc<byte[], global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryFile>> {
      public string fname;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CreateMemoryFileFromBytesFunc(string fname) {
        this.fname = fname;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryFile> Invoke(byte[] data) => global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.MemoryFile>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.MemoryFileSuccessContinuation(new global::Vallavan.FileSystem.MemoryFile(this.fname, data, global::System.DateTimeOffset.Now)));
    }
    /// <summary>
    /// Completes the read chain with the MemoryFile built in the step before it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MemoryFileSuccessContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.FileSystem.MemoryFile value;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal MemoryFileSuccessContinuation(global::Vallavan.FileSystem.MemoryFile value) {
        this.value = value;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile> ctxt) => global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile>.Success(ctxt, this.value);
    }
    /// <summary>
    /// Waits for the byte read and hands the array to CreateMemoryFileFromBytesFunc. fname travels
    /// along because the byte array carries no name.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReadBytesBindContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile>, global::Microsoft.FSharp.Control.AsyncReturn> {
      public string fname;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<byte[]> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReadBytesBindContinuation(string fname, global::Microsoft.FSharp.Control.FSharpAsync<byte[]> computation) {
        this.fname = fname;
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryFile> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Vallavan.FileSystem.MemoryFile, byte[]>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<byte[], global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryFile>>)new global::FileQueries.AsyncClosureHost.CreateMemoryFileFromBytesFunc(this.fname));
    }
    /// <summary>
    /// Same rule as MemoryFilePathThunk, applied to a directory: the parent's Path joined with the
    /// name, or the name alone when there is no parent.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MemoryDirectoryPathThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, string> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.FileSystem.MemoryDirectory @this;
      public override string Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
        if (this.@this.parent is global::Microsoft.FSharp.Core.FSharpOption < global::Vallavan.FileSystem.MemoryDirectory > _result) return global::System.IO.Path.Join((_result.Value).Path, this.@this.name);
        else return this.@this.name;
      }
    }
    /// <summary>
    /// Builds one directory level from the provider. A new MemoryDirectory is named after the last
    /// segment of path, stamped with DateTimeOffset.Now and given the provider's Comparison. A For
    /// loop over the provider's listing fills it, and only after the loop completes is that same
    /// directory returned. AddEntryToDirectoryFunc adds files and subdirectories, calling back into
    /// LoadDirectoryAsync for each subdirectory.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LoadDirectoryAsyncFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>> {
      public global::Vallavan.FileSystem.IFileProvider provider;
      public global::Vallavan.FileSystem.FilePath path;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal LoadDirectoryAsyncFunc(global::Vallavan.FileSystem.IFileProvider provider, global::Vallavan.FileSystem.FilePath path) {
        this.provider = provider;
        this.path = path;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        // result is created before the loop and shared by AddEntryToDirectoryFunc and
        // ReturnDirectoryAsyncFunc, so the directory returned is the one the loop filled.
        global::Vallavan.FileSystem.MemoryDirectory result = new global::Vallavan.FileSystem.MemoryDirectory(global::System.IO.Path.GetFileName(this.path.item).ToString(), global::System.DateTimeOffset.Now, this.provider.Comparison);
        // The listing is requested with PathRecursionDepth.NewDownTo(0u), and deeper levels come
        // from the recursive load of each subdirectory. The async For runs the steps in listing
        // order, each finishing before the next starts.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<global::Vallavan.FileSystem.FileName>(this.provider.List(this.path, global::Vallavan.FileSystem.PathRecursionDepth.NewDownTo(0u)), (global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.FileName, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::FileQueries.AsyncClosureHost.AddEntryToDirectoryFunc(this.provider, result));
        // Delay keeps ReturnDirectoryAsyncFunc from running until the For loop has finished.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Vallavan.FileSystem.MemoryDirectory>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>>)new global::FileQueries.AsyncClosureHost.ReturnDirectoryAsyncFunc(result));
        // Wraps the delayed computation as the Bind continuation; it ignores the unit from the
        // loop and returns that stored computation.
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>> part2 = new global::FileQueries.AsyncClosureHost.ConstantDirectoryAsyncFunc(computation);
        // SequenceDirectoryBindContinuation runs the loop first and the return step second. An
        // error in any entry stops the loop and reaches the caller instead of a directory.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.MemoryDirectory>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.SequenceDirectoryBindContinuation(computation1, part2));
      }
    }
    /// <summary>
    /// Per-entry body of the load loop; parent is the directory being filled and provider supplies
    /// file contents and subdirectory listings.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddEntryToDirectoryFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.FileName, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.FileSystem.IFileProvider provider;
      public global::Vallavan.FileSystem.MemoryDirectory parent;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal AddEntryToDirectoryFunc(global::Vallavan.FileSystem.IFileProvider provider, global::Vallavan.FileSystem.MemoryDirectory parent) {
        this.provider = provider;
        this.parent = parent;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.FileSystem.FileName fname) {
        // Tag 1 marks a directory; anything else is treated as a file. File contents are read by
        // ReadBytes inside this step, one file at a time, before the next entry is handled.
        if (fname.Tag != 1) {
          global::Vallavan.FileSystem.FilePath _filePath = fname._filePath;
          byte[] data = global::Vallavan.FileSystem.Typex_IFileProvider.ReadBytes(this.provider, _filePath);
          // The file is named after the last segment of its path, and its timestamp is the load
          // time, not a value from the provider.
          global::Vallavan.FileSystem.MemoryFile file = new global::Vallavan.FileSystem.MemoryFile(global::System.IO.Path.GetFileName(_filePath.item).ToString(), data, global::System.DateTimeOffset.Now);
          this.parent.Add(file, false);
          // Zero completes this step at once, since the file has already been added.
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        } else {
          global::Vallavan.FileSystem.FilePath _directoryPath = fname._directoryPath;
          // Recursive load: the subdirectory is loaded with its own entries before
          // AddDirectoryBindContinuation adds it to parent, so parent gains a subdirectory only
          // after that load has finished.
          global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation = global::Comparisons.MemoryDirectoryLoader.LoadDirectoryAsync(this.provider, _directoryPath);
          return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.AddDirectoryBindContinuation(this.parent, computation));
        }
      }
    }
    /// <summary>
    /// Ignores its unit argument and returns the computation fixed at construction; it sequences
    /// the load loop with the return step.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantDirectoryAsyncFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ConstantDirectoryAsyncFunc(global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation2) {
        this.computation2 = computation2;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) => this.computation2;
    }
    /// <summary>
    /// Runs computation1 and, once it completes, runs the computation part2 returns; part2's result
    /// becomes the result of the whole.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SequenceDirectoryBindContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>> part2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal SequenceDirectoryBindContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Vallavan.FileSystem.MemoryDirectory, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
    }
    /// <summary>
    /// Adds a loaded subdirectory to parent after its load has finished; Zero then ends the step.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddSubdirectoryFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.MemoryDirectory, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.FileSystem.MemoryDirectory parent;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal AddSubdirectoryFunc(global::Vallavan.FileSystem.MemoryDirectory parent) {
        this.parent = parent;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.FileSystem.MemoryDirectory subdir) {
        this.parent.Add(subdir, false);
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Runs a subdirectory load and passes the result to AddSubdirectoryFunc; if the load fails,
    /// the add is never reached.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddDirectoryBindContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      public global::Vallavan.FileSystem.MemoryDirectory parent;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal AddDirectoryBindContinuation(global::Vallavan.FileSystem.MemoryDirectory parent, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation) {
        this.parent = parent;
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Vallavan.FileSystem.MemoryDirectory>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.MemoryDirectory, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::FileQueries.AsyncClosureHost.AddSubdirectoryFunc(this.parent));
    }
    /// <summary>
    /// Returns parent as the load's result, wrapped in an async that completes immediately.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnDirectoryAsyncFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>> {
      public global::Vallavan.FileSystem.MemoryDirectory parent;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnDirectoryAsyncFunc(global::Vallavan.FileSystem.MemoryDirectory parent) {
        this.parent = parent;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) => global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.MemoryDirectory>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.DirectorySuccessContinuation(this.parent));
    }
    /// <summary>
    /// Completes the activation with the filled directory.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DirectorySuccessContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>, global::Microsoft.FSharp.Control.AsyncReturn> {
      public global::Vallavan.FileSystem.MemoryDirectory parent;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal DirectorySuccessContinuation(global::Vallavan.FileSystem.MemoryDirectory parent) {
        this.parent = parent;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory> ctxt) => global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>.Success(ctxt, this.parent);
    }
    /// <summary>
    /// Calls InvalidatePath on the loaded directory and then returns the same instance. It holds no
    /// state, so the single Instance is shared by every bind.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InvalidateDirectoryPathFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.MemoryDirectory, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>> {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal InvalidateDirectoryPathFunc() {}
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> Invoke(global::Vallavan.FileSystem.MemoryDirectory result) {
        // Runs only after the load's computation has produced the directory, so it acts on the
        // directory as loaded.
        result.InvalidatePath();
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.MemoryDirectory>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.DirectoryResultContinuation(result));
      }
      internal static readonly global::FileQueries.AsyncClosureHost.InvalidateDirectoryPathFunc Instance = new global::FileQueries.AsyncClosureHost.InvalidateDirectoryPathFunc();
    }
    /// <summary>
    /// Runs the load and pipes its result through InvalidateDirectoryPathFunc.Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InvalidateDirectoryBindContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal InvalidateDirectoryBindContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation) {
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Vallavan.FileSystem.MemoryDirectory, global::Vallavan.FileSystem.MemoryDirectory>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.MemoryDirectory, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>>)global::FileQueries.AsyncClosureHost.InvalidateDirectoryPathFunc.Instance);
    }
    /// <summary>
    /// Loads a tree through MemoryDirectoryLoader.LoadDirectoryAsync using a FilePath built from a
    /// fixed literal, then invalidates its path before returning it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LoadRootDirectoryAsyncFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory>> {
      public global::Vallavan.FileSystem.IFileProvider provider;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal LoadRootDirectoryAsyncFunc(global::Vallavan.FileSystem.IFileProvider provider) {
        this.provider = provider;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        // The load is handed to InvalidateDirectoryBindContinuation, so InvalidatePath is called
        // only after the load completes.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.FileSystem.MemoryDirectory> computation = global::Comparisons.MemoryDirectoryLoader.LoadDirectoryAsync(this.provider, global::Vallavan.FileSystem.FilePath.NewFilePath(""));
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.FileSystem.MemoryDirectory>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::FileQueries.AsyncClosureHost.InvalidateDirectoryBindContinuation(computation));
      }
    }
    /// <summary>
    /// Completes the activation with the directory after InvalidatePath has run on it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DirectoryResultContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>, global::Microsoft.FSharp.Control.AsyncReturn> {
      public global::Vallavan.FileSystem.MemoryDirectory result;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal DirectoryResultContinuation(global::Vallavan.FileSystem.MemoryDirectory result) {
        this.result = result;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory> ctxt) => global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.FileSystem.MemoryDirectory>.Success(ctxt, this.result);
    }
  }
}
#pragma warning restore 1178
