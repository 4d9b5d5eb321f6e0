/*
 * Converts a comparison report into a JSON string and provides helpers that order stream reports,
 * check whether streams hold any records, match paths against glob patterns and write setting
 * deltas as text lines. renderJson filters the report's streams through the options, counts record
 * kinds per stream, indexes field-level changes by sort key, and then builds one JSON entry per
 * record change, with a detail level that the options choose. The two comparison methods order
 * stream reports by the same five fields in the same sequence and differ only in the comparer
 * passed down. AppendAlSettingDeltas writes a count header and then one line per delta into a
 * StringBuilder that the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Text;
using System.Text.Json;
using Vallavan.Services.Dump.Canonical;
using Vallavan.Services.Dump.Canonical.Diff;

namespace Vallavan.Services.Dump.Canonical.Diff;

public static partial class DiffReport
{
    /// <summary>
    /// Builds one JsonStreamReport per stream that passes the filter, wraps them with package,
    /// resolution and provenance data in a JsonReport, and serializes that. The detail level
    /// opts.hgv decides how many fields each record carries.
    /// </summary>
    internal static string renderJson(DiffReport.RenderOptions opts,
        DiffReport.ComparisonReport report)
    {
        // The same resolver formats every before/after value and every sort-key part below, so the
        // JSON shows resolved labels and not raw values.
        LabelResolver.Resolver resolver = report.hgp;
        // StreamFilter, built from opts, decides which entries of report.hgo are kept. jsonStreams
        // is sized to the kept count, so index s matches between the two arrays.
        DiffReport.StreamReport[] visibleStreams =
            ArrayModule.Filter<DiffReport.StreamReport>(
                new DiffReport.StreamFilter(opts),
                report.hgo);
        DiffReport.JsonStreamReport[] jsonStreams =
            new DiffReport.JsonStreamReport[visibleStreams.Length];
        for (int s = 0; s < visibleStreams.Length; s++)
        {
            DiffReport.StreamReport stream = visibleStreams[s];

            // Every change that is neither removed nor changed is counted as added. For example,
            // records [Added, Removed, Changed, Added] give added 2, removed 1, changed 1.
            int addedCount = 0;
            int removedCount = 0;
            int changedCount = 0;
            foreach (StreamDiff.RecordChange change in stream.hgl)
            {
                if (change is StreamDiff.RecordChange.RecordRemoved)
                {
                    removedCount++;
                }
                else if (change is StreamDiff.RecordChange.RecordChanged)
                {
                    changedCount++;
                }
                else
                {
                    addedCount++;
                }
            }

            // Each hgm entry pairs a record sort key with that record's field changes. They are
            // converted to JSON form here so that the record loop below can look them up by key.
            Tuple<string[], FieldDiff.FieldChange[]>[] fieldChanges = stream.hgm;
            Tuple<string[], DiffReport.JsonFieldChange[]>[] jsonFieldChanges =
                new Tuple<string[], DiffReport.JsonFieldChange[]>[fieldChanges.Length];
            for (int j = 0; j < fieldChanges.Length; j++)
            {
                string[] key = fieldChanges[j].Item1;
                FieldDiff.FieldChange[] fields = fieldChanges[j].Item2;
                DiffReport.JsonFieldChange[] jsonFields =
                    new DiffReport.JsonFieldChange[fields.Length];
                for (int k = 0; k < fields.Length; k++)
                {
                    FieldDiff.FieldChange field = fields[k];
                    // A removed field has no after value and an added field has no before value,
                    // so null fills the missing slot. A value change fills both slots.
                    if (field is FieldDiff.FieldChange.FieldRemoved fieldRemoved)
                    {
                        jsonFields[k] = new DiffReport.JsonFieldChange(
                            fieldRemoved._path,
                            resolver.Format(fieldRemoved._before),
                            null);
                    }
                    else if (field is FieldDiff.FieldChange.FieldValueChanged valueChanged)
                    {
                        jsonFields[k] = new DiffReport.JsonFieldChange(
                            valueChanged._path,
                            resolver.Format(valueChanged._before),
                            resolver.Format(valueChanged._after));
                    }
                    else
                    {
                        // Any field change that is neither removed nor value-changed is cast to
                        // FieldAdded. A fourth kind would throw InvalidCastException here.
                        FieldDiff.FieldChange.FieldAdded fieldAdded =
                            (FieldDiff.FieldChange.FieldAdded)field;
                        jsonFields[k] = new DiffReport.JsonFieldChange(
                            fieldAdded._path,
                            null,
                            resolver.Format(fieldAdded._after));
                    }
                }

                jsonFieldChanges[j] =
                    new Tuple<string[], DiffReport.JsonFieldChange[]>(key, jsonFields);
            }

            // F#'s dictionary builder hashes keys structurally, so a string[] sort key coming from
            // a different array instance with equal contents still finds its entry in the
            // TryGetValue below.
            IDictionary<string[], DiffReport.JsonFieldChange[]> fieldChangesByKey =
                ExtraTopLevelOperators.CreateDictionary<string[], DiffReport.JsonFieldChange[]>(
                    jsonFieldChanges);

            StreamDiff.RecordChange[] records = stream.hgl;
            DiffReport.JsonRecordChange[] jsonRecords =
                new DiffReport.JsonRecordChange[records.Length];
            for (int r = 0; r < records.Length; r++)
            {
                StreamDiff.RecordChange record = records[r];
                string kind;
                string[] sortKey;
                DiffReport.JsonFieldChange[] recordFields;
                // Removed and added records list their whole body only at Full detail. Changed
                // records list their field diffs at every level except Summary.
                if (record is StreamDiff.RecordChange.RecordRemoved recordRemoved)
                {
                    kind = "removed";
                    sortKey = recordRemoved._sortKey;
                    if (opts.hgv.Equals(DiffReport.DetailLevel.Full,
                            LanguagePrimitives.GenericEqualityComparer))
                    {
                        // bodyToFields is shared with the added branch. Here each entry is rebuilt
                        // with hhf moved into the second (before) slot and the third slot set to
                        // null, so a removed record's values read as former values.
                        DiffReport.JsonFieldChange[] bodyFields =
                            bodyToFields(resolver, recordRemoved._beforeJson);
                        recordFields = new DiffReport.JsonFieldChange[bodyFields.Length];
                        for (int f = 0; f < bodyFields.Length; f++)
                        {
                            DiffReport.JsonFieldChange bodyField = bodyFields[f];
                            recordFields[f] = new DiffReport.JsonFieldChange(
                                bodyField.hhd, bodyField.hhf, null);
                        }
                    }
                    else
                    {
                        recordFields = Array.Empty<DiffReport.JsonFieldChange>();
                    }
                }
                else if (record is StreamDiff.RecordChange.RecordChanged recordChanged)
                {
                    kind = "changed";
                    sortKey = recordChanged._sortKey;
                    if (opts.hgv.Equals(DiffReport.DetailLevel.Summary,
                            LanguagePrimitives.GenericEqualityComparer))
                    {
                        recordFields = Array.Empty<DiffReport.JsonFieldChange>();
                    }
                    else if (!fieldChangesByKey.TryGetValue(sortKey, out recordFields))
                    {
                        recordFields = Array.Empty<DiffReport.JsonFieldChange>();
                    }
                }
                else
                {
                    // Anything that is neither removed nor changed must be RecordAdded, or this
                    // cast throws.
                    StreamDiff.RecordChange.RecordAdded recordAdded =
                        (StreamDiff.RecordChange.RecordAdded)record;
                    kind = "added";
                    sortKey = recordAdded._sortKey;
                    if (opts.hgv.Equals(DiffReport.DetailLevel.Full,
                            LanguagePrimitives.GenericEqualityComparer))
                    {
                        recordFields = bodyToFields(resolver, recordAdded._afterJson);
                    }
                    else
                    {
                        recordFields = Array.Empty<DiffReport.JsonFieldChange>();
                    }
                }

                // The raw sort key and its resolver-formatted copy are both written, position for
                // position, so consumers can match on the raw key and display the formatted one.
                string[] formattedKey = new string[sortKey.Length];
                for (int x = 0; x < sortKey.Length; x++)
                {
                    formattedKey[x] = resolver.Format(sortKey[x]);
                }

                jsonRecords[r] = new DiffReport.JsonRecordChange(
                    kind, sortKey, formattedKey, recordFields);
            }

            // The three counts come from the loop over hgl above, so they describe all record
            // changes in the stream, whatever detail level applied to the record fields.
            jsonStreams[s] = new DiffReport.JsonStreamReport(
                stream.hgi,
                stream.hgk.IsConsistent,
                addedCount,
                removedCount,
                changedCount,
                jsonRecords);
        }

        string packagePath = report.hgn.hlr;
        string resolutionSummary = report.hgn.hls;
        FSharpOption<System.Tuple<int, int>> tuple = report.hgn.hlt;
        int[] resolutionCounts;
        // At run time an F# None option is null. This check therefore maps a missing pair to an
        // empty array and a present pair to a two-element array [Item1, Item2].
        if (tuple == null)
        {
            resolutionCounts = Array.Empty<int>();
        }
        else
        {
            resolutionCounts =
                new int[]
                {
                    tuple.Value.Item1,
                    tuple.Value.Item2
                };
        }
        JsonReport jsonReport =
          new JsonReport(packagePath,
          resolutionSummary,
          resolutionCounts,
            report.hgr,
            buildJsonProvenance(report.hgq),
            jsonStreams);
        // Serialization uses the shared RecordContracts.manifestJsonOptions, so naming and
        // formatting settings match the other JSON this code base writes.
        return JsonSerializer.Serialize(jsonReport,
            RecordContracts.manifestJsonOptions);
    }

    /// <summary>
    /// Orders stream reports field by field, moving to the next field only on a tie: hgi by ordinal
    /// string order, then hgj, then hgk, then the hgl record arrays, then the hgm field-change
    /// arrays. unitVar is not read.
    /// </summary>
    internal static int CompareStreamReports(DiffReport.StreamReport @this,
        DiffReport.StreamReport obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = 0;
        num = string.CompareOrdinal(@this.hgi, obj.hgi);
        int num1;
        if (num < 0)
        {
            num1 = num;
        }
        else if (num > 0)
        {
            num1 = num;
        }
        else
        {
            // The bools become 0 or 1, so false sorts before true. For example, this.hgj true and
            // obj.hgj false gives 1 - 0 = 1, which places this after obj.
            num = (@this.hgj ? 1 : 0) - (obj.hgj ? 1 : 0);
            if (num < 0)
            {
                num1 = num;
            }
            else if (num > 0)
            {
                num1 = num;
            }
            else
            {
                // The F# generic comparer is used here and for both arrays below, so they are
                // compared element by element in structural order.
                num = @this.hgk.CompareTo((object) obj.hgk,
                    LanguagePrimitives.GenericComparer);
                if (num < 0)
                {
                    num1 = num;
                }
                else if (num > 0)
                {
                    num1 = num;
                }
                else
                {
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<StreamDiff.RecordChange[]>(LanguagePrimitives.GenericComparer,
                        @this.hgl, obj.hgl);
                    if (num < 0)
                    {
                        num1 = num;
                    }
                    else if (num > 0)
                    {
                        num1 = num;
                    }
                    else
                    {
                        num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Tuple<string[], FieldDiff.FieldChange[]>[]>(LanguagePrimitives.GenericComparer,
                            @this.hgm, obj.hgm);
                    }
                }
            }
        }
        return num1;
    }

    /// <summary>
    /// Takes the same steps as CompareStreamReports but passes comp to hgk and to both array
    /// comparisons, so a caller-supplied comparer governs every nested comparison. hgi is still
    /// compared ordinally and hgj still as 0/1.
    /// </summary>
    internal static int CompareStreamReportsWithComparer(System.Collections.IComparer comp,
        DiffReport.StreamReport @this, DiffReport.StreamReport objTemp,
        Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = 0;
        num = string.CompareOrdinal(@this.hgi, objTemp.hgi);
        int num1;
        if (num < 0)
        {
            num1 = num;
        }
        else if (num > 0)
        {
            num1 = num;
        }
        else
        {
            num = (@this.hgj ? 1 : 0) - (objTemp.hgj ? 1 : 0);
            if (num < 0)
            {
                num1 = num;
            }
            else if (num > 0)
            {
                num1 = num;
            }
            else
            {
                num = @this.hgk.CompareTo((object) objTemp.hgk, comp);
                if (num < 0)
                {
                    num1 = num;
                }
                else if (num > 0)
                {
                    num1 = num;
                }
                else
                {
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<StreamDiff.RecordChange[]>(comp,
                        @this.hgl, objTemp.hgl);
                    if (num < 0)
                    {
                        num1 = num;
                    }
                    else if (num > 0)
                    {
                        num1 = num;
                    }
                    else
                    {
                        num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Tuple<string[], FieldDiff.FieldChange[]>[]>(comp,
                            @this.hgm, objTemp.hgm);
                    }
                }
            }
        }

        return num1;
    }

    /// <summary>
    /// Returns true when every stream from index i up to len - 1 has an empty hgl. An empty range
    /// (i &gt;= len) returns true. len must not exceed array.Length, or indexing throws.
    /// </summary>
    internal static bool AllStreamsHaveNoRecords(DiffReport.StreamReport[] array, int len, int i)
    {
        for (; i < len; i++)
        {
            if ((array[i]).hgl.Length != 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Tests each pattern against relativePath first and then against trimmed, and stops at the
    /// first match. An empty pattern array returns false, and a null one throws.
    /// </summary>
    internal static bool MatchesAnyGlob(string relativePath, string trimmed, string[] patterns)
    {
        if (patterns == null)
        {
            throw new ArgumentNullException(nameof(patterns));
        }

        bool flag = false;
        int num = 0;
        while (!flag && num < patterns.Length)
        {
            string pattern = patterns[num];
            // globToRegex is called again for each pattern on every call, so the cost grows with
            // the pattern count times the number of calls.
            Regex regex = DiffReport.globToRegex(pattern);
            bool flag1;
            if (regex.IsMatch(relativePath))
            {
                flag1 = true;
            }
            else
            {
                flag1 = regex.IsMatch(trimmed);
            }

            flag = flag1;
            num++;
        }

        return flag;
    }

    /// <summary>
    /// Appends a header line with the added, removed and changed counts, then one line per delta in
    /// array order. Every line ends with '\n', not Environment.NewLine. unitVar is not read.
    /// </summary>
    internal static void AppendAlSettingDeltas(StringBuilder sb,
        ProvenanceDiff.AlSettingDelta[] alSettings, Microsoft.FSharp.Core.Unit unitVar)
    {
        if (alSettings == null)
        {
            throw new ArgumentNullException(nameof(alSettings));
        }

        int num = 0;
        Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<
            int, Microsoft.FSharp.Core.FSharpFunc<int, string>>>, Microsoft.FSharp.Core.Unit, string, string> printfFormat =
            new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<
                int, Microsoft.FSharp.Core.FSharpFunc<int, string>>>, Microsoft.FSharp.Core.Unit, string, string,
            Tuple<int, int, int>>("  alSettings (resolution-affecting): +%d -%d ~%d");
        int num1 = 0;
        int num2 = 0;
        // Each kind is counted in its own pass over the array. Checked addition throws
        // OverflowException instead of wrapping.
        for (int i = 0; i < alSettings.Length; i++)
        {
            num2 = checked(num2 +
                           (!alSettings[i].IsAlSettingAdded ? 0 : 1));
        }

        // num holds the added count. num2 is then reset and reused for the removed count, which
        // moves into num1, and finally for the changed count.
        num = num2;

        num2 = 0;
        for (int i = 0; i < alSettings.Length; i++)
        {
            num2 = checked(num2 +
                           (!alSettings[i].IsAlSettingRemoved ? 0 : 1));
        }

        num1 = num2;

        num2 = 0;
        for (int i = 0; i < alSettings.Length; i++)
        {
            num2 = checked(num2 +
                           (!alSettings[i].IsAlSettingChanged ? 0 : 1));
        }

        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> func =
            PrintfModule.PrintFormatToStringThen<
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>(
                printfFormat);
        // InvokeFast applies the curried formatter to all three arguments at once, in header order
        // +added -removed ~changed. For two added and one changed setting the line is "
        // alSettings (resolution-affecting): +2 -0 ~1".
        string str = FSharpFunc<int, int>.InvokeFast<int, string>(
            new DiffReport.ResolutionCountFormatter(func), num, num1, num2);
        StringBuilder stringBuilder = sb.Append(str).Append('\n');
        for (int i = 0; i < alSettings.Length; i++)
        {
            ProvenanceDiff.AlSettingDelta alSettingDelta = alSettings[i];
            // Removed lines start with "-", changed lines with "~" and added lines with "+". Each
            // is indented four spaces, so it sits under the two-space header.
            if (alSettingDelta is ProvenanceDiff.AlSettingDelta.AlSettingRemoved)
            {
                ProvenanceDiff.AlSettingDelta.AlSettingRemoved alSettingRemoved =
                    (ProvenanceDiff.AlSettingDelta.AlSettingRemoved)alSettingDelta;
                string obj = alSettingRemoved._value;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> func2 =
                    PrintfModule.PrintFormatToStringThen<
                        FSharpFunc<string, FSharpFunc<
                            string, FSharpFunc<string, string>>>>(
                        new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<string, FSharpFunc<
                                string, FSharpFunc<string, string>>>,
                                Microsoft.FSharp.Core.Unit, string, string,
                            Tuple<string, string,
                                string>>("    - %s :: %s = %s"));
                str = FSharpFunc<string, string>.InvokeFast<string, string>(
                    new DiffReport.RemovedSettingFormatter(func2),
                    alSettingRemoved._source,
                    alSettingRemoved._name, obj);
                stringBuilder = sb.Append(str).Append('\n');
            }
            else if (alSettingDelta is ProvenanceDiff.AlSettingDelta.AlSettingChanged)
            {
                ProvenanceDiff.AlSettingDelta.AlSettingChanged alSettingChanged =
                    (ProvenanceDiff.AlSettingDelta.AlSettingChanged)alSettingDelta;
                string str3 = alSettingChanged._source;
                string str4 = alSettingChanged._name;
                string obj1 = alSettingChanged._before;
                string obj2 = alSettingChanged._after;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string,
                    FSharpFunc<string, string>>>> func3 =
                    PrintfModule.PrintFormatToStringThen<
                        FSharpFunc<string, FSharpFunc<string, FSharpFunc<
                            string, FSharpFunc<string, string>>>>>(
                        new Microsoft.FSharp.Core.PrintfFormat<
                            FSharpFunc<string, FSharpFunc<
                                    string, FSharpFunc<
                                        string, FSharpFunc<string, string>>>>,
                                Microsoft.FSharp.Core.Unit, string, string,
                            Tuple<string, string, string,
                                string>>(
                            "    ~ %s :: %s : %s -> %s"));
                // A changed setting prints source, name, before and after as "source :: name :
                // before -> after", using ":" where the removed and added lines use "=".
                str = FSharpFunc<string, string>.InvokeFast<string, string, string>(
                    new DiffReport.ChangedSettingFormatter(func3), str3, str4, obj1, obj2);
                stringBuilder = sb.Append(str).Append('\n');
            }
            else
            {
                // Any delta that is neither removed nor changed is cast to AlSettingAdded, so
                // another kind would throw InvalidCastException.
                ProvenanceDiff.AlSettingDelta.AlSettingAdded alSettingAdded =
                    (ProvenanceDiff.AlSettingDelta.AlSettingAdded)alSettingDelta;
                string value = alSettingAdded._value;
                string str1 = alSettingAdded._source;
                string str2 = alSettingAdded._name;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> func1 =
                    PrintfModule.PrintFormatToStringThen<
                        FSharpFunc<string, FSharpFunc<
                            string, FSharpFunc<string, string>>>>(
                        new Microsoft.FSharp.Core.
                            PrintfFormat<FSharpFunc<string, FSharpFunc<
                                    string, FSharpFunc<string, string>>>,
                                Microsoft.FSharp.Core.Unit, string, string,
                                Tuple<string, string,
                                    string>>("    + %s :: %s = %s"));
                str = FSharpFunc<string, string>.InvokeFast<string, string>(
                    new DiffReport.AddedSettingFormatter(func1), str1, str2, value);
                stringBuilder = sb.Append(str).Append('\n');
            }
        }
    }
}
