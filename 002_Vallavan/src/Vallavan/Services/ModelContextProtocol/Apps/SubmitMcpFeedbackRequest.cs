/*
 * Carries one feedback submission as an F#-style record: fourteen fields set by the constructor
 * and exposed through get-only properties. The properties' Description and JsonPropertyName
 * attributes give the wire names and the text shown to callers. Optional fields use FSharpOption,
 * so an absent value is None rather than a sentinel. Equality, ordering and hashing compare field
 * values, partly inline and partly through SubmitMcpFeedbackComparer.
 */
namespace Vallavan.Services.ModelContextProtocol.Apps;

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Analysis;
using Microsoft.FSharp.Core;

[Serializable]
[Description("Qualitative feedback about a Prism MCP tool, resource, or the server overall.")]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SubmitMcpFeedbackRequest :
    IEquatable<SubmitMcpFeedbackRequest>, IStructuralEquatable, IComparable<SubmitMcpFeedbackRequest>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The fields are internal and not readonly, so code in the same assembly, such as
    /// FeedbackThrottle.Digest, reads them directly instead of going through the properties.
    /// </summary>
    internal McpFeedbackSubjectKind subjectKind;
    internal string subjectName;
    internal McpFeedbackOutcome outcome;
    internal string intent;
    internal string comment;
    internal FSharpOption<int> rating;
    internal FSharpOption<McpFeedbackDescriptionClarity> toolDescriptionClarity;
    internal FSharpOption<string> host;
    internal FSharpOption<string> model;
    internal FSharpOption<string> alPlatformVersion;
    internal FSharpOption<string> alAppVersion;
    internal FSharpOption<McpFeedbackExtensionTarget> extensionTarget;
    internal FSharpOption<string> context;
    internal FSharpOption<string> email;

    /// <summary>
    /// Stores every argument as given, with no null or range checks; F# represents None for an
    /// FSharpOption as null.
    /// </summary>
    public SubmitMcpFeedbackRequest(
        McpFeedbackSubjectKind subjectKind,
        string subjectName,
        McpFeedbackOutcome outcome,
        string intent,
        string comment,
        FSharpOption<int> rating,
        FSharpOption<McpFeedbackDescriptionClarity> toolDescriptionClarity,
        FSharpOption<string> host,
        FSharpOption<string> model,
        FSharpOption<string> alPlatformVersion,
        FSharpOption<string> alAppVersion,
        FSharpOption<McpFeedbackExtensionTarget> extensionTarget,
        FSharpOption<string> context,
        FSharpOption<string> email)
    {
        this.subjectKind = subjectKind;
        this.subjectName = subjectName;
        this.outcome = outcome;
        this.intent = intent;
        this.comment = comment;
        this.rating = rating;
        this.toolDescriptionClarity = toolDescriptionClarity;
        this.host = host;
        this.model = model;
        this.alPlatformVersion = alPlatformVersion;
        this.alAppVersion = alAppVersion;
        this.extensionTarget = extensionTarget;
        this.context = context;
        this.email = email;
    }

    [Description("What the feedback is about.")]
    [JsonPropertyName("subjectKind")]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public McpFeedbackSubjectKind SubjectKind => subjectKind;

    [Description("Name of the tool or resource the feedback is about. For 'server', any short label (e.g. '(overall server)').")]
    [JsonPropertyName("subjectName")]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string SubjectName => subjectName;

    [Description("Outcome of the agent's attempt. Required.")]
    [JsonPropertyName("outcome")]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public McpFeedbackOutcome Outcome => outcome;

    [Description("One short sentence describing what the user was trying to accomplish. Required. In English.")]
    [JsonPropertyName("intent")]
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string Intent => intent;

    [Description("Free-text qualitative feedback. What worked, what didn't, what would help. Required. In English.")]
    [JsonPropertyName("comment")]
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public string Comment => comment;

    [Description("Optional 1–5 star rating. May be omitted when only the outcome is reported.")]
    [Range(1, 5)]
    [JsonPropertyName("rating")]
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<int> Rating => rating;

    [Description("Quality of the tool/resource description that drove tool selection. Optional.")]
    [JsonPropertyName("toolDescriptionClarity")]
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<McpFeedbackDescriptionClarity> ToolDescriptionClarity => toolDescriptionClarity;

    [Description("Host application running the agent (e.g. 'Visual Studio Code Copilot Chat', 'Claude Desktop', 'Cursor'). Optional.")]
    [JsonPropertyName("host")]
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FSharpOption<string> Host => host;

    [Description("Model identifier the agent is using (e.g. 'claude-opus-4.7', 'gpt-5'). Optional.")]
    [JsonPropertyName("model")]
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FSharpOption<string> Model => model;

    [Description("AL platform version from app.json (e.g. '26.0.0.0'). Optional.")]
    [JsonPropertyName("alPlatformVersion")]
    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FSharpOption<string> AlPlatformVersion => alPlatformVersion;

    [Description("AL application/base-app version from app.json. Optional.")]
    [JsonPropertyName("alAppVersion")]
    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public FSharpOption<string> AlAppVersion => alAppVersion;

    [Description("Extension target / project type. Optional.")]
    [JsonPropertyName("extensionTarget")]
    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public FSharpOption<McpFeedbackExtensionTarget> ExtensionTarget => extensionTarget;

    /// <summary>
    /// The consent and redaction rules live only in this description text; the type stores whatever
    /// string it is given.
    /// </summary>
    [Description("Optional invocation context (arguments, returned JSON, error text). May be omitted. May also include a short tail of the Prism MCP server log when — and only when — the user has explicitly asked for it in this turn. The server writes a rolling log to '%LOCALAPPDATA%\\Vallavan\\Prism for AL\\mcp-server.log' on Windows (or the path passed via --log-file). Never read or attach the log without explicit, in-turn user consent; never infer consent from prior approvals; cap any included excerpt at a few hundred lines and redact obvious paths/identifiers before sending.")]
    [JsonPropertyName("context")]
    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public FSharpOption<string> Context => context;

    [Description("Optional sender email for follow-up. May be omitted.")]
    [JsonPropertyName("email")]
    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public FSharpOption<string> Email => email;

    public override string ToString()
    {
        // The %+A format prints the record's field names and values through F# printf; the format
        // object is built anew on each call.
        var format = new PrintfFormat<FSharpFunc<SubmitMcpFeedbackRequest, string>, Unit, string, string, SubmitMcpFeedbackRequest>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SubmitMcpFeedbackRequest, string>>(format).Invoke(this);
    }

    public int CompareTo(SubmitMcpFeedbackRequest obj)
    {
        // A non-null instance sorts after null.
        if (obj == null)
        {
            return 1;
        }

        var left = (int)subjectKind;
        var right = (int)obj.subjectKind;
        // Turns the enum ordinals into -1, 0 or 1; for example, kinds 2 and 0 give 1 - 0 = 1. Only
        // a negative result returns here; otherwise the result goes on to CompareFromSubject along
        // with the remaining fields.
        var result = (left > right ? 1 : 0) - (left < right ? 1 : 0);
        if (result < 0)
        {
            return result;
        }

        return SubmitMcpFeedbackComparer.CompareFromSubject(this, obj, result, null);
    }

    public int CompareTo(object obj)
    {
        // The cast throws InvalidCastException for an argument that is not a request, while null
        // passes through and yields 1.
        return CompareTo((SubmitMcpFeedbackRequest)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        // Null becomes a null reference here and returns 1 before any comparer is used.
        var other = (SubmitMcpFeedbackRequest)obj;
        if (other == null)
        {
            return 1;
        }

        // Unlike the typed CompareTo, this overload does no inline kind comparison; the whole
        // comparison, with the caller's comparer, goes to CompareFromSubjectKindWithComparer.
        return SubmitMcpFeedbackComparer.CompareFromSubjectKindWithComparer(comp, this, other, null);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // Hashing is wholly delegated, and the caller's comparer is passed along.
        return SubmitMcpFeedbackComparer.HashRequestWithComparer(comp, this, null);
    }

    public override int GetHashCode()
    {
        // Uses F#'s generic equality comparer, so both hash overloads go through
        // HashRequestWithComparer.
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(SubmitMcpFeedbackRequest obj, IEqualityComparer comp)
    {
        if (obj == null)
        {
            return false;
        }

        // Compares kind, outcome, name, intent, comment and rating inline. The strings use ordinal
        // string.Equals, where two nulls are equal, and rating uses the comparer, so two None
        // values match. The remaining fields go to EqualsWithComparer.
        return subjectKind == obj.subjectKind
            && string.Equals(subjectName, obj.subjectName)
            && outcome == obj.outcome
            && string.Equals(intent, obj.intent)
            && string.Equals(comment, obj.comment)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, rating, obj.rating)
            && SubmitMcpFeedbackComparer.EqualsWithComparer(this, obj, comp, null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        // Any object that is not a request, null included, gives false.
        return obj is SubmitMcpFeedbackRequest other && Equals(other, comp);
    }

    public bool Equals(SubmitMcpFeedbackRequest obj)
    {
        if (obj == null)
        {
            return false;
        }

        // This overload checks the first four fields inline and leaves the rest, comment included,
        // to RequestEquals.
        return subjectKind == obj.subjectKind
            && string.Equals(subjectName, obj.subjectName)
            && outcome == obj.outcome
            && string.Equals(intent, obj.intent)
            && SubmitMcpFeedbackComparer.RequestEquals(this, obj, null);
    }

    public override bool Equals(object obj)
    {
        return obj is SubmitMcpFeedbackRequest other && Equals(other);
    }
}
