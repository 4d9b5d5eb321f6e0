/*
 * Wraps another provider so that opened streams are LZ4-decoded on read and LZ4-encoded at the
 * configured level on write, passing names through unchanged.
 */
using K4os.Compression.LZ4;
using K4os.Compression.LZ4.Streams;
using System;
using System.IO;

namespace Vallavan.FileSystem
{
  using System;
  using System.Runtime.ExceptionServices;
  using Microsoft.FSharp.Core;
  using Serilog;
  using static Microsoft.FSharp.Core.Operators;

  public sealed partial class LZ4FileProvider : IFileProvider
  {
    internal IFileProvider fs;
    internal LZ4Level level;

    Stream IFileProvider.OpenRead(FileName fn)
    {
      var outer = fs.OpenRead(fn);
      // If the decoder cannot be created the inner stream is disposed before rethrowing, so it is
      // not left open.
      try { return LZ4Stream.Decode(outer); }
      catch (Exception)
      {
        outer.Dispose();
        throw;
      }
    }

    Stream IFileProvider.OpenWrite(FileName fn)
    {
      var outer = fs.OpenWrite(fn);
      try { return LZ4Stream.Encode(outer, level); }
      catch (Exception)
      {
        outer.Dispose();
        throw;
      }
    }
  }
}
