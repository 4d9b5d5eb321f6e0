#pragma warning disable 1591

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    using System;
    using Microsoft.FSharp.Core;


    /// <summary>
    /// Server-identity payload. F# record shape (NOT a class).
    /// </summary>
    [Serializable]
    [global::System.ComponentModel.Description("MCP Server Information")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ServerInformation : global::System.IEquatable<ServerInformation>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ServerInformation>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The backing fields are internal and hidden from the debugger, so the debugger shows only
        /// the public getters. Code in the same assembly can still assign these fields directly,
        /// bypassing the constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string company;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string product;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string version;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string serverVersion;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string gitSha;
        /// <summary>
        /// This is a plain int rather than an option, so it is always present in the payload. Its
        /// default of zero appears only if a caller passes zero to the constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int schemaVersion;
        /// <summary>
        /// FSharpOption values encode absence as null (None) or as a Some wrapper. How None and
        /// Some look in JSON depends on the serializer options in use, not on this type.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<string> publisherHash;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.DateTime buildDateTimeUtc;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.DateTime workspaceSnapshotTimestamp;
        /// <summary>
        /// The last three fields are options because they are filled from an update check that may
        /// not have answered yet. Callers should expect None in all three until then.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<string> latestVersion;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> updateAvailable;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<string> releaseNotesLink;

        /// <summary>
        /// MCP Server Information (<c>Company</c> field)
        /// </summary>
        [global::System.ComponentModel.Description("Company name")]
        [global::System.Text.Json.Serialization.JsonPropertyName("company")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public string Company
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.company; }
        }
        /// <summary>
        /// MCP Server Information (<c>Product</c> field)
        /// </summary>
        [global::System.ComponentModel.Description("Product name")]
        [global::System.Text.Json.Serialization.JsonPropertyName("product")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string Product
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.product; }
        }
        /// <summary>
        /// MCP Server Information (<c>Version</c> field)
        /// </summary>
        [global::System.ComponentModel.Description("Product version")]
        [global::System.Text.Json.Serialization.JsonPropertyName("version")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public string Version
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.version; }
        }
        /// <summary>
        /// Canonical "current version" field name going forward. Carries the same value
        /// as <c>Version</c>; new clients should use this.
        /// </summary>
        [global::System.ComponentModel.Description("Canonical server version (same value as 'version'; preferred field name for new clients).")]
        [global::System.Text.Json.Serialization.JsonPropertyName("serverVersion")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public string ServerVersion
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.serverVersion; }
        }
        /// <summary>
        /// Git commit SHA the server was built from; <c>""</c> when the build did not stamp
        /// an informational version (F#-Interactive, source-generator probes).
        /// </summary>
        [global::System.ComponentModel.Description("Git commit SHA the server was built from. Empty string when the build did not stamp an InformationalVersion (e.g. F# Interactive, source-generator probes).")]
        [global::System.Text.Json.Serialization.JsonPropertyName("gitSha")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public string GitSha
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.gitSha; }
        }
        /// <summary>
        /// Schema version for the server-info payload shape. Bump this whenever a field is
        /// added/renamed/removed in a way that affects clients.
        /// </summary>
        [global::System.ComponentModel.Description("Server-info payload schema version. Bumped when fields are added, renamed, or removed in a way that affects clients.")]
        [global::System.Text.Json.Serialization.JsonPropertyName("schemaVersion")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public int SchemaVersion
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.schemaVersion; }
        }
        /// <summary>
        /// MCP Server Information (<c>PublisherHash</c> field)
        /// </summary>
        [global::System.ComponentModel.Description("MSIX publisher hash")]
        [global::System.Text.Json.Serialization.JsonPropertyName("publisherHash")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public FSharpOption<string> PublisherHash
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.publisherHash; }
        }
        /// <summary>
        /// MCP Server Information (<c>BuildDateTimeUtc</c> field)
        /// </summary>
        [global::System.ComponentModel.Description("When the MCP server was built")]
        [global::System.Text.Json.Serialization.JsonPropertyName("buildDateTimeUtc")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        public global::System.DateTime BuildDateTimeUtc
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.buildDateTimeUtc; }
        }
        /// <summary>
        /// MCP Server Information (<c>WorkspaceSnapshotTimestamp</c> field)
        /// </summary>
        [global::Vallavan.Basis.VerboseDescriptionAttribute("\r\n          When the workspace metadata snapshot was taken. Prism for AL is an analytical product - when a workspace is\r\n          loaded it relies on a static index of the metadata for the code. If the code changes, then Prism metadata gets\r\n          out of sync. After a while the MCP server will have to be restarted in order to have an up-to-date index.\r\n          This timestamp is used to determine if the MCP server needs to be restarted, since the tool client can see\r\n          local changes made since the last time the snapshot was taken.\r\n          ")]
        [global::System.Text.Json.Serialization.JsonPropertyName("workspaceSnapshotTimestamp")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
        public global::System.DateTime WorkspaceSnapshotTimestamp
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.workspaceSnapshotTimestamp; }
        }
        /// <summary>
        /// MCP Server Information (<c>LatestVersion</c> field)
        /// </summary>
        [global::System.ComponentModel.Description("Newest published Prism release this build is compared against. Absent until the update check has answered.")]
        [global::System.Text.Json.Serialization.JsonPropertyName("latestVersion")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
        public FSharpOption<string> LatestVersion
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.latestVersion; }
        }
        /// <summary>
        /// MCP Server Information (<c>UpdateAvailable</c> field)
        /// </summary>
        [global::System.ComponentModel.Description("Whether latestVersion is newer than this build. Absent until the update check has answered.")]
        [global::System.Text.Json.Serialization.JsonPropertyName("updateAvailable")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
        public FSharpOption<bool> UpdateAvailable
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.updateAvailable; }
        }
        /// <summary>
        /// MCP Server Information (<c>ReleaseNotesLink</c> field)
        /// </summary>
        [global::System.ComponentModel.Description("Release notes for latestVersion. Absent until the update check has answered.")]
        [global::System.Text.Json.Serialization.JsonPropertyName("releaseNotesLink")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
        public FSharpOption<string> ReleaseNotesLink
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return this.releaseNotesLink; }
        }

        /// <summary>
        /// DynamicDependency tells the .NET trimmer to keep this type's public and non-public
        /// fields and properties whenever the constructor is kept. Reflection-based serialization
        /// can then still find them in a trimmed build.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServerInformation))]
        public ServerInformation(string company, string product, string version, string serverVersion, string gitSha, int schemaVersion, FSharpOption<string> publisherHash, global::System.DateTime buildDateTimeUtc, global::System.DateTime workspaceSnapshotTimestamp, FSharpOption<string> latestVersion, FSharpOption<bool> updateAvailable, FSharpOption<string> releaseNotesLink)
        {
            // Every argument is stored as given, with no null or range checks, so a null company
            // or a negative schemaVersion is accepted and later flows into comparison and hashing.
            this.company = company;
            this.product = product;
            this.version = version;
            this.serverVersion = serverVersion;
            this.gitSha = gitSha;
            this.schemaVersion = schemaVersion;
            this.publisherHash = publisherHash;
            this.buildDateTimeUtc = buildDateTimeUtc;
            this.workspaceSnapshotTimestamp = workspaceSnapshotTimestamp;
            this.latestVersion = latestVersion;
            this.updateAvailable = updateAvailable;
            this.releaseNotesLink = releaseNotesLink;
        }

        /// <summary>
        /// Print the record to a string.
        /// </summary>
        /// <returns>A string representation of the record.</returns>
        public override string ToString()
        {
            // The F# "%+A" format prints the record structurally, with field names and values, so
            // the output changes whenever a field is added or renamed.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ServerInformation, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ServerInformation, string>, global::Microsoft.FSharp.Core.Unit, string, string, ServerInformation>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compare this with another instance of the same type.
        /// </summary>
        /// <param name="obj">The other record instance.</param>
        /// <returns>An integer indicating whether this instance precedes, follows or is in the same position in the sort order as the other.</returns>
        public int CompareTo(ServerInformation obj)
        {
            // The order is lexicographic over company, then product, then version. The first
            // nonzero ordinal result is returned unchanged, so callers should test only its sign,
            // not expect -1 or 1.
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    int num = 0;
                    global::System.Collections.IComparer comparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    // CompareOrdinal compares UTF-16 code units, so the result is
                    // culture-independent and case-sensitive. For example, "Apple" against "apple"
                    // compares 'A' (65) with 'a' (97) and yields a negative value, so the
                    // capitalized name sorts first. A null string sorts before any non-null
                    // string.
                    num = string.CompareOrdinal(this.company, obj.company);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    comparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    int num2 = 0;
                    num2 = string.CompareOrdinal(this.product, obj.product);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    comparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    int num3 = 0;
                    num3 = string.CompareOrdinal(this.version, obj.version);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    // Records reach this call only when company, product and version all match
                    // ordinally. The remaining fields are then ordered by the helper using its
                    // default comparer.
                    return global::Analysis.ServerInformationComparers.CompareDefault(this, obj, null);
                }
                // A non-null record sorts after a null one. Together with the -1 below and the 0
                // for two nulls, null always sorts first.
                return 1;
            }
            if ((object)obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// The cast throws InvalidCastException when obj is not a ServerInformation. A null obj
        /// casts to null and so yields 1 through the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ServerInformation)obj);
        }

        /// <summary>
        /// This is the IStructuralComparable path. The first three fields are still compared
        /// ordinally, and comp is passed only to the helper for the remaining fields.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The cast happens before any null check, so a wrong type throws here. Null passes
            // through and reaches the return of 1.
            ServerInformation obj2 = (ServerInformation)obj;
            if ((object)this != null)
            {
                if ((object)((ServerInformation)obj) != null)
                {
                    int num = 0;
                    num = string.CompareOrdinal(this.company, obj2.company);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = 0;
                    num2 = string.CompareOrdinal(this.product, obj2.product);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = 0;
                    num3 = string.CompareOrdinal(this.version, obj2.version);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    // The caller-supplied comparer, not the F# generic comparer, decides ties on
                    // the fields after version.
                    return global::Analysis.ServerInformationComparers.CompareWith(comp, this, obj2, null);
                }
                return 1;
            }
            if ((object)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns the hash code for the record.
        /// </summary>
        /// <returns>The hash code for the record.</returns>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            // The whole hash is delegated to the helper with the supplied equality comparer, so
            // hash consistency with the Equals overloads depends on that helper.
            if ((object)this != null)
            {
                return global::Analysis.ServerInformationComparers.ComputeHash(comp, this, null);
            }
            return 0;
        }
        public sealed override int GetHashCode()
        {
            // The parameterless hash uses the F# generic equality comparer. This is the comparer
            // dictionaries and sets reach through the sealed override.
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Determines whether the specified object is structurally equal to the current object.
        /// </summary>
        /// <param name="obj">The other object</param>
        /// <returns><c>true</c> if the objects are equal; otherwise <c>false</c></returns>
        public bool Equals(ServerInformation obj, global::System.Collections.IEqualityComparer comp)
        {
            // This is the IStructuralEquatable path. It short-circuits to false on the first
            // mismatch among company, product and version, and only then consults the helper with
            // comp.
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    // string.Equals is ordinal and case-sensitive, so "Vallavan" and "vallavan" in
                    // company make records unequal. Two null strings count as equal.
                    if (string.Equals(this.company, obj.company))
                    {
                        if (string.Equals(this.product, obj.product))
                        {
                            if (string.Equals(this.version, obj.version))
                            {
                                // The supplied comparer reaches only the fields after version,
                                // because the first three are always checked with ordinal string
                                // equality.
                                return global::Analysis.ServerInformationComparers.AreEqualWith(this, obj, comp, null);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            // When this is null, the result is true only if obj is also null.
            return !((object)obj != null);
        }
        /// <summary>
        /// Determines whether the specified object is structurally equal to the current object.
        /// </summary>
        /// <param name="obj">The other object</param>
        /// <returns><c>true</c> if the objects are equal; otherwise <c>false</c></returns>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            // The as cast turns both null and values of other types into null, so either case
            // returns false instead of throwing.
            ServerInformation objTyped = obj as ServerInformation;
            if (objTyped != null)
            {
                return this.Equals(objTyped, comp);
            }
            return false;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with.</param>
        /// <returns><c>true</c> if the current instance is equal to the parameter; otherwise, <c>false</c>.</returns>
        public bool Equals(ServerInformation obj)
        {
            // This overload implements IEquatable and is used by generic collections. It checks
            // company and product itself and passes the rest of the comparison to the helper
            // without a comparer.
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    if (string.Equals(this.company, obj.company))
                    {
                        if (string.Equals(this.product, obj.product))
                        {
                            // Records reach the helper only after company and product have matched
                            // ordinally. The helper's result alone then decides equality for
                            // version and every later field.
                            return global::Analysis.ServerInformationComparers.AreEqual(this, obj, null);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            // A null receiver equals only a null argument, which mirrors the comparer-based
            // overload above.
            return !((object)obj != null);
        }
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with.</param>
        /// <returns><c>true</c> if the current instance is equal to the parameter; otherwise, <c>false</c>.</returns>
        public sealed override bool Equals(object obj)
        {
            // Object.Equals forwards to the typed IEquatable overload. A non-ServerInformation
            // argument, including a boxed value or null, is never equal.
            ServerInformation objTyped = obj as ServerInformation;
            if (objTyped != null)
            {
                return this.Equals(objTyped);
            }
            return false;
        }
    }
}
