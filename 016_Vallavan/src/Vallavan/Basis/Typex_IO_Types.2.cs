using System.IO;

namespace Vallavan.Basis;

public static partial class Typex_IO_Types
{
    /// <summary><see cref="OpenWriteTruncated"/> under its compiled name.</summary>
    public static Stream __nc7d2ffc679c51665947c4a58(string path) => OpenWriteTruncated(path);
}
