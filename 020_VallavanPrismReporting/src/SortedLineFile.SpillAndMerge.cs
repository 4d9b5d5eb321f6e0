using System;
using System.Collections.Generic;
using System.IO;

namespace Vallavan.Prism.Reporting;

public sealed partial class SortedLineFile
{
  /// <summary>
  /// Set to 3 once the encoding and to 4 once the buffer size are published (ReportRowStatics).
  /// </summary>
  internal static int InitStage;

  /// <summary>
  /// A sorted line file at filePath whose first line is headerLine. Lines are kept in memory up to
  /// about 64 MiB, then sorted and spilled to run files beside it; Complete merges everything into
  /// the file. Disposing before Complete deletes the run files and the file.
  /// </summary>
  public SortedLineFile(string filePath, string headerLine)
  {
    this.filePath = filePath;
    this.headerLine = headerLine;
    this.maxBufferBytes = 64L * 1024 * 1024;
    this.buffer = new List<string>();
    this.runPaths = new List<string>();
  }

  /// <summary>
  /// Sorts the buffered lines ordinally and writes them to a new run file.
  /// </summary>
  internal void Spill()
  {
    if (this.buffer.Count == 0)
      return;
    this.buffer.Sort(string.CompareOrdinal);
    string runPath = this.filePath + ".run" + this.runPaths.Count.ToString(System.Globalization.CultureInfo.InvariantCulture);
    this.runPaths.Add(runPath);
    using (StreamWriter writer = OpenWrite(runPath))
    {
      foreach (string line in this.buffer)
        writer.WriteLine(line);
    }
    this.buffer.Clear();
    this.bufferBytes = 0L;
  }

  /// <summary>
  /// Writes the header and every added line in ordinal order to the file (merging the run files),
  /// deletes the runs and closes this file for further adds.
  /// </summary>
  public void Complete()
  {
    if (this.closed)
      throw new InvalidOperationException("SortedLineFile '" + this.filePath + "' is already closed");
    if (this.runPaths.Count > 0)
      this.Spill();
    else
      this.buffer.Sort(string.CompareOrdinal);
    using (StreamWriter output = OpenWrite(this.filePath))
    {
      output.WriteLine(this.headerLine);
      if (this.runPaths.Count == 0)
      {
        foreach (string line in this.buffer)
          output.WriteLine(line);
      }
      else
      {
        List<StreamReader> readers = this.runPaths.ConvertAll(path => global::Reporting.Defaults.ReportRowStatics.StreamOpener.Instance.Invoke(path));
        try
        {
          // Merge: the queue holds the current line of each run, the smallest first.
          PriorityQueue<int, string> heads = new PriorityQueue<int, string>(StringComparer.Ordinal);
          string[] current = new string[readers.Count];
          for (int i = 0; i < readers.Count; i++)
          {
            current[i] = readers[i].ReadLine();
            if (current[i] != null)
              heads.Enqueue(i, current[i]);
          }
          while (heads.TryDequeue(out int run, out _))
          {
            output.WriteLine(current[run]);
            current[run] = readers[run].ReadLine();
            if (current[run] != null)
              heads.Enqueue(run, current[run]);
          }
        }
        finally
        {
          foreach (StreamReader reader in readers)
            reader.Dispose();
        }
      }
    }
    this.buffer.Clear();
    this.DeleteRuns();
    this.closed = true;
  }
}
