using System;
using System.IO;

namespace Vallavan.Basis;

/// <summary>A lock file is held by another process.</summary>
[Serializable]
public class FileLockedException : IOException
{
    public FileLockedException(string message, Exception innerException) : base(message, innerException) { }
}
