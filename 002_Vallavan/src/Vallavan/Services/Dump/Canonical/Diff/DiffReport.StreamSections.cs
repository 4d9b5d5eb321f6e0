/*
 * Renders the per-stream part of a comparison report as indented plain text, and converts a
 * provenance comparison into the JSON provenance shape. renderStreamReports walks
 * report.StreamReports in order and writes one "## name" section per stream that has something to
 * show and passes the stream filter from opts. Each section holds an optional header-mismatch
 * line, a record-count line, one line per record change, and a field-level listing whose depth
 * depends on opts.Detail. Sort keys and field values are printed through report.ValueFormatter.
 * buildJsonProvenance maps each comparison case to a JsonProvenance, copying every delta array
 * element by element when both sides carry provenance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.Dump.Canonical.Diff
{
    public static partial class DiffReport
    {
        /// <summary>
        /// Appends text to sb and returns nothing, so the caller owns the builder and decides what
        /// surrounds these sections; every line ends with a bare '\n' whatever the platform.
        /// </summary>
        internal static void renderStreamReports(StringBuilder sb, RenderOptions opts, ComparisonReport report)
        {
            StreamReport[] tupledArg = report.StreamReports;
            for (int idx = 0; idx < tupledArg.Length; idx++)
            {
                StreamReport sr = tupledArg[idx];
                // A stream with no record changes and a consistent header is skipped before the
                // filter is consulted. Such a stream never gets a heading, even if it still
                // carries field changes.
                if (sr.RecordChanges.Length == 0 && sr.Header.IsConsistent)
                {
                    continue;
                }
                if (!streamPasses(opts, sr.StreamName))
                {
                    continue;
                }

                // Appending the empty string adds nothing, so this writes only a newline: a blank
                // line that separates each stream section from whatever precedes it.
                sb.Append("").Append('\n');
                string _arg2 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("## %s")).Invoke(sr.StreamName);
                sb.Append(_arg2).Append('\n');

                if (!sr.Header.IsConsistent)
                {
                    // Collects the names of the differing header aspects in a fixed order, so with
                    // schema and sort key both differing the line reads "  HEADER MISMATCH:
                    // schema, sortKey".
                    StreamDiff.HeaderConsistency f = sr.Header;
                    ListCollector<string> builder_ = new ListCollector<string>();
                    if (f.StreamNameDiffers)
                    {
                        builder_.Add("stream-name");
                    }
                    if (f.SchemaDiffers)
                    {
                        builder_.Add("schema");
                    }
                    if (f.SortKeyDiffers)
                    {
                        builder_.Add("sortKey");
                    }
                    if (f.OrderingSemanticsDiffers)
                    {
                        builder_.Add("orderingSemantics");
                    }
                    FSharpList<string> parts = builder_.Close();
                    string _arg5 = StringModule.Concat(", ", (IEnumerable<string>)parts);
                    string x = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("  HEADER MISMATCH: %s")).Invoke(_arg5);
                    sb.Append(x).Append('\n');
                }

                // First pass over the changes only counts them, because the summary line is
                // printed before the individual change lines.
                int insertedJ = 0;
                int deletedJ = 0;
                int changedJ = 0;
                StreamDiff.RecordChange[] tupledArg_3 = sr.RecordChanges;
                for (int idx_2 = 0; idx_2 < tupledArg_3.Length; idx_2++)
                {
                    StreamDiff.RecordChange c_ = tupledArg_3[idx_2];
                    // Anything that is neither removed nor changed is counted as an insertion. For
                    // example, two removals, one change and three additions print "  records: +3
                    // -2 ~1".
                    if (c_ is StreamDiff.RecordChange.RecordRemoved)
                    {
                        deletedJ = deletedJ + 1;
                    }
                    else if (c_ is StreamDiff.RecordChange.RecordChanged)
                    {
                        changedJ = changedJ + 1;
                    }
                    else
                    {
                        insertedJ = insertedJ + 1;
                    }
                }
                string recordCounts = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>, Unit, string, string, Tuple<int, int, int>>("  records: +%d -%d ~%d")).Invoke(insertedJ).Invoke(deletedJ).Invoke(changedJ);
                sb.Append(recordCounts).Append('\n');

                // Second pass over the same array, in the same order, writes one line per change
                // prefixed by -, ~ or +. Only removals and additions can be followed by a JSON
                // preview, and only at DetailLevel.Full.
                StreamDiff.RecordChange[] tupledArg_4 = sr.RecordChanges;
                for (int idx_3 = 0; idx_3 < tupledArg_4.Length; idx_3++)
                {
                    StreamDiff.RecordChange c_3 = tupledArg_4[idx_3];
                    if (c_3 is StreamDiff.RecordChange.RecordRemoved removed)
                    {
                        string[] key_1 = removed._sortKey;
                        string beforeJson = removed._beforeJson;
                        string _arg13 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("    - [%s]")).Invoke(report.ValueFormatter.FormatSortKey(key_1));
                        sb.Append(_arg13).Append('\n');
                        if (opts.Detail.Equals(DetailLevel.Full))
                        {
                            // Previews the record as it was before removal, using the same "-"
                            // marker as its key line.
                            appendRecordPreview(sb, report, "-", beforeJson);
                        }
                    }
                    else if (c_3 is StreamDiff.RecordChange.RecordChanged cc)
                    {
                        // A changed record gets only its key here. Its per-field differences are
                        // listed further down under "field changes", which is not shown at Summary
                        // detail.
                        string _arg16 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("    ~ [%s]")).Invoke(report.ValueFormatter.FormatSortKey(cc._sortKey));
                        sb.Append(_arg16).Append('\n');
                    }
                    else
                    {
                        // Every case not matched above is cast to RecordAdded, mirroring the
                        // counting loop that treats the remaining case as an insertion.
                        StreamDiff.RecordChange.RecordAdded added = (StreamDiff.RecordChange.RecordAdded)c_3;
                        string[] key = added._sortKey;
                        string afterJson = added._afterJson;
                        string _arg10 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("    + [%s]")).Invoke(report.ValueFormatter.FormatSortKey(key));
                        sb.Append(_arg10).Append('\n');
                        if (opts.Detail.Equals(DetailLevel.Full))
                        {
                            appendRecordPreview(sb, report, "+", afterJson);
                        }
                    }
                }

                // At Summary detail, or when no field changes were recorded, the field listing is
                // omitted entirely. Otherwise the "field changes:" heading is written as soon as
                // the array is non-empty, even if every entry turns out to hold zero fields.
                if (!opts.Detail.Equals(DetailLevel.Summary) && sr.FieldChanges.Length > 0)
                {
                    sb.Append("  field changes:").Append('\n');
                    Tuple<string[], FieldDiff.FieldChange[]>[] tupledArg_8 = sr.FieldChanges;
                    for (int idx_4 = 0; idx_4 < tupledArg_8.Length; idx_4++)
                    {
                        Tuple<string[], FieldDiff.FieldChange[]> fp = tupledArg_8[idx_4];
                        string[] key_4 = fp.Item1;
                        FieldDiff.FieldChange[] fields = fp.Item2;
                        // Keys whose field array is empty produce no output, so no bare key line
                        // appears without field lines under it.
                        if (fields.Length > 0)
                        {
                            string _arg18 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("    [%s]")).Invoke(report.ValueFormatter.FormatSortKey(key_4));
                            sb.Append(_arg18).Append('\n');
                            for (int idx_5 = 0; idx_5 < fields.Length; idx_5++)
                            {
                                FieldDiff.FieldChange c_4 = fields[idx_5];
                                if (c_4 is FieldDiff.FieldChange.FieldRemoved fieldRemoved)
                                {
                                    string path_ = fieldRemoved._path;
                                    string before_ = fieldRemoved._before;
                                    // Field paths are printed as they are; only the values pass
                                    // through ValueFormatter.Format, so removed and added fields
                                    // read "path = value".
                                    string _arg21 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("      - %s = %s")).Invoke(path_).Invoke(report.ValueFormatter.Format(before_));
                                    sb.Append(_arg21).Append('\n');
                                }
                                else if (c_4 is FieldDiff.FieldChange.FieldValueChanged valueChanged)
                                {
                                    string path_2 = valueChanged._path;
                                    string before_1 = valueChanged._before;
                                    string after_2 = valueChanged._after;
                                    // A changed value shows both sides, each run through the
                                    // formatter, as "~ path : before -> after".
                                    string _arg29 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("      ~ %s : %s -> %s")).Invoke(path_2).Invoke(report.ValueFormatter.Format(before_1)).Invoke(report.ValueFormatter.Format(after_2));
                                    sb.Append(_arg29).Append('\n');
                                }
                                else
                                {
                                    // Any field change that is neither removed nor value-changed
                                    // is cast to FieldAdded and printed with its new value.
                                    FieldDiff.FieldChange.FieldAdded fieldAdded = (FieldDiff.FieldChange.FieldAdded)c_4;
                                    string path__1 = fieldAdded._path;
                                    string after_ = fieldAdded._after;
                                    string _arg25 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("      + %s = %s")).Invoke(path__1).Invoke(report.ValueFormatter.Format(after_));
                                    sb.Append(_arg25).Append('\n');
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Produces one JsonProvenance for each comparison case. The three cases other than Both
        /// return early with empty delta arrays. Both fills every array from the comparison's delta
        /// lists.
        /// </summary>
        internal static JsonProvenance buildJsonProvenance(ProvenanceDiff.ProvenanceComparison cmp)
        {
            // A delta with every member null, handed to toJsonInputDelta for every input delta in
            // the Both case.
            JsonProvenanceInputDelta argsAll = new JsonProvenanceInputDelta(null, null, null, null, null, null, null, null);
            switch (cmp.Tag)
            {
                case ProvenanceDiff.ProvenanceComparison.Tags.OnlyBefore:
                    // Only the before side has provenance, so neither equality flag is asserted
                    // and the note explains why the inputs cannot be compared.
                    return new JsonProvenance("onlyBefore", false, false, Array.Empty<JsonProvenanceInputDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceAlSettingDelta>(), "after-side dump predates the provenance section; input equivalence not provable from manifest");
                case ProvenanceDiff.ProvenanceComparison.Tags.OnlyAfter:
                    return new JsonProvenance("onlyAfter", false, false, Array.Empty<JsonProvenanceInputDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceAlSettingDelta>(), "before-side dump predates the provenance section; input equivalence not provable from manifest");
                case ProvenanceDiff.ProvenanceComparison.Tags.Both:
                    break;
                // BothMissing and any unlisted tag fall through to this result, which reports both
                // flags as true with an empty note, since there is nothing on either side to
                // disagree.
                case ProvenanceDiff.ProvenanceComparison.Tags.BothMissing:
                default:
                    return new JsonProvenance("bothMissing", true, true, Array.Empty<JsonProvenanceInputDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceScalarDelta>(), Array.Empty<JsonProvenanceAlSettingDelta>(), "");
            }

            ProvenanceDiff.ProvenanceComparison.Both both = (ProvenanceDiff.ProvenanceComparison.Both)cmp;
            ProvenanceDiff.ScalarDelta[] scalar = both._workspaceDeltas;
            ProvenanceDiff.ScalarDelta[] tooling = both._toolingDeltas;
            ProvenanceDiff.InputDelta[] inputs = both._inputDeltas;
            ProvenanceDiff.ScalarDelta[] environment = both._environmentDeltas;
            ProvenanceDiff.AlSettingDelta[] toolKeys = both._alSettingDeltas;
            string status = "both";
            // The two flags come straight from the comparison: IsEqual for exact identity and
            // SemanticallyEqual for the looser equivalence. They are not recomputed from the
            // deltas built below.
            bool identical = cmp.IsEqual;
            bool semantic = cmp.SemanticallyEqual;

            // Each output array is sized to its source and filled by index, so element order and
            // count match the comparison's deltas exactly.
            JsonProvenanceInputDelta[] jsonInputs = new JsonProvenanceInputDelta[inputs.Length];
            for (int i = 0; i < jsonInputs.Length; i++)
            {
                jsonInputs[i] = toJsonInputDelta(argsAll, inputs[i]);
            }

            JsonProvenanceScalarDelta[] jsonTooling = new JsonProvenanceScalarDelta[tooling.Length];
            for (int i_2 = 0; i_2 < jsonTooling.Length; i_2++)
            {
                ProvenanceDiff.ScalarDelta item_ = tooling[i_2];
                // Tooling, workspace and environment deltas share one shape, and each is copied as
                // its name plus before and after values.
                jsonTooling[i_2] = new JsonProvenanceScalarDelta(item_.Name, item_.Before, item_.After);
            }

            // Built from the workspace deltas; it is passed to the JsonProvenance constructor
            // after the tooling array, matching the argument order of the early returns.
            JsonProvenanceScalarDelta[] jsonScalar = new JsonProvenanceScalarDelta[scalar.Length];
            for (int i_4 = 0; i_4 < jsonScalar.Length; i_4++)
            {
                ProvenanceDiff.ScalarDelta item = scalar[i_4];
                jsonScalar[i_4] = new JsonProvenanceScalarDelta(item.Name, item.Before, item.After);
            }

            JsonProvenanceScalarDelta[] jsonEnv = new JsonProvenanceScalarDelta[environment.Length];
            for (int i_3 = 0; i_3 < jsonEnv.Length; i_3++)
            {
                ProvenanceDiff.ScalarDelta item = environment[i_3];
                jsonEnv[i_3] = new JsonProvenanceScalarDelta(item.Name, item.Before, item.After);
            }

            // AL setting deltas have their own JSON type and are converted by toJsonAlSettingDelta
            // instead of being copied field by field.
            JsonProvenanceAlSettingDelta[] jsonAl = new JsonProvenanceAlSettingDelta[toolKeys.Length];
            for (int i = 0; i < jsonAl.Length; i++)
            {
                jsonAl[i] = toJsonAlSettingDelta(toolKeys[i]);
            }

            // The note is empty here. Notes are only filled in when one side has no provenance to
            // compare.
            return new JsonProvenance(status, identical, semantic, jsonInputs, jsonTooling, jsonScalar, jsonEnv, jsonAl, "");
        }
    }
}
