using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem
{
    public static partial class Typex_IFileProvider
    {
        /// <summary>The whole file at the path as text, read at once.</summary>
        public static string ReadAllText(this IFileProvider _this, FilePath path)
        {
            using var fstream = _this.OpenRead(FileName.NewFile(path));
            using var reader = new StreamReader(fstream);
            return reader.ReadToEnd();
        }

        /// <summary><see cref="ReadTextAsync(IFileProvider, FilePath)"/> under the name the workspace uses.</summary>
        public static FSharpAsync<string> ReadAllTextAsync(this IFileProvider _this, FilePath path) => ReadTextAsync(_this, path);

        /// <summary><see cref="ReadTextAsTask"/> under the name the workspace uses.</summary>
        public static Task<string> ReadAllTextTask(this IFileProvider _this, FilePath path, FSharpOption<CancellationToken> cancellationToken = null) =>
            ReadTextAsTask(_this, path, cancellationToken);

        /// <summary><see cref="TryGetFileSize"/> under the name the workspace uses.</summary>
        public static FSharpOption<long> GetFileLength(this IFileProvider _this, FilePath path) => TryGetFileSize(_this, path);
    }
}
