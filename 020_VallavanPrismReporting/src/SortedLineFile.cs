using Microsoft.FSharp.Core;
using Reporting.Defaults;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Vallavan.Prism.Reporting;

/// <summary>
/// A line accumulator backed by disk: callers append strings via <c>Add</c>, the class buffers
/// them in memory and spills them to run files when the buffer reaches <c>maxBufferBytes</c>.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Sealed]
public sealed partial class SortedLineFile : IDisposable
{
  internal long maxBufferBytes;
  internal string headerLine;
  internal string filePath;
  internal static UTF8Encoding utf8NoBom;
  internal static int ioBufferSize;
  internal List<string> buffer;
  internal List<string> runPaths;
  internal long bufferBytes;
  internal bool closed;

  static SortedLineFile()
  {
    ReportRowStatics.InitFlag = 0;
    _ = ReportRowStatics.InitFlag;
  }

  internal static StreamWriter OpenWrite(string path)
  {
    // FileMode.Create truncates any existing file at the path, and FileShare.None locks out other
    // readers and writers until the writer is closed.
    FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, SortedLineFile.ioBufferSize);
    StreamWriter streamWriter = new StreamWriter(stream, SortedLineFile.utf8NoBom, SortedLineFile.ioBufferSize);
    // Fixes the terminator to "\n" so every file gets the same line endings on every OS.
    streamWriter.NewLine = "\n";
    return streamWriter;
  }

  internal void DeleteRuns()
  {
    // Deletes each run file on its own, so one failure does not stop the remaining deletions.
    foreach (string path in this.runPaths)
    {
      try
      {
        File.Delete(path);
      }
      catch (Exception ex)
      {
        // ignored
      }
    }
    // The list is cleared even when some deletes failed, so those files are no longer tracked.
    this.runPaths.Clear();
  }

  /// <summary>
  /// Append a line. The line must be a complete, single-line string; the file itself is written
  /// with <c>\n</c> terminators regardless of platform.
  /// </summary>
  /// <param name="line"></param>
  /// <exception cref="T:System.InvalidOperationException"></exception>
  public void Add(string line)
  {
    if (this.closed)
      throw new InvalidOperationException("SortedLineFile '" + this.filePath + "' is already closed");
    this.buffer.Add(line);
    // +40 for the List<string> slot plus per-string overhead. In-memory bytes ~ 2 (UTF-16) * Length + 40.
    this.bufferBytes = this.bufferBytes + line.Length * 2L + 40L;
    // The threshold is an estimate of memory use, not of the bytes on disk. For example, 1,000
    // lines of 60 chars come to 1,000 × (120 + 40) = 160,000.
    if (this.bufferBytes >= this.maxBufferBytes)
      this.Spill();
  }
  void IDisposable.Dispose()
  {
    if (this.closed)
      return;
    // Setting closed first makes a repeated Dispose a no-op, and any later Add throws.
    this.closed = true;
    this.buffer.Clear();
    this.DeleteRuns();
    try
    {
      // A missing file or a failed delete is swallowed, so Dispose does not throw here.
      File.Delete(this.filePath);
    }
    catch (Exception ex)
    {
      // ignored
    }
  }
}
