using System;
using System.Globalization;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;

namespace Vallavan.Prism.Reporting
{
    public static partial class CategorizedObjectUsagesReport
    {
        /// <summary>
        /// One row in the header's column order: the source object (app id, type, id, name), the
        /// dependency's type and subtype, and the target object. Unknown values are empty columns.
        /// </summary>
        internal static void WriteDependency(WorkspaceSymbolIndex symbols, StreamWriter output, ObjectGraphNode subject, ObjectDependencyKind kind, ObjectGraphNode target)
        {
            WriteNode(symbols, output, subject);
            output.Write('\t');
            output.Write(getObjectDependencyTypeName(kind));
            output.Write('\t');
            output.Write(getObjectDependencySubTypeName(kind));
            output.Write('\t');
            WriteNode(symbols, output, target);
            output.WriteLine();
        }

        internal static void WriteNode(WorkspaceSymbolIndex symbols, StreamWriter output, ObjectGraphNode node)
        {
            FSharpOption<Guid> appId = Typex_WorkspaceSymbolIndex.GetAppId(symbols, node);
            FSharpValueOption<int> id = Typex_WorkspaceSymbolIndex.GetObjectId(symbols, node);
            FSharpValueOption<string> name = Typex_WorkspaceSymbolIndex.GetObjectName(symbols, node);
            // Four tab-separated columns with no tab after the last; the caller separates the
            // groups.
            output.Write(appId != null ? appId.Value.ToString() : "");
            output.Write('\t');
            output.Write(Typex_WorkspaceSymbolIndex.GetObjectType(symbols, node).ToString());
            output.Write('\t');
            output.Write(id.IsSome ? id.Item.ToString(CultureInfo.InvariantCulture) : "");
            output.Write('\t');
            output.Write(name.IsSome ? name.Item : "");
        }

        internal sealed partial class OutputWriterHolder
        {
            /// <summary>
            /// The compensation: the writer is disposed however the report ends (a second close
            /// after CompleteAndCloseWriter does nothing).
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                output.Dispose();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
}
