using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Vallavan.Basis;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

public static partial class XliffDocumentSnapshot
{
    internal sealed partial class SaveAsyncAwaitToken
    {
        /// <summary>
        /// Writes the snapshot root ("version", "file", "module", then "error" or "document"), the
        /// shape ReadTranslationMetadata reads back, and flushes the writer into the stream.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(CancellationToken cancellationToken)
        {
            var writer = new Utf8JsonWriter(stream);
            writer.WriteStartObject();
            writer.WriteString("version", CurrentVersion);
            writer.WriteString("file", metadata.File.Name);
            writer.WriteString("module", metadata.ModuleId);
            var document = metadata.DocumentMetadata;
            if (document.IsError)
                writer.WriteString("error", document.ErrorValue.Message);
            else
                WriteDocumentJson(writer, document, null);
            writer.WriteEndObject();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Utf8JsonWriter, Unit>(writer, new FlushWriterStep(cancellationToken));
        }
    }

    internal sealed class FlushWriterStep : FSharpFunc<Utf8JsonWriter, FSharpAsync<Unit>>
    {
        public CancellationToken cancellationToken;

        internal FlushWriterStep(CancellationToken cancellationToken) => this.cancellationToken = cancellationToken;

        public override FSharpAsync<Unit> Invoke(Utf8JsonWriter writer) => new DocumentWriterThunk(writer).Invoke(null);
    }

    internal sealed partial class DocumentWriterThunk
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => FSharpAsync.AwaitTask(writer.FlushAsync());
    }

    internal sealed partial class MemoryCopyDelay
    {
        /// <summary>The compensation of the verified save: the in-memory copy is released whatever the outcome.</summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            memory.Dispose();
            return AsyncPrimitives.MakeAsync<Unit>(UnitDoneStep.UnitDoneInstance);
        }
    }

    internal sealed partial class VerifiedLoadedContinuation
    {
        /// <summary>
        /// Compares the metadata read back from memory with what was saved. Any difference fails
        /// the save with the differences listed, and the target stream is left as it was;
        /// otherwise the snapshot bytes are copied to the stream.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(TranslationFileMetadata loaded)
        {
            var diff = TranslationFileMetadataChecker.compare(metadata, loaded).ToList();
            if (diff.Count > 0)
            {
                var builder = new PrettyTextBuilder(FSharpOption<PrettyTextBuilderOptions>.None);
                builder.Scope("Translation file snapshot does not read back as saved", new DiffTextRenderer(diff, builder));
                throw new InvalidDataException(builder.ToString());
            }
            return new CopyMemoryToStream(stream, cancellationToken, memory).Invoke(null);
        }
    }

    internal sealed partial class DiffTextRenderer
    {
        public override Unit Invoke(Unit unitVar)
        {
            foreach (var d in diff)
                TextBuilder.AppendLine(d.ToString());
            return null;
        }
    }
}

public static partial class XliffDocumentSnapshot
{
    /// <summary>A snapshot must name the module its translation file belongs to.</summary>
    internal static void assertNonEmptyModuleId(Guid moduleId, string fileName)
    {
        if (moduleId == Guid.Empty)
            throw new InvalidDataException($"Invalid translation file snapshot {fileName} - empty module id");
    }
}
