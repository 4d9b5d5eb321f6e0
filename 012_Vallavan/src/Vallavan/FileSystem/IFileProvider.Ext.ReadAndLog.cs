using System.IO;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem
{
    public static partial class Typex_IFileProvider
    {
        /// <summary>All the bytes of the file at the path.</summary>
        internal static byte[] ReadBytes(IFileProvider provider, FilePath path)
        {
            using var stream = provider.OpenRead(FileName.NewFile(path));
            using var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            return buffer.ToArray();
        }

        /// <summary>Logs the tree the settings describe as one message: the header, then the names, indented by depth.</summary>
        internal static void LogFileLayout(IFileProvider provider, Serilog.ILogger logger, Serilog.Events.LogEventLevel level, FileLayoutSettings settings)
        {
            Vallavan.Basis.Typex_Serilog.LogWith(logger, level, FuncConvert.FromAction<Vallavan.Basis.ILogCommitter>(writer =>
            {
                if (settings.header is not null) Vallavan.Basis.Typex_ILogWriter.WriteLine(writer, settings.header);
                LogDirectoryTree(provider, writer, settings, settings.filePath, settings.recursionDepth);
            }));
        }

        /// <summary>The name's absolute (physical) form, when the provider has one (<see cref="ResolveName"/>).</summary>
        internal static FSharpOption<FileName> TryGetAbsoluteName(IFileProvider provider, FileName fileName) => ResolveName(provider, fileName);

        /// <summary>
        /// The name the provider resolves the given one to (its physical path, or the path an alias
        /// stands for); none when the provider does not know the name or has no such path for it.
        /// </summary>
        internal static FSharpOption<FileName> ResolveName(IFileProvider provider, FileName fileName)
        {
            var info = provider.TryGet(fileName);
            if (info is null) return null;
            var alias = info.Value is FileSystemInfo.File f ? f.item.Alias : ((FileSystemInfo.Directory)info.Value).item.Alias;
            return alias is null ? null : FSharpOption<FileName>.Some(fileName.With(alias.Value));
        }
    }
}
