/*
 * Builds a list of MetadataDifference entries, one per field that differs. Each entry names a path
 * such as files[0].datatype and gives both values as text. compare always checks the file name and
 * module first. It then compares either the load error messages, when either side failed, or the
 * document's version, encoding and per-file fields. An empty result means every field it looks at
 * matched.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Compares two translation file metadata values field by field; the verified snapshot save uses it
/// to check that a saved snapshot reads back as what was written.
/// </summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class TranslationFileMetadataChecker
{
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class MetadataDifference
    {
        /// <summary>
        /// Path names the field that differs; Expected and Actual hold its two values as text,
        /// either of which may be null.
        /// </summary>
        public MetadataDifference(string path, string expected, string actual)
        {
            Path = path;
            Expected = expected;
            Actual = actual;
        }

        public string Path { get; }
        public string Expected { get; }
        public string Actual { get; }

        public override string ToString() => $"{Path}: expected '{Expected}', actual '{Actual}'";
    }

    public static IEnumerable<MetadataDifference> compare(TranslationFileMetadata expected, TranslationFileMetadata actual)
    {
        var diffs = new List<MetadataDifference>();
        // An ordinal, case-sensitive match. Two nulls count as equal, but null against empty text
        // is reported.
        void check(string path, string e, string a)
        {
            if (!string.Equals(e, a, StringComparison.Ordinal))
                diffs.Add(new MetadataDifference(path, e, a));
        }
        check("file", expected.File.Name, actual.File.Name);
        check("module", expected.ModuleId.ToString(), actual.ModuleId.ToString());
        var e = expected.DocumentMetadata;
        var a = actual.DocumentMetadata;
        // When either side is an error, only the messages are compared and the document fields are
        // skipped. An error on one side only yields an "error" entry with null for the side that
        // loaded.
        if (e.IsError || a.IsError)
        {
            check("error", e.IsError ? e.ErrorValue.Message : null, a.IsError ? a.ErrorValue.Message : null);
            return diffs;
        }
        var ed = e.ResultValue;
        var ad = a.ResultValue;
        check("version", ed.Version, ad.Version);
        check("encoding", ed.Encoding, ad.Encoding);
        // A count mismatch is reported once, and the loop then compares only the shared prefix.
        // For example, 3 expected files against 2 actual gives a "files" entry plus checks of
        // files[0] and files[1].
        check("files", ed.Files.Length.ToString(), ad.Files.Length.ToString());
        for (int i = 0; i < Math.Min(ed.Files.Length, ad.Files.Length); i++)
        {
            var ef = ed.Files[i];
            var af = ad.Files[i];
            var p = $"files[{i}]";
            check(p + ".original", ef.Original, af.Original);
            check(p + ".datatype", ef.Datatype, af.Datatype);
            check(p + ".sourceLanguage", ef.SourceLanguage.Name, af.SourceLanguage.Name);
            // A missing target language becomes null, so None on both sides matches and None
            // against a language is reported.
            check(p + ".targetLanguage", ef.TargetLanguage.IsSome ? ef.TargetLanguage.Value.Name : null, af.TargetLanguage.IsSome ? af.TargetLanguage.Value.Name : null);
            // Only the number of objects is compared, not what they contain.
            check(p + ".objects", ef.Objects.Count.ToString(), af.Objects.Count.ToString());
        }
        return diffs;
    }
}
