/*
 * Produces the usages part of a canonical dump. Each requested target path is parsed and resolved
 * to a declaration, a usages query finds that declaration's links, each link becomes a site row,
 * and each path becomes a target row. dumpAsync returns a delayed async whose workflow allocates
 * the site list, the target-row list and the resolved counter that all later steps share. It then
 * walks the paths one at a time through TargetResolver, UsagesQueryStep, QueryResultHandler,
 * LinkSiteCollector and DeclarationTargetRowWriter. Only after that loop does UsagesDumpBuilder
 * read the filled state, write the filterParameters, filterTargets and usages streams under the
 * dump root, and return each stream's result keyed by name.
 */
using System.Diagnostics;
using IcedTasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Services;
using Vallavan.Services.Dump.Canonical;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using System.Threading;
using static Vallavan.Services.WorkspaceQuery.UsagesQuery;
using static Vallavan.Syntax.PrismPath.PrismPathModule;

namespace Vallavan.Services.Dump.Canonical.Usages
{
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class UsagesStream
    {
        /// <summary>
        /// A public literal constant, so code in other assemblies that reads it gets the value
        /// copied in at its own compile time; changing the number only reaches those callers after
        /// they are rebuilt.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [Microsoft.FSharp.Core.Literal]
        public const int UsagesSchema = 1;

        /// <summary>
        /// Status for a target row whose declaration was found and queried. In this file only
        /// DeclarationTargetRowWriter writes it, and always together with the counts and the
        /// declaration text.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [Microsoft.FSharp.Core.Literal]
        internal const string StatusResolved = "resolved";

        /// <summary>
        /// Status for a path that parsed but gave no usable declaration: the index lookup returned
        /// an error, the lookup found something other than a declaration, or the declaration's
        /// localized tag is 15, 16 or 17. tryResolveTarget pairs it with a message explaining which
        /// case applied.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [Microsoft.FSharp.Core.Literal]
        internal const string StatusUnresolved = "unresolved";

        /// <summary>
        /// Status for a path that parseUriString rejected, either by a parse exception or by a
        /// validation exception carrying one or more errors; tryResolveTarget maps both to this
        /// value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [Microsoft.FSharp.Core.Literal]
        internal const string StatusInvalid = "invalid";

        /// <summary>
        /// Formats with at least eight digits in the invariant culture, so the output does not
        /// depend on the machine's locale: 42 gives "00000042", -5 gives "-00000005", and 123456789
        /// keeps all nine digits rather than being cut.
        /// </summary>
        internal static string padded(int value) => value.ToString("D8", CultureInfo.InvariantCulture);

        /// <summary>
        /// Turns one requested path into either the declaration to query or a (status, message)
        /// pair for a failed target row. It works in three stages: parse the path, look it up in
        /// the index, then reject declarations with tags 15 to 17. Only the two path exception
        /// types become values; any other exception thrown by the parser escapes to the caller and
        /// fails the whole dump.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
        internal static FSharpResult<DeclarationReference, Tuple<string, string>> tryResolveTarget(WorkspaceSymbolIndex symbols, string targetPath)
        {
            // Holds the parse outcome as a Result, so the two expected parse failures are turned
            // into data here and the lookup below runs only on a parsed path.
            FSharpResult<PrismPath, Tuple<string, string>> curriedArg;
            try
            {
                // parseUriString reports bad input by throwing. The catch below turns its two
                // known exception types into Error values carrying StatusInvalid.
                curriedArg =
                FSharpResult<PrismPath, Tuple<string, string>>.NewOk(
                parseUriString(targetPath, true));
            }
            catch (Exception errarg)
            {
                // Unwraps a RuntimeWrappedException so that the type tests below see the object
                // actually thrown rather than the runtime's wrapper.
                Exception exn = errarg is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : errarg;
                Exception curriedArg_ =
                exn;
                {
                    // A parse failure keeps the exception's own message as the row message, e.g.
                    // ("invalid", e.Message).
                    if (curriedArg_ is PrismPathParseException)
                    {
                        PrismPathParseException e =
                        curriedArg_ as PrismPathParseException;
                        curriedArg =
                        FSharpResult<PrismPath, Tuple<string, string>>.NewError(
                        new Tuple<string, string>(
                            StatusInvalid,
                            e.Message));
                    }
                    else
                    {
                        // A validation failure can hold several errors. Each is formatted by
                        // PrismPathErrorFormatter and the results are joined with ", ", so two
                        // errors formatted as "a" and "b" give the message "a, b". Any other
                        // exception type is rethrown with throw;, which keeps its original stack
                        // trace.
                        if (curriedArg_ is PrismPathValidationException)
                        {
                            PrismPathValidationException s =
                            curriedArg_ as PrismPathValidationException;
                            curriedArg =
                            FSharpResult<PrismPath, Tuple<string, string>>.NewError(
                            new Tuple<string, string>(
                                StatusInvalid,
                                String.Join(", ",
                                    SeqModule.Map<PrismPathValidationError, string>(
                                        PrismPathErrorFormatter.Instance,
                                        s.Errors))));
                        }
                        else
                            throw;
                    }
                }
            }
            // From here a parse failure returns its (status, message) tuple unchanged. A
            // successful parse continues with the parsed path.
            FSharpResult<PrismPath, Tuple<string, string>> matchValue = curriedArg;
            PrismPath path;
            if (matchValue.IsOk)
            {
                path = matchValue.ResultValue;
            }
            else
            {
                return
                FSharpResult<DeclarationReference, Tuple<string, string>>.NewError(matchValue.ErrorValue);
            }
            // Looks the parsed path up in the symbol index. An Error here carries only a message,
            // and that message becomes an unresolved row with the lookup's own text.
            FSharpResult<PrismPathLookupResult, string> matchValue_ =
            PrismPathIndexLookup.lookupPrismPath(path, symbols, null);
            // success records whether the lookup result was the Declaration case. Every other Ok
            // case is rejected below with the fixed runtime-dispatch message.
            bool success;
            if (matchValue_.IsOk)
            {
                if (matchValue_.ResultValue is PrismPathLookupResult.Declaration)
                    success = true;
                else
                    success = false;
            }
            else
            {
                string message = matchValue_.ErrorValue;
                return
                FSharpResult<DeclarationReference, Tuple<string, string>>.NewError(
                new Tuple<string, string>(StatusUnresolved, message));
            }
            // A lookup that succeeded but found something other than a declaration is reported as
            // unresolved, not invalid, because the path itself parsed and matched an entry in the
            // index.
            if (!success)
            {
                return
                FSharpResult<DeclarationReference, Tuple<string, string>>.NewError(
                new Tuple<string, string>(
                    StatusUnresolved,
                    "The path names a runtime dispatch node, which is a point in the procedural flow rather than a declaration, so it has no reference sites."));
            }
            // The cast cannot fail at this point: success is true only when the result was a
            // Declaration.
            PrismPathLookupResult.Declaration lookup =
            (PrismPathLookupResult.Declaration)matchValue_.ResultValue;
            DeclarationReference declRef = lookup.item;
            // The localized reference's tag decides the outcome. Tags 15, 16 and 17 are rejected
            // with the fixed message below, and every other tag returns the reference for
            // querying.
            switch (declRef.Localize.Tag)
            {
            case 15:
            case 16:
            case 17:
                {
                    return FSharpResult<DeclarationReference, Tuple<string, string>>.NewError(new Tuple<string, string>(StatusUnresolved, "The path names a data type or built-in member, which no object declares, so it has no reference sites."));
                }
            default:
                {
                    return FSharpResult<DeclarationReference, Tuple<string, string>>.NewOk(declRef);
                }
            }
        }

        /// <summary>
        /// Entry point. The workflow object is passed to Delay, so nothing runs until the returned
        /// async is started, and each start calls UsagesDumpWorkflow.Invoke again. Running the same
        /// async twice therefore allocates fresh lists and a fresh counter each time, and the two
        /// runs do not share rows.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
        public static FSharpAsync<UsagesDumpResult> dumpAsync(Producer.WorkspaceContext ctx, string[] targetPaths)
        {
            return
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<UsagesDumpResult>(
                    new UsagesDumpWorkflow(ctx, targetPaths));
        }

        /// <summary>
        /// Folds all thirteen fields into one hash, from lineText back to targetPath3. Each step
        /// computes h = constant + (fieldHash + (h &lt;&lt; 6) + (h &gt;&gt; 2)); for example h = 4
        /// adds 256 + 1 = 257 before the field hash. Null strings contribute 0, and the nullable
        /// int and bool fields are hashed through the supplied comparer.
        /// </summary>
        internal static int ComputeSiteRecordHash(IEqualityComparer comp, UsageSiteRecord @this, Unit unitVar)
        {
            int hash = 0;
            hash = -1640531527 + (((@this.lineText is null) ? 0 : @this.lineText.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.moduleName is null) ? 0 : @this.moduleName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.objectName is null) ? 0 : @this.objectName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.objectKind is null) ? 0 : @this.objectKind.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool?>(comp, @this.isSkipped) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.relation is null) ? 0 : @this.relation.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.usageFlags is null) ? 0 : @this.usageFlags.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.declarationPath is null) ? 0 : @this.declarationPath.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.lineNo) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.localKey) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.moduleKey is null) ? 0 : @this.moduleKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.objectKey is null) ? 0 : @this.objectKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.targetPath3 is null) ? 0 : @this.targetPath3.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Second half of the comparer-based equality. It covers lineNo through lineText, because
        /// UsageSiteRecord.Equals(obj, comp) has already compared targetPath3, objectKey, moduleKey
        /// and localKey before calling it. If a field is added to the record, one of the two places
        /// must compare it.
        /// </summary>
        internal static bool EqualsWithComparer(UsageSiteRecord @this, UsageSiteRecord obj, IEqualityComparer comp, Unit unitVar)
        {
            return
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, @this.lineNo, obj.lineNo) &&
                string.Equals(@this.declarationPath, obj.declarationPath) &&
                string.Equals(@this.usageFlags, obj.usageFlags) &&
                string.Equals(@this.relation, obj.relation) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool?>(comp, @this.isSkipped, obj.isSkipped) &&
                string.Equals(@this.objectKind, obj.objectKind) &&
                string.Equals(@this.objectName, obj.objectName) &&
                string.Equals(@this.moduleName, obj.moduleName) &&
                string.Equals(@this.lineText, obj.lineText);
        }

        /// <summary>
        /// Second half of the default equality. It covers localKey through lineText, while
        /// UsageSiteRecord.Equals(UsageSiteRecord) compares the three leading string fields first.
        /// string.Equals is ordinal, and two null strings compare as equal.
        /// </summary>
        internal static bool EqualsDefault(UsageSiteRecord @this, UsageSiteRecord obj, Unit unitVar)
        {
            return
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(@this.localKey, obj.localKey) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(@this.lineNo, obj.lineNo) &&
                string.Equals(@this.declarationPath, obj.declarationPath) &&
                string.Equals(@this.usageFlags, obj.usageFlags) &&
                string.Equals(@this.relation, obj.relation) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<bool?>(@this.isSkipped, obj.isSkipped) &&
                string.Equals(@this.objectKind, obj.objectKind) &&
                string.Equals(@this.objectName, obj.objectName) &&
                string.Equals(@this.moduleName, obj.moduleName) &&
                string.Equals(@this.lineText, obj.lineText);
        }

        /// <summary>
        /// Same fold as ComputeSiteRecordHash, applied to the seven target-row fields from message
        /// back to targetPath2. Null strings and null counts each contribute through their own
        /// branch, so a failed row with only path, status and message still hashes
        /// deterministically.
        /// </summary>
        internal static int ComputeFilterTargetHash(IEqualityComparer comp, FilterTargetRecord @this, Unit unitVar)
        {
            int hash = 0;
            hash = -1640531527 + (((@this.message is null) ? 0 : @this.message.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.skippedObjectCount) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.usageCount) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.declaration is null) ? 0 : @this.declaration.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.objectKey is null) ? 0 : @this.objectKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.status is null) ? 0 : @this.status.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (((@this.targetPath2 is null) ? 0 : @this.targetPath2.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// One row of the usages stream, with one row for each link a query returned. The
        /// constructor stores all thirteen values as given and the properties only read them.
        /// JsonPropertyOrder fixes the JSON field order from 0 to 12. Six properties are omitted
        /// when null (localKey, lineNo, usageFlags, relation, isSkipped, lineText); the other seven
        /// are written even when null.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class UsageSiteRecord : System.IEquatable<UsageSiteRecord>, IStructuralEquatable
        {
            /// <summary>
            /// The requested path exactly as the caller gave it. It is exposed under the JSON name
            /// "targetPath", so rows from a path given twice are indistinguishable by this field.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string targetPath3;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string objectKey;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string moduleKey;

            /// <summary>
            /// Nullable so that a site without a local key can leave the property out of the JSON
            /// entirely instead of writing a number.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int? localKey;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int? lineNo;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string declarationPath;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string usageFlags;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string relation;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool? isSkipped;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string objectKind;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string objectName;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string moduleName;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string lineText;

            /// <summary>
            /// The JSON name comes from the attribute, not from the field name, so renaming the
            /// field does not change the output; renaming the attribute does.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            [JsonPropertyName("targetPath")]
            [JsonPropertyOrder(0)]
            public string TargetPath { [System.Diagnostics.DebuggerNonUserCode] get => targetPath3; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            [JsonPropertyName("objectKey")]
            [JsonPropertyOrder(1)]
            public string ObjectKey { [System.Diagnostics.DebuggerNonUserCode] get => objectKey; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            [JsonPropertyName("moduleKey")]
            [JsonPropertyOrder(2)]
            public string ModuleKey { [System.Diagnostics.DebuggerNonUserCode] get => moduleKey; }

            /// <summary>
            /// WhenWritingNull drops this property from a row when no local key is set, so readers
            /// must treat it as optional.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            [JsonPropertyName("localKey")]
            [JsonPropertyOrder(3)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public int? LocalKey { [System.Diagnostics.DebuggerNonUserCode] get => localKey; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            [JsonPropertyName("lineNo")]
            [JsonPropertyOrder(4)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public int? LineNo { [System.Diagnostics.DebuggerNonUserCode] get => lineNo; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            [JsonPropertyName("declarationPath")]
            [JsonPropertyOrder(5)]
            public string DeclarationPath { [System.Diagnostics.DebuggerNonUserCode] get => declarationPath; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            [JsonPropertyName("usageFlags")]
            [JsonPropertyOrder(6)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public string UsageFlags { [System.Diagnostics.DebuggerNonUserCode] get => usageFlags; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
            [JsonPropertyName("relation")]
            [JsonPropertyOrder(7)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public string Relation { [System.Diagnostics.DebuggerNonUserCode] get => relation; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
            [JsonPropertyName("isSkipped")]
            [JsonPropertyOrder(8)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public bool? IsSkipped { [System.Diagnostics.DebuggerNonUserCode] get => isSkipped; }

            /// <summary>
            /// No JsonIgnore here, so a null kind is written as an explicit null rather than being
            /// left out.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
            [JsonPropertyName("objectKind")]
            [JsonPropertyOrder(9)]
            public string ObjectKind { [System.Diagnostics.DebuggerNonUserCode] get => objectKind; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
            [JsonPropertyName("objectName")]
            [JsonPropertyOrder(10)]
            public string ObjectName { [System.Diagnostics.DebuggerNonUserCode] get => objectName; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
            [JsonPropertyName("moduleName")]
            [JsonPropertyOrder(11)]
            public string ModuleName { [System.Diagnostics.DebuggerNonUserCode] get => moduleName; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
            [JsonPropertyName("lineText")]
            [JsonPropertyOrder(12)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public string LineText { [System.Diagnostics.DebuggerNonUserCode] get => lineText; }

            /// <summary>
            /// The DynamicDependency attribute keeps every field and property of the record when
            /// the assembly is trimmed, so the reflection-based JSON writer can still find them.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UsageSiteRecord))]
            public UsageSiteRecord(string targetPath, string objectKey, string moduleKey, int? localKey, int? lineNo, string declarationPath, string usageFlags, string relation, bool? isSkipped, string objectKind, string objectName, string moduleName, string lineText)
            {
                this.targetPath3 = targetPath;
                this.objectKey = objectKey;
                this.moduleKey = moduleKey;
                this.localKey = localKey;
                this.lineNo = lineNo;
                this.declarationPath = declarationPath;
                this.usageFlags = usageFlags;
                this.relation = relation;
                this.isSkipped = isSkipped;
                this.objectKind = objectKind;
                this.objectName = objectName;
                this.moduleName = moduleName;
                this.lineText = lineText;
            }

            /// <summary>
            /// Uses F#'s %+A formatting, which prints the record with its field names; useful in
            /// logs and debugging, not part of the dump output.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UsageSiteRecord, string>>(new PrintfFormat<FSharpFunc<UsageSiteRecord, string>, Unit, string, string, UsageSiteRecord>("%+A")).Invoke(this);

            /// <summary>
            /// Delegates to ComputeSiteRecordHash. The comparer only affects the nullable fields;
            /// strings always use their own GetHashCode.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;
                else
                    return UsagesStream.ComputeSiteRecordHash(comp, this, null);
            }

            /// <summary>
            /// Uses the F# generic equality comparer, so records that Equals treats as equal also
            /// produce the same hash.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// A null argument gives false. Otherwise the three leading strings are compared
            /// ordinally, then localKey is compared through the comparer, then the remaining nine
            /// fields through EqualsWithComparer. The chain stops at the first field that differs.
            /// </summary>
            public bool Equals(UsageSiteRecord obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                else
                    return
                    ((obj is null) ?
                      (false) :
                      (string.Equals(this.targetPath3, obj.targetPath3) &&
                      (string.Equals(this.objectKey, obj.objectKey) &&
                      (string.Equals(this.moduleKey, obj.moduleKey) &&
                      (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.localKey, obj.localKey) &&
                      UsagesStream.EqualsWithComparer(
                          this,
                          obj,
                          comp,
                          null))))));
            }

            /// <summary>
            /// A null argument or an object of any other type returns false before the typed
            /// comparison runs.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                UsageSiteRecord c = this;
                if (!(obj is UsageSiteRecord))
                    return false;
                else
                {
                    UsageSiteRecord other = obj as UsageSiteRecord;
                    return c.Equals(other, comp);
                }
            }

            /// <summary>
            /// Compares the three leading strings, then hands the remaining ten fields to
            /// EqualsDefault.
            /// </summary>
            public bool Equals(UsageSiteRecord obj)
            {
                if (this is null)
                    return obj is null;
                else
                    return
                    ((obj is null) ?
                      (false) :
                      (string.Equals(this.targetPath3, obj.targetPath3) &&
                      (string.Equals(this.objectKey, obj.objectKey) &&
                      (string.Equals(this.moduleKey, obj.moduleKey) &&
                      UsagesStream.EqualsDefault(
                          this,
                          obj,
                          null)))));
            }

            /// <summary>
            /// Routes object equality to the typed overload, so collections that use Equals(object)
            /// apply the same rule over all thirteen fields.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (!(obj is UsageSiteRecord))
                    return false;
                else
                {
                    UsageSiteRecord other = obj as UsageSiteRecord;
                    return Equals(other);
                }
            }
        }

        /// <summary>
        /// The single summary row of the filterParameters stream. Its four counts are taken by
        /// UsagesDumpBuilder after every target has been processed. Unlike the other records it
        /// also supports ordering.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class FilterParametersRecord : System.IEquatable<FilterParametersRecord>, IComparable<FilterParametersRecord>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// Number of paths the caller passed. Duplicates are counted, because the array is used
            /// as given.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int requestedCount;

            /// <summary>
            /// Number of paths that tryResolveTarget accepted, taken from the shared counter that
            /// TargetResolver increments.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int resolvedTargetCount;

            /// <summary>
            /// Derived as requestedCount minus resolvedTargetCount, so it counts both invalid and
            /// unresolved paths together.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int unresolvedTargetCount;

            /// <summary>
            /// Total number of site rows across all targets, equal to the length of the usages
            /// stream.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int usageCount;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            [JsonPropertyName("requestedCount")]
            [JsonPropertyOrder(0)]
            public int RequestedCount { [System.Diagnostics.DebuggerNonUserCode] get => requestedCount; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            [JsonPropertyName("resolvedTargetCount")]
            [JsonPropertyOrder(1)]
            public int ResolvedTargetCount { [System.Diagnostics.DebuggerNonUserCode] get => resolvedTargetCount; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            [JsonPropertyName("unresolvedTargetCount")]
            [JsonPropertyOrder(2)]
            public int UnresolvedTargetCount { [System.Diagnostics.DebuggerNonUserCode] get => unresolvedTargetCount; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            [JsonPropertyName("usageCount")]
            [JsonPropertyOrder(3)]
            public int UsageCount { [System.Diagnostics.DebuggerNonUserCode] get => usageCount; }

            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FilterParametersRecord))]
            public FilterParametersRecord(int requestedCount, int resolvedTargetCount, int unresolvedTargetCount, int usageCount)
            {
                this.requestedCount = requestedCount;
                this.resolvedTargetCount = resolvedTargetCount;
                this.unresolvedTargetCount = unresolvedTargetCount;
                this.usageCount = usageCount;
            }

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FilterParametersRecord, string>>(new PrintfFormat<FSharpFunc<FilterParametersRecord, string>, Unit, string, string, FilterParametersRecord>("%+A")).Invoke(this);

            /// <summary>
            /// A null argument sorts before this record, so the result is 1. The ordering of two
            /// non-null records comes from UsagesStream.CompareParameters.
            /// </summary>
            public int CompareTo(FilterParametersRecord obj)
            {
                if (this is null)
                    return obj is null ? 0 : -1;
                else
                {
                    if (!(obj is null))
                        return
                        UsagesStream.CompareParameters(
                            this,
                            obj,
                            null);
                    else
                        return 1;
                }
            }

            /// <summary>
            /// The argument is cast directly, so an object of another type throws
            /// InvalidCastException from the cast.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((FilterParametersRecord)obj);

            /// <summary>
            /// The argument is cast before any type test, so an argument of another type throws at
            /// the cast. Comparison of two records is done by
            /// UsagesStream.CompareParametersStructural.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                FilterParametersRecord other = (FilterParametersRecord)obj;
                if (this is null)
                    return obj is FilterParametersRecord ? -1 : 0;
                else
                {
                    if (!(obj is FilterParametersRecord))
                        return 1;
                    else
                        return
                        UsagesStream.CompareParametersStructural(
                            this,
                            other,
                            null);
                }
            }

            /// <summary>
            /// Folds the four counts starting from 0 in the order usageCount,
            /// unresolvedTargetCount, resolvedTargetCount, requestedCount. Each step computes (h
            /// &lt;&lt; 6) + (h &gt;&gt; 2) + constant + field; for example a running value of 4
            /// becomes 257 + constant + field.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;
                else
                {
                    int num1 =
                    0;
                    int num2 =
                    (num1 << 6) + (num1 >> 2) + -1640531527 +
                    this.usageCount;
                    int num3 =
                    (num2 << 6) + (num2 >> 2) + -1640531527 +
                    this.unresolvedTargetCount;
                    int num4 =
                    (num3 << 6) + (num3 >> 2) + -1640531527 +
                    this.resolvedTargetCount;
                    return
                    (num4 << 6) + (num4 >> 2) + -1640531527 +
                    this.requestedCount;
                }
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// The comparer is not used: all four fields are plain ints and are compared with ==.
            /// </summary>
            public bool Equals(FilterParametersRecord obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                else
                    return
                    ((obj is null) ?
                      (false) :
                      (this.requestedCount == obj.requestedCount &&
                      (this.resolvedTargetCount == obj.resolvedTargetCount &&
                      (this.unresolvedTargetCount == obj.unresolvedTargetCount &&
                      this.usageCount == obj.usageCount))));
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                FilterParametersRecord c = this;
                if (!(obj is FilterParametersRecord))
                    return false;
                else
                {
                    FilterParametersRecord other = obj as FilterParametersRecord;
                    return c.Equals(other, comp);
                }
            }

            /// <summary>
            /// Same field-by-field int comparison as the comparer overload, so the two equality
            /// paths always agree.
            /// </summary>
            public bool Equals(FilterParametersRecord obj)
            {
                if (this is null)
                    return obj is null;
                else
                    return
                    ((obj is null) ?
                      (false) :
                      (this.requestedCount == obj.requestedCount &&
                      (this.resolvedTargetCount == obj.resolvedTargetCount &&
                      (this.unresolvedTargetCount == obj.unresolvedTargetCount &&
                      this.usageCount == obj.usageCount))));
            }

            public sealed override bool Equals(object obj)
            {
                if (!(obj is FilterParametersRecord))
                    return false;
                else
                {
                    FilterParametersRecord other = obj as FilterParametersRecord;
                    return Equals(other);
                }
            }
        }

        /// <summary>
        /// One row of the filterTargets stream for each requested path. Resolved rows fill
        /// objectKey (when the declaration has an object symbol), declaration and both counts, and
        /// leave message null. Failed rows carry only the path, the status and the message.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class FilterTargetRecord : System.IEquatable<FilterTargetRecord>, IStructuralEquatable
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string targetPath2;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string status;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string objectKey;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string declaration;

            /// <summary>
            /// Left null on failed rows so the count is omitted from their JSON. Resolved rows
            /// always set it, even when it is zero.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int? usageCount;

            /// <summary>
            /// Count of objects the usages query skipped for this target; set and nulled together
            /// with usageCount.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int? skippedObjectCount;

            /// <summary>
            /// Null on resolved rows. On failed rows it holds the parser's, validator's or lookup's
            /// text, or one of the fixed explanations from tryResolveTarget.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string message;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            [JsonPropertyName("targetPath")]
            [JsonPropertyOrder(0)]
            public string TargetPath { [System.Diagnostics.DebuggerNonUserCode] get => targetPath2; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            [JsonPropertyName("status")]
            [JsonPropertyOrder(1)]
            public string Status { [System.Diagnostics.DebuggerNonUserCode] get => status; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            [JsonPropertyName("objectKey")]
            [JsonPropertyOrder(2)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public string ObjectKey { [System.Diagnostics.DebuggerNonUserCode] get => objectKey; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            [JsonPropertyName("declaration")]
            [JsonPropertyOrder(3)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public string Declaration { [System.Diagnostics.DebuggerNonUserCode] get => declaration; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            [JsonPropertyName("usageCount")]
            [JsonPropertyOrder(4)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public int? UsageCount { [System.Diagnostics.DebuggerNonUserCode] get => usageCount; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            [JsonPropertyName("skippedObjectCount")]
            [JsonPropertyOrder(5)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public int? SkippedObjectCount { [System.Diagnostics.DebuggerNonUserCode] get => skippedObjectCount; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            [JsonPropertyName("message")]
            [JsonPropertyOrder(6)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public string Message { [System.Diagnostics.DebuggerNonUserCode] get => message; }

            /// <summary>
            /// Stores the seven values as given. The DynamicDependency attribute keeps the members
            /// available to reflection-based serialization after trimming.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FilterTargetRecord))]
            public FilterTargetRecord(string targetPath, string status, string objectKey, string declaration, int? usageCount, int? skippedObjectCount, string message)
            {
                this.targetPath2 = targetPath;
                this.status = status;
                this.objectKey = objectKey;
                this.declaration = declaration;
                this.usageCount = usageCount;
                this.skippedObjectCount = skippedObjectCount;
                this.message = message;
            }

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FilterTargetRecord, string>>(new PrintfFormat<FSharpFunc<FilterTargetRecord, string>, Unit, string, string, FilterTargetRecord>("%+A")).Invoke(this);

            /// <summary>
            /// Delegates to ComputeFilterTargetHash, which treats null strings and null counts as 0
            /// contributions.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;
                else
                    return UsagesStream.ComputeFilterTargetHash(comp, this, null);
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Compares all seven fields in declaration order. The counts are compared through the
            /// comparer, and the strings ordinally.
            /// </summary>
            public bool Equals(FilterTargetRecord obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                else
                    return
                    ((obj is null) ?
                      (false) :
                      (string.Equals(this.targetPath2, obj.targetPath2) &&
                      (string.Equals(this.status, obj.status) &&
                      (string.Equals(this.objectKey, obj.objectKey) &&
                      (string.Equals(this.declaration, obj.declaration) &&
                      (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.usageCount, obj.usageCount) &&
                      (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.skippedObjectCount, obj.skippedObjectCount) &&
                      string.Equals(this.message, obj.message))))))));
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                FilterTargetRecord c = this;
                if (!(obj is FilterTargetRecord))
                    return false;
                else
                {
                    FilterTargetRecord other = obj as FilterTargetRecord;
                    return c.Equals(other, comp);
                }
            }

            /// <summary>
            /// Covers the same seven fields as the comparer overload, but checks the two counts
            /// before declaration and objectKey. The result is the same; only the order in which
            /// the chain stops differs.
            /// </summary>
            public bool Equals(FilterTargetRecord obj)
            {
                if (this is null)
                    return obj is null;
                else
                    return
                    ((obj is null) ?
                      (false) :
                      (string.Equals(this.targetPath2, obj.targetPath2) &&
                      (string.Equals(this.status, obj.status) &&
                      (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.usageCount, obj.usageCount) &&
                      (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.skippedObjectCount, obj.skippedObjectCount) &&
                      (string.Equals(this.declaration, obj.declaration) &&
                      (string.Equals(this.objectKey, obj.objectKey) &&
                      string.Equals(this.message, obj.message))))))));
            }

            public sealed override bool Equals(object obj)
            {
                if (!(obj is FilterTargetRecord))
                    return false;
                else
                {
                    FilterTargetRecord other = obj as FilterTargetRecord;
                    return Equals(other);
                }
            }
        }

        /// <summary>
        /// Returned by dumpAsync. It maps each of the three stream names to the value writeStream
        /// returned for that stream.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class UsagesDumpResult : System.IEquatable<UsagesDumpResult>, IStructuralEquatable
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal IReadOnlyDictionary<string, System.ValueTuple<int, string>> streams;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public IReadOnlyDictionary<string, System.ValueTuple<int, string>> Streams { [System.Diagnostics.DebuggerNonUserCode] get => streams; }

            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UsagesDumpResult))]
            public UsagesDumpResult(IReadOnlyDictionary<string, System.ValueTuple<int, string>> streams)
            {
                this.streams = streams;
            }

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UsagesDumpResult, string>>(new PrintfFormat<FSharpFunc<UsagesDumpResult, string>, Unit, string, string, UsagesDumpResult>("%+A")).Invoke(this);

            /// <summary>
            /// Hashes the dictionary through F# generic hashing with the given comparer, then
            /// applies one fold step starting from 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;
                else
                {
                    int num1 =
                    0;
                    int num2 =
                    (num1 << 6) + (num1 >> 2) + -1640531527 +
                    LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(
                        comp,
                        this.streams);
                    return num2;
                }
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Equality rests entirely on generic equality of the two dictionaries.
            /// </summary>
            public bool Equals(UsagesDumpResult obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                else
                    return
                    ((obj is null) ?
                      (false) :
                      LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(
                        comp,
                        this.streams,
                        obj.streams));
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                UsagesDumpResult c = this;
                if (!(obj is UsagesDumpResult))
                    return false;
                else
                {
                    UsagesDumpResult other = obj as UsagesDumpResult;
                    return c.Equals(other, comp);
                }
            }

            public bool Equals(UsagesDumpResult obj)
            {
                if (this is null)
                    return obj is null;
                else
                    return
                    ((obj is null) ?
                      (false) :
                      LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.streams, obj.streams));
            }

            public sealed override bool Equals(object obj)
            {
                if (!(obj is UsagesDumpResult))
                    return false;
                else
                {
                    UsagesDumpResult other = obj as UsagesDumpResult;
                    return Equals(other);
                }
            }
        }

        [System.Serializable]
        internal sealed partial class PrismPathErrorFormatter : FSharpFunc<PrismPathValidationError, string>
        {
            /// <summary>
            /// Stateless formatter that is constructed once as Instance. tryResolveTarget passes it
            /// to SeqModule.Map to turn each validation error into the text that is joined into the
            /// invalid-status message.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal PrismPathErrorFormatter()
            {
            }

            /// <summary>
            /// A single shared instance is enough because the formatter holds no state.
            /// </summary>
            internal static readonly PrismPathErrorFormatter Instance = new PrismPathErrorFormatter();
        }

        /// <summary>
        /// Body of the async that dumpAsync delays. It sets up the shared state, loops over the
        /// targets, then binds the stream writer to run after the loop.
        /// </summary>
        [System.Serializable]
        internal sealed class UsagesDumpWorkflow : FSharpFunc<Unit, FSharpAsync<UsagesDumpResult>>
        {
            public Producer.WorkspaceContext ctx;

            /// <summary>
            /// The paths in caller order. Both the loop and the summary row read this same array.
            /// </summary>
            public string[] targetPaths;

            [System.Diagnostics.DebuggerNonUserCode]
            internal UsagesDumpWorkflow(Producer.WorkspaceContext ctx, string[] targetPaths)
            {
                this.ctx = ctx;
                this.targetPaths = targetPaths;
            }

            public override FSharpAsync<UsagesDumpResult> Invoke(Unit unitVar)
            {
                // The index from the context, handed to every later step so that resolution,
                // querying and row writing all see the same symbols.
                WorkspaceSymbolIndex symbols =
                ctx.index;
                // Site rows for all targets in the order they were found. LinkSiteCollector
                // appends to it, and UsagesDumpBuilder reads it once the loop is done.
                List<Tuple<UsageSiteRecord, string[]>> sites =
                new List<Tuple<UsageSiteRecord, string[]>>();
                // One row per requested path, each paired with a one-element array holding that
                // path. TargetResolver adds failed rows and DeclarationTargetRowWriter adds
                // resolved ones.
                List<Tuple<FilterTargetRecord, string[]>> targetRows =
                new List<Tuple<FilterTargetRecord, string[]>>();
                // An FSharpRef, so that TargetResolver's increments and UsagesDumpBuilder's read
                // act on one shared cell rather than on copies.
                FSharpRef<int> resolvedCount =
                new FSharpRef<int>(0);
                // For runs TargetResolver on each path in array order and waits for that target's
                // whole async to finish before starting the next. The lists are therefore appended
                // to by one step at a time, and rows follow the order of the paths.
                FSharpAsync<Unit> computation1 =
                ExtraTopLevelOperators.DefaultAsyncBuilder.For<string>(
                    targetPaths,
                    new TargetResolver(ctx, symbols, sites, targetRows, resolvedCount));
                // Delay is needed here: UsagesDumpBuilder reads the counter and the list counts
                // when it runs. Building it eagerly would capture zeros before any target had been
                // processed.
                FSharpAsync<UsagesDumpResult> computation2 =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<UsagesDumpResult>(
                    new UsagesDumpBuilder(ctx, targetPaths, sites, targetRows, resolvedCount));
                // Wraps the delayed builder so that Bind can continue into it after the loop; the
                // unit value is ignored.
                FSharpFunc<Unit, FSharpAsync<UsagesDumpResult>> part2 =
                new ConstantAsyncThunk(computation2);
                // Bind runs the target loop to completion and then runs the builder, so the
                // streams are written only after every target row and site row exists.
                return
                    AsyncPrimitives.MakeAsync<UsagesDumpResult>(
                        new AsyncBindActivation(computation1, part2));
            }
        }

        /// <summary>
        /// Processes one requested path. It resolves the path, records a failed row and stops when
        /// resolution fails, or otherwise starts the usages query and chains the steps that collect
        /// sites and write the resolved row.
        /// </summary>
        [System.Serializable]
        internal sealed class TargetResolver : FSharpFunc<string, FSharpAsync<Unit>>
        {
            public Producer.WorkspaceContext ctx;

            public WorkspaceSymbolIndex symbols;

            public List<Tuple<UsageSiteRecord, string[]>> sites;

            public List<Tuple<FilterTargetRecord, string[]>> targetRows;

            public FSharpRef<int> resolvedCount;

            [System.Diagnostics.DebuggerNonUserCode]
            internal TargetResolver(Producer.WorkspaceContext ctx, WorkspaceSymbolIndex symbols, List<Tuple<UsageSiteRecord, string[]>> sites, List<Tuple<FilterTargetRecord, string[]>> targetRows, FSharpRef<int> resolvedCount)
            {
                this.ctx = ctx;
                this.symbols = symbols;
                this.sites = sites;
                this.targetRows = targetRows;
                this.resolvedCount = resolvedCount;
            }

            /// <summary>
            /// Returns the async for a single target. A failed path completes at once through Zero,
            /// so its row is added synchronously and no query is run for it.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(string targetPath)
            {
                FSharpResult<DeclarationReference, Tuple<string, string>> matchValue =
                UsagesStream.tryResolveTarget(
                    symbols,
                    targetPath);
                string status;
                string message;
                // Null so the failed row leaves usageCount out of its JSON; the skipped count is
                // passed as null the same way.
                int? emptyCount =
                default(int?);
                // The Ok branch is empty and falls through to the query below. The Error branch
                // records the (status, message) pair and returns.
                if (matchValue.IsOk)
                {
                }
                else
                {
                    status = matchValue.ErrorValue.Item1;
                    message = matchValue.ErrorValue.Item2;
                    targetRows.Add(
                        new Tuple<FilterTargetRecord, string[]>(
                            new FilterTargetRecord(
                                targetPath,
                                status,
                                null,
                                null,
                                emptyCount,
                                default(int?),
                                message),
                            new string[]
                            {
                                targetPath
                            }));
                    return
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // From here the path is known to name a declaration whose localized tag is outside
                // 15 to 17.
                DeclarationReference declRef =
                matchValue.ResultValue;
                // Counted as soon as resolution succeeds, before the query runs. A resolved target
                // that finds no links still counts as resolved.
                resolvedCount.contents = resolvedCount.contents + 1;
                DeclarationReference noMemberDecl =
                declRef;
                DeclarationReference declarationRef =
                declRef;
                // noMemberDecl and declarationRef are both the same resolved reference. One builds
                // the search target and the other looks up the object symbol.
                DeclarationTarget target =
                DeclarationTarget.Of(
                    noMemberDecl);
                // May be ValueNone. DeclarationTargetRowWriter repeats this lookup to fill the
                // row's objectKey, and leaves it null in that case.
                FSharpValueOption<int> objectSymbol =
                declarationRef.TryObjectSymbol(
                    symbols);
                // Searches all objects with no version deduplication, and AlwaysIncludeLinkFilter
                // accepts every link, so the query result is not narrowed by these options.
                SearchObjectFilter objectFilter =
                SearchObjectFilter.All;
                FSharpValueOption<bool> deduplicateByVersion =
                FSharpValueOption<bool>.ValueNone;
                FSharpFunc<Link, bool> includeLink =
                AlwaysIncludeLinkFilter.Instance;
                DeclarationReferenceSearchOptions searchOptions =
                new DeclarationReferenceSearchOptions(
                    target,
                    objectSymbol,
                    objectFilter,
                    deduplicateByVersion,
                    includeLink);
                // The query receives CancellationToken.None and the global Serilog logger. The
                // async's own token is used only later, for the line table in QueryResultHandler.
                UsagesQueryOptions usageOptions =
                new UsagesQueryOptions(
                    symbols,
                    searchOptions,
                    true,
                    CancellationToken.None,
                    Log.Logger);
                UsagesQueryOptions op0s =
                usageOptions;
                // The query task is created here, when the loop reaches this target. AwaitTask
                // adapts it to the F# async that UsagesQueryStep binds.
                FSharpAsync<UsagesQueryPipelineResult> computation2 =
                AsyncEx.AwaitTask<UsagesQueryPipelineResult>(
                    findAsync(
                        op0s).Invoke(CancellationToken.None));
                // Continues into QueryResultHandler once the query result is available; the
                // target's rows are added only after that.
                return
                    AsyncPrimitives.MakeAsync<Unit>(
                        new UsagesQueryStep(
                            ctx,
                            symbols,
                            sites,
                            targetRows,
                            targetPath,
                            declRef,
                            computation2));
            }
        }

        /// <summary>
        /// Returns the same prebuilt async every time it is invoked, so Bind can use it as its
        /// continuation without rebuilding the builder step.
        /// </summary>
        [System.Serializable]
        internal sealed class ConstantAsyncThunk : FSharpFunc<Unit, FSharpAsync<UsagesDumpResult>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<UsagesDumpResult> computation2;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ConstantAsyncThunk(FSharpAsync<UsagesDumpResult> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<UsagesDumpResult> Invoke(Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Runs computation1 (the target loop) and then the continuation that yields the dump
        /// result, passing the async context through.
        /// </summary>
        [System.Serializable]
        internal sealed class AsyncBindActivation : FSharpFunc<AsyncActivation<UsagesDumpResult>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<UsagesDumpResult>> part2;

            [System.Diagnostics.DebuggerNonUserCode]
            internal AsyncBindActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<UsagesDumpResult>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<UsagesDumpResult> ctxt)
            {
                return
                    AsyncPrimitives.Bind<UsagesDumpResult, Unit>(
                        ctxt,
                        this.computation1,
                        this.part2);
            }
        }

        /// <summary>
        /// Link filter that returns true for every link, so the query keeps all links it finds. A
        /// single shared Instance is used.
        /// </summary>
        [System.Serializable]
        internal sealed class AlwaysIncludeLinkFilter : FSharpFunc<Link, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal AlwaysIncludeLinkFilter()
            {
            }

            public override bool Invoke(Link _arg1)
            {
                return true;
            }

            internal static readonly AlwaysIncludeLinkFilter Instance = new AlwaysIncludeLinkFilter();
        }

        /// <summary>
        /// Runs once for each link of one target. It converts the link with toRecord, using the
        /// target's line table and line-number map, and appends the result to the shared site list
        /// in link order.
        /// </summary>
        [System.Serializable]
        internal sealed class LinkSiteCollector : FSharpFunc<Link, FSharpAsync<Unit>>
        {
            public Producer.WorkspaceContext ctx;

            public List<Tuple<UsageSiteRecord, string[]>> sites;

            public string targetPath;

            public Telemetry.ReferenceClosures.LineTableMachine lines;

            /// <summary>
            /// Map produced by the line table run for this target. All of the target's links read
            /// the same map.
            /// </summary>
            public IReadOnlyDictionary<(int, int), int> lineNos;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LinkSiteCollector(Producer.WorkspaceContext ctx, List<Tuple<UsageSiteRecord, string[]>> sites, string targetPath, Telemetry.ReferenceClosures.LineTableMachine lines, IReadOnlyDictionary<(int, int), int> lineNos)
            {
                this.ctx = ctx;
                this.sites = sites;
                this.targetPath = targetPath;
                this.lines = lines;
                this.lineNos = lineNos;
            }

            /// <summary>
            /// Appends exactly one site row per link, which is why a target's usageCount equals the
            /// number of site rows it added.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Link link)
            {
                sites.Add(
                    UsagesStream.toRecord(
                        ctx,
                        targetPath,
                        link,
                        lines,
                        lineNos));
                return
                ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Continuation that returns the prebuilt row-writer async, so the target row is written
        /// after its links.
        /// </summary>
        [System.Serializable]
        internal sealed class UnitAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [System.Diagnostics.DebuggerNonUserCode]
            internal UnitAsyncThunk(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Runs the link loop and then the target-row writer within one target's async.
        /// </summary>
        [System.Serializable]
        internal sealed class AsyncBindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [System.Diagnostics.DebuggerNonUserCode]
            internal AsyncBindUnit(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return
                    AsyncPrimitives.Bind<Unit, Unit>(
                        ctxt,
                        this.computation1,
                        this.part2);
            }
        }

        /// <summary>
        /// Handles a finished query for one target. It first builds line numbers and site rows for
        /// every link, then adds the resolved target row, so within each target the site rows come
        /// before its filterTargets row.
        /// </summary>
        [System.Serializable]
        internal sealed class QueryResultHandler : FSharpFunc<UsagesQueryPipelineResult, FSharpAsync<Unit>>
        {
            public Producer.WorkspaceContext ctx;

            public WorkspaceSymbolIndex symbols;

            public List<Tuple<UsageSiteRecord, string[]>> sites;

            public List<Tuple<FilterTargetRecord, string[]>> targetRows;

            public string targetPath;

            public DeclarationReference declRef;

            [System.Diagnostics.DebuggerNonUserCode]
            internal QueryResultHandler(Producer.WorkspaceContext ctx, WorkspaceSymbolIndex symbols, List<Tuple<UsageSiteRecord, string[]>> sites, List<Tuple<FilterTargetRecord, string[]>> targetRows, string targetPath, DeclarationReference declRef)
            {
                this.ctx = ctx;
                this.symbols = symbols;
                this.sites = sites;
                this.targetRows = targetRows;
                this.targetPath = targetPath;
                this.declRef = declRef;
            }

            /// <summary>
            /// Builds the per-target pipeline: the line table, then the site rows, then the target
            /// row.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(UsagesQueryPipelineResult queryResult)
            {
                // One line table serves all of this target's links, read under the run's
                // cancellation, as find_references reads it.
                var lines = new Telemetry.ReferenceClosures.LineTableMachine { syms = symbols, logger = Log.Logger, links = ListModule.OfArray(queryResult.usages) };
                // Reads the running async's cancellation token, awaits the line table run under
                // it, and only then iterates the links. The loop therefore cannot start before the
                // line-number map exists.
                FSharpAsync<Unit> computation1 =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.AwaitTask(lines.RunAsync(ct)), FuncConvert.FromFunc((IReadOnlyDictionary<(int, int), int> lineNos) =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.For<Link>(
                        queryResult.usages,
                        new LinkSiteCollector(
                            ctx,
                            sites,
                            targetPath,
                            lines,
                            lineNos))))));
                // Delayed so that the counts and the declaration text are computed only after
                // every link has been turned into a site row.
                FSharpAsync<Unit> computation2 =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new DeclarationTargetRowWriter(
                        ctx,
                        symbols,
                        targetRows,
                        targetPath,
                        declRef,
                        queryResult));
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
                new UnitAsyncThunk(computation2);
                return
                    AsyncPrimitives.MakeAsync<Unit>(
                        new AsyncBindUnit(computation1, part2));
            }
        }

        /// <summary>
        /// Binds one target's usages query to its QueryResultHandler.
        /// </summary>
        [System.Serializable]
        internal sealed class UsagesQueryStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Producer.WorkspaceContext ctx;

            public WorkspaceSymbolIndex symbols;

            public List<Tuple<UsageSiteRecord, string[]>> sites;

            public List<Tuple<FilterTargetRecord, string[]>> targetRows;

            public string targetPath;

            public DeclarationReference declRef;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<UsagesQueryPipelineResult> computation;

            [System.Diagnostics.DebuggerNonUserCode]
            internal UsagesQueryStep(Producer.WorkspaceContext ctx, WorkspaceSymbolIndex symbols, List<Tuple<UsageSiteRecord, string[]>> sites, List<Tuple<FilterTargetRecord, string[]>> targetRows, string targetPath, DeclarationReference declRef, FSharpAsync<UsagesQueryPipelineResult> computation)
            {
                this.ctx = ctx;
                this.symbols = symbols;
                this.sites = sites;
                this.targetRows = targetRows;
                this.targetPath = targetPath;
                this.declRef = declRef;
                this.computation = computation;
            }

            /// <summary>
            /// Passes the async context into Bind. The handler receives the query result together
            /// with the target's captured path, reference and shared lists.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return
                    AsyncPrimitives.Bind<Unit, UsagesQueryPipelineResult>(
                        ctxt,
                        this.computation,
                        new QueryResultHandler(
                            this.ctx,
                            this.symbols,
                            this.sites,
                            this.targetRows,
                            this.targetPath,
                            this.declRef));
            }
        }

        /// <summary>
        /// Writes the resolved target row once that target's links are done. The row holds the
        /// object key, the declaration text and the usage and skipped counts taken from the query
        /// result.
        /// </summary>
        [System.Serializable]
        internal sealed class DeclarationTargetRowWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Producer.WorkspaceContext ctx;

            public WorkspaceSymbolIndex symbols;

            public List<Tuple<FilterTargetRecord, string[]>> targetRows;

            public string targetPath;

            public DeclarationReference declRef;

            public UsagesQueryPipelineResult queryResult;

            [System.Diagnostics.DebuggerNonUserCode]
            internal DeclarationTargetRowWriter(Producer.WorkspaceContext ctx, WorkspaceSymbolIndex symbols, List<Tuple<FilterTargetRecord, string[]>> targetRows, string targetPath, DeclarationReference declRef, UsagesQueryPipelineResult queryResult)
            {
                this.ctx = ctx;
                this.symbols = symbols;
                this.targetRows = targetRows;
                this.targetPath = targetPath;
                this.declRef = declRef;
                this.queryResult = queryResult;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Repeats the lookup made in TargetResolver to find the declaration's object
                // symbol.
                FSharpValueOption<int> objectSymbol =
                this.declRef.TryObjectSymbol(
                    this.symbols);
                string actualObjectKey;
                // An object symbol maps through Producer.objectKey to its KeyHex text, which
                // becomes the row's objectKey.
                if (objectSymbol.IsSome)
                {
                    int objectSym =
                    objectSymbol.Value;
                    Identity.ObjectKey objectKeyValue =
                    Producer.objectKey(
                        this.ctx,
                        objectSym);
                    Identity.KeyHex keyHex =
                    objectKeyValue.item;
                    actualObjectKey =
                    keyHex.item;
                }
                else
                {
                    // With no object symbol the key stays null, and WhenWritingNull leaves it out
                    // of the row's JSON.
                    actualObjectKey =
                    null;
                }
                // The human-readable declaration text: the reference is converted to a usage-site
                // reference, localized, and formatted against the index.
                string declaration =
                Typex_DeclarationReference_Link.ToUsageSiteReference(
                    this.declRef,
                    this.symbols).Localize.Format(
                        this.symbols,
                        false);
                // Counts the links the query returned. LinkSiteCollector added one site row per
                // link, so this equals the number of site rows for this target.
                int usageCount =
                    ((IReadOnlyCollection<Link>)this.queryResult.usages).Count;
                // Number of objects the query reported as skipped, stored as the row's
                // skippedObjectCount.
                int skippedCount =
                    ((IReadOnlyCollection<UsagesQuerySkippedObject>)this.queryResult.skippedObjects).Count;
                // Status is always StatusResolved here and message is null, so the message is
                // omitted from a resolved row's JSON.
                FilterTargetRecord resolvedRow =
                new FilterTargetRecord(
                    this.targetPath,
                    UsagesStream.StatusResolved,
                    actualObjectKey,
                    declaration,
                    new int?(usageCount),
                    new int?(skippedCount),
                    null);
                // Paired with a one-element array holding the path, matching the shape of the
                // failed rows added in TargetResolver.
                Tuple<FilterTargetRecord, string[]> targetRow =
                new Tuple<FilterTargetRecord, string[]>(
                    resolvedRow,
                    new string[]
                    {
                        this.targetPath
                    });
                this.targetRows.Add(
                    targetRow);
                return
                ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Runs after the target loop. It builds the summary row from the shared state, writes the
        /// three streams in a fixed order, and returns their results keyed by stream name.
        /// </summary>
        [System.Serializable]
        internal sealed class UsagesDumpBuilder : FSharpFunc<Unit, FSharpAsync<UsagesDumpResult>>
        {
            public Producer.WorkspaceContext ctx;

            public string[] targetPaths;

            public List<Tuple<UsageSiteRecord, string[]>> sites;

            public List<Tuple<FilterTargetRecord, string[]>> targetRows;

            public FSharpRef<int> resolvedCount;

            [System.Diagnostics.DebuggerNonUserCode]
            internal UsagesDumpBuilder(Producer.WorkspaceContext ctx, string[] targetPaths, List<Tuple<UsageSiteRecord, string[]>> sites, List<Tuple<FilterTargetRecord, string[]>> targetRows, FSharpRef<int> resolvedCount)
            {
                this.ctx = ctx;
                this.targetPaths = targetPaths;
                this.sites = sites;
                this.targetRows = targetRows;
                this.resolvedCount = resolvedCount;
            }

            public override FSharpAsync<UsagesDumpResult> Invoke(Unit unitVar)
            {
                // For example, 5 paths of which 3 resolved and 12 site rows give (5, 3, 2, 12).
                // With no paths at all every count is 0, and the target and usage lists passed on
                // are empty.
                FilterParametersRecord filterRow =
                new FilterParametersRecord(
                    this.targetPaths.Length,
                    this.resolvedCount.contents,
                    this.targetPaths.Length - this.resolvedCount.contents,
                    this.sites.Count);
                // A list with exactly one row, paired with a one-element array holding the empty
                // string.
                FSharpList<Tuple<FilterParametersRecord, string[]>> filterRows =
                FSharpList<Tuple<FilterParametersRecord, string[]>>.Cons(
                    new Tuple<FilterParametersRecord, string[]>(
                        filterRow,
                        new string[]
                        {
                            ""
                        }
                    ),
                    FSharpList<Tuple<FilterParametersRecord, string[]>>.Empty);
                // Streams are written in order: filterParameters, then filterTargets, then usages.
                // Each call receives the dump root, the stream name, a list of field names and the
                // rows.
                System.ValueTuple<int, string> filterParameters =
                UsagesStream.writeStream<FilterParametersRecord>(
                    this.ctx.dumpRoot,
                    "usages/filterParameters",
                    new string[]
                    {
                        "requestedCount"
                    },
                    filterRows);
                // Target rows are passed in the order they were added, which follows the order of
                // the paths.
                System.ValueTuple<int, string> filterTargets =
                UsagesStream.writeStream<FilterTargetRecord>(
                    this.ctx.dumpRoot,
                    "usages/filterTargets",
                    new string[]
                    {
                        "targetPath"
                    },
                    this.targetRows);
                // Site rows are passed as collected, target by target and link by link, together
                // with eight of the record's JSON field names.
                System.ValueTuple<int, string> usages =
                UsagesStream.writeStream<UsageSiteRecord>(
                    this.ctx.dumpRoot,
                    "usages/usages",
                    new string[]
                    {
                        "targetPath",
                        "objectKey",
                        "localKey",
                        "lineNo",
                        "declarationPath",
                        "usageFlags",
                        "relation",
                        "lineText"
                    },
                    this.sites);
                // Keys are compared ordinally. The three names are distinct, so the Add calls
                // cannot throw for a duplicate key.
                Dictionary<string, System.ValueTuple<int, string>> streams =
                new Dictionary<string, System.ValueTuple<int, string>>(
                    StringComparer.Ordinal);
                streams.Add(
                    "usages/filterParameters",
                    filterParameters);
                streams.Add(
                    "usages/filterTargets",
                    filterTargets);
                streams.Add(
                    "usages/usages",
                    usages);
                UsagesDumpResult result =
                new UsagesDumpResult(
                    streams);
                // Completes at once with the result; no further async work follows the writes.
                return
                    AsyncPrimitives.MakeAsync<UsagesDumpResult>(new ValueAsyncReturn(result));
            }
        }

        /// <summary>
        /// Async step that finishes immediately by handing its stored result to the activation's
        /// success continuation.
        /// </summary>
        [System.Serializable]
        internal sealed class ValueAsyncReturn : FSharpFunc<AsyncActivation<UsagesDumpResult>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public UsagesDumpResult value;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ValueAsyncReturn(UsagesDumpResult value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<UsagesDumpResult> ctxt)
            {
                return
                    AsyncActivation<UsagesDumpResult>.Success(
                        ctxt,
                        this.value);
            }
        }
    }
}
