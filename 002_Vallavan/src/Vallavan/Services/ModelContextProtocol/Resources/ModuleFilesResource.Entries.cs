using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    public sealed partial class ModuleFilesResource
    {
        /// <summary>
        /// One file of the listing: its virtual path, its physical path when it has one, and the
        /// objects it declares. A file whose compilation unit failed to parse gives no entry.
        /// </summary>
        internal static FSharpOption<ModuleFileEntry> ModuleFileEntryMapper(CompilationUnitFile file)
        {
            if (file.CompilationUnit.IsError)
                return null;
            FileStamp stamp = file.Filestamp;
            return FSharpOption<ModuleFileEntry>.Some(new ModuleFileEntry(
                stamp.Path.Name,
                stamp.PhysicalPath == null ? null : FSharpOption<string>.Some(stamp.PhysicalPath.Value.Name),
                ListModule.OfSeq(file.CompilationUnit.ResultValue.AlObjects.Select(ModuleFilesHelpers.toObjectEntry))));
        }
    }
}
