/*
 * Validates and renders feedback requests about the MCP server, its tools and its resources, and
 * supplies field-by-field comparison, hashing and equality for the request record. validateSubject
 * checks a subject name against the registered tool or resource name sets. enumWireName maps enum
 * values to their JSON wire names, and formatPayload uses it with the two append helpers to build
 * a Markdown report. The comparer functions run as a chain: each passes its partial result to the
 * next, so the full order runs from subject kind through to email. Hashing folds the same fields
 * in the reverse order.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Apps;
using Telemetry;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Vallavan.Services.ModelContextProtocol.Apps {

[CompilationMapping(SourceConstructFlags.Module)]
public static class SubmitMcpFeedbackHelpers {
  /// <summary>
  /// Reads through to KnownNames on every access; validateSubject looks up Tool subjects in this
  /// set and Resource subjects in the next one.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static FSharpSet<string> knownToolNames =>
    KnownNames.KnownToolNameSet;

  [CompilationMapping(SourceConstructFlags.Value)]
  public static FSharpSet<string> knownResourceNames =>
    KnownNames.KnownResourceNameSet;

  /// <summary>
  /// Returns the name a JSON enum converter would write for a value: the JsonStringEnumMemberName
  /// on the matching field if one exists, otherwise the member name from ToString.
  /// </summary>
  public static string enumWireName<T>(T value)
      where T : struct, Enum {
    string name = value.ToString();
    // ToString yields a field name only for a declared member; an undeclared value such as 42
    // gives "42", which names no field, so the method returns "42" unchanged.
    var field = typeof(T).GetField(name);
    if (field is null) {
      return name;
    }

    JsonStringEnumMemberNameAttribute attribute =
      field.GetCustomAttribute<JsonStringEnumMemberNameAttribute>();
    return attribute is null ? name : attribute.Name;
  }

  /// <summary>
  /// Returns Ok for an acceptable subject, or Error with a message meant for the caller who
  /// supplied the name. Name lookups are exact set membership, so case and surrounding spaces must
  /// match a registered name.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpResult<Unit, string> validateSubject(
      McpFeedbackSubjectKind kind,
      string name) {
    // Null, empty and whitespace-only names fail here for every kind, before the kind is examined.
    if (string.IsNullOrWhiteSpace(name)) {
      return FSharpResult<Unit,string>.NewError(
        "subjectName is required.");
    }

    switch (kind) {
      case McpFeedbackSubjectKind.Tool: {
        if (knownToolNames.Contains(name)) {
          return FSharpResult<Unit,string>.NewOk(null);
        }
        return FSharpResult<Unit,string>.NewError(
          $"Unknown tool '{name}'. Use one of the registered tool names.");
      }
      case McpFeedbackSubjectKind.Resource: {
        if (knownResourceNames.Contains(name)) {
          return FSharpResult<Unit,string>.NewOk(null);
        }
        return FSharpResult<Unit,string>.NewError(
          $"Unknown resource '{name}'. Use one of the registered resource names.");
      }
      // A Server subject accepts any non-blank name; there is no server name set to check against.
      case McpFeedbackSubjectKind.Server: {
        return FSharpResult<Unit,string>.NewOk(null);
      }
    }

    // Reached only when kind is none of the three handled members, for example an integer cast to
    // the enum.
    throw new MatchFailureException(
      @"C:\workspace\repos\vallavan-prism\PrismForAL\src\Services\ModelContextProtocol\Apps\SubmitMcpFeedbackTool.fs",
      290,
      18);
  }

  /// <summary>
  /// An F# None option arrives as null, so the null test separates None from Some. A Some holding
  /// null, empty or whitespace text is skipped as well, so no empty bullet is written.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
  internal static void appendIfPresent(
      StringBuilder sb,
      string label,
      FSharpOption<string> value) {
    if (value is not null) {
      FSharpOption<string> option0 = value;
      string s = option0.Value;
      if (!string.IsNullOrWhiteSpace(s)) {
        option0 = value;
        string v = option0.Value;
        sb.AppendLine($"- **{label}:** {v}");
      }
    }
  }

  /// <summary>
  /// Enum options have no blank value, so every Some produces a bullet, rendered through
  /// enumWireName rather than ToString.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
  internal static void appendEnumIfPresent<T>(
      StringBuilder sb,
      string label,
      FSharpOption<T> value) where T : struct, Enum {
    if (value is not null) {
      FSharpOption<T> option0 = value;
      T v = option0.Value;
      sb.AppendLine($"- **{label}:** {enumWireName<T>(v)}");
    }
  }

  /// <summary>
  /// Builds a Markdown report in a fixed order: a heading, the mandatory bullets, then optional
  /// bullets only for fields that are present, then the comment section, then the optional context
  /// block. The email field is never written into the text.
  /// </summary>
  public static string formatPayload(SubmitMcpFeedbackRequest request) {
    var sb = new StringBuilder();
    sb
      .AppendLine("# Prism MCP — Qualitative Feedback")
      .AppendLine()
      .AppendLine($"- **Subject kind:** {enumWireName(request.subjectKind)}")
      .AppendLine($"- **Subject:** {request.subjectName}")
      .AppendLine($"- **Outcome:** {enumWireName(request.outcome)}")
      .AppendLine($"- **Intent:** {request.intent}");

    // The invariant culture keeps the digits culture-neutral; a rating of 4 renders as "-
    // **Rating:** 4 / 5". The text assumes a five-point scale, but the value is not range-checked
    // here.
    if (request.rating is not null) {
      int value = request.rating.Value;
      sb.AppendLine($"- **Rating:** {value.ToString(CultureInfo.InvariantCulture)} / 5");
    }
    appendEnumIfPresent(
      sb, "Tool description clarity", request.toolDescriptionClarity);
    appendIfPresent(sb, "Host", request.host);
    appendIfPresent(sb, "Model", request.model);
    appendIfPresent(sb, "AL platform version", request.alPlatformVersion);
    appendIfPresent(sb, "AL app version", request.alAppVersion);
    appendEnumIfPresent(
      sb, "Extension target", request.extensionTarget);

    // The comment section is written whether or not the comment has text; with null, AppendLine
    // adds only the line break.
    sb
      .AppendLine()
      .AppendLine("## Comment")
      .AppendLine()
      .AppendLine(request.comment);

    // Context goes inside a fenced code block so that multi-line logs or code keep their layout in
    // Markdown; blank context leaves the section out entirely.
    if (request.context is FSharpOption<string> option1) {
      string s = option1.Value;
      if (!string.IsNullOrWhiteSpace(s)) {
        string value = option1.Value;
        sb
          .AppendLine()
          .AppendLine("## Invocation context")
          .AppendLine()
          .AppendLine("```")
          .AppendLine(value)
          .AppendLine("```");
      }
    }

    return sb.ToString();
  }
}

/// <summary>
/// Sentence fragments for tool descriptions. Each starts with a space so it can be joined straight
/// onto a preceding sentence.
/// </summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class SubmitMcpFeedbackDescription {
  [Literal]
  public const string WriteInEnglish =
    " Write the feedback in English, translating what the user wrote; quote error text, code and log lines verbatim.";

  [Literal]
  public const string InEnglish = " In English.";
}

}

namespace Analysis {

/// <summary>
/// Structural ordering, hashing and equality for SubmitMcpFeedbackRequest, split into chained
/// steps. Each function returns at the first field that differs and otherwise hands over to the
/// next step.
/// </summary>
internal static class SubmitMcpFeedbackComparer {
  /// <summary>
  /// Final step of the default-comparer chain, covering the two AL versions, extension target,
  /// context and email. For these option fields an absent value sorts before a present one.
  /// </summary>
  internal static int CompareTailFields(SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, Unit unitVar) {
    int byPlatform = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.alPlatformVersion, right.alPlatformVersion);
    if (byPlatform < 0) {
      return byPlatform;
    }

    if (byPlatform > 0) {
      return byPlatform;
    }

    int byApp = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.alAppVersion, right.alAppVersion);
    if (byApp < 0) {
      return byApp;
    }

    if (byApp > 0) {
      return byApp;
    }

    int byTarget = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.extensionTarget, right.extensionTarget);
    if (byTarget < 0) {
      return byTarget;
    }

    if (byTarget > 0) {
      return byTarget;
    }

    int byContext = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.context, right.context);
    if (byContext < 0) {
      return byContext;
    }

    if (byContext > 0) {
      return byContext;
    }

    return GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.email, right.email);
  }

  /// <summary>
  /// Middle step of the default chain. n is the result of the preceding comment comparison; a
  /// positive n ends the comparison at once, and anything else continues with rating, clarity, host
  /// and model before handing over to CompareTailFields.
  /// </summary>
  internal static int CompareFromRating(SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, int n, Unit unitVar) {
    if (n > 0) {
      return n;
    }

    int byRating = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.rating, right.rating);
    if (byRating < 0) {
      return byRating;
    }

    if (byRating > 0) {
      return byRating;
    }

    int byClarity = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.toolDescriptionClarity, right.toolDescriptionClarity);
    if (byClarity < 0) {
      return byClarity;
    }

    if (byClarity > 0) {
      return byClarity;
    }

    int byHost = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.host, right.host);
    if (byHost < 0) {
      return byHost;
    }

    if (byHost > 0) {
      return byHost;
    }

    int byModel = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.model, right.model);
    if (byModel < 0) {
      return byModel;
    }

    if (byModel > 0) {
      return byModel;
    }

    return CompareTailFields(left, right, null);
  }

  /// <summary>
  /// n carries the result of a preceding step; a positive n is returned as is. Otherwise the
  /// strings are compared ordinally, by UTF-16 code units and regardless of culture, so "B" sorts
  /// before "a".
  /// </summary>
  internal static int CompareFromSubject(SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, int n, Unit unitVar) {
    if (n > 0) {
      return n;
    }

    int bySubject = string.CompareOrdinal(left.subjectName, right.subjectName);
    if (bySubject < 0) {
      return bySubject;
    }

    if (bySubject > 0) {
      return bySubject;
    }

    // Yields -1, 0 or 1 from the enums' underlying integers. Outcomes 2 and 1 give 1 - 0 = 1;
    // equal outcomes give 0.
    int byOutcome = ((int)left.outcome > (int)right.outcome ? 1 : 0) - ((int)left.outcome < (int)right.outcome ? 1 : 0);
    if (byOutcome < 0) {
      return byOutcome;
    }

    if (byOutcome > 0) {
      return byOutcome;
    }

    int byIntent = string.CompareOrdinal(left.intent, right.intent);
    if (byIntent < 0) {
      return byIntent;
    }

    if (byIntent > 0) {
      return byIntent;
    }

    // Only a negative comment result returns here. Zero or positive is forwarded as n, and
    // CompareFromRating returns a positive n at once or goes on to the rating on zero.
    int byComment = string.CompareOrdinal(left.comment, right.comment);
    if (byComment < 0) {
      return byComment;
    }

    return CompareFromRating(left, right, byComment, null);
  }

  /// <summary>
  /// Mirrors CompareTailFields, except that option fields are compared through the supplied
  /// comparer rather than the default generic one.
  /// </summary>
  internal static int CompareTailFieldsWithComparer(IComparer comp, SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, Unit unitVar) {
    int byPlatform = GenericComparisonWithComparerIntrinsic(comp, left.alPlatformVersion, right.alPlatformVersion);
    if (byPlatform < 0) {
      return byPlatform;
    }

    if (byPlatform > 0) {
      return byPlatform;
    }

    int byApp = GenericComparisonWithComparerIntrinsic(comp, left.alAppVersion, right.alAppVersion);
    if (byApp < 0) {
      return byApp;
    }

    if (byApp > 0) {
      return byApp;
    }

    int byTarget = GenericComparisonWithComparerIntrinsic(comp, left.extensionTarget, right.extensionTarget);
    if (byTarget < 0) {
      return byTarget;
    }

    if (byTarget > 0) {
      return byTarget;
    }

    int byContext = GenericComparisonWithComparerIntrinsic(comp, left.context, right.context);
    if (byContext < 0) {
      return byContext;
    }

    if (byContext > 0) {
      return byContext;
    }

    return GenericComparisonWithComparerIntrinsic(comp, left.email, right.email);
  }

  internal static int CompareFromRatingWithComparer(IComparer comp, SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, int n, Unit unitVar) {
    if (n > 0) {
      return n;
    }

    int byRating = GenericComparisonWithComparerIntrinsic(comp, left.rating, right.rating);
    if (byRating < 0) {
      return byRating;
    }

    if (byRating > 0) {
      return byRating;
    }

    int byClarity = GenericComparisonWithComparerIntrinsic(comp, left.toolDescriptionClarity, right.toolDescriptionClarity);
    if (byClarity < 0) {
      return byClarity;
    }

    if (byClarity > 0) {
      return byClarity;
    }

    int byHost = GenericComparisonWithComparerIntrinsic(comp, left.host, right.host);
    if (byHost < 0) {
      return byHost;
    }

    if (byHost > 0) {
      return byHost;
    }

    int byModel = GenericComparisonWithComparerIntrinsic(comp, left.model, right.model);
    if (byModel < 0) {
      return byModel;
    }

    if (byModel > 0) {
      return byModel;
    }

    return CompareTailFieldsWithComparer(comp, left, right, null);
  }

  /// <summary>
  /// Entry point of the comparer-aware chain, in the same field order as the default chain,
  /// starting with subject kind. The string fields still use ordinal comparison whatever comparer
  /// is passed.
  /// </summary>
  internal static int CompareFromSubjectKindWithComparer(IComparer comp, SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, Unit unitVar) {
    int byKind = ((int)left.subjectKind > (int)right.subjectKind ? 1 : 0) - ((int)left.subjectKind < (int)right.subjectKind ? 1 : 0);
    if (byKind < 0) {
      return byKind;
    }

    if (byKind > 0) {
      return byKind;
    }

    int bySubject = string.CompareOrdinal(left.subjectName, right.subjectName);
    if (bySubject < 0) {
      return bySubject;
    }

    if (bySubject > 0) {
      return bySubject;
    }

    int byOutcome = ((int)left.outcome > (int)right.outcome ? 1 : 0) - ((int)left.outcome < (int)right.outcome ? 1 : 0);
    if (byOutcome < 0) {
      return byOutcome;
    }

    if (byOutcome > 0) {
      return byOutcome;
    }

    int byIntent = string.CompareOrdinal(left.intent, right.intent);
    if (byIntent < 0) {
      return byIntent;
    }

    if (byIntent > 0) {
      return byIntent;
    }

    int byComment = string.CompareOrdinal(left.comment, right.comment);
    if (byComment < 0) {
      return byComment;
    }

    return CompareFromRatingWithComparer(comp, left, right, byComment, null);
  }

  /// <summary>
  /// Folds every field into one int. Each step is hash = constant + (fieldHash + (hash &lt;&lt; 6)
  /// + (hash &gt;&gt; 2)), so changing the field order changes the result. Arithmetic wraps
  /// silently on overflow.
  /// </summary>
  internal static int HashRequestWithComparer(IEqualityComparer comp, SubmitMcpFeedbackRequest request, Unit unitVar) {
    int hash = 0;
    // Fields are folded starting from email and ending with subjectKind, the reverse of the
    // comparison order.
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.email) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.context) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.extensionTarget) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.alAppVersion) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.alPlatformVersion) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.model) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.host) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.toolDescriptionClarity) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, request.rating) + ((hash << 6) + (hash >> 2)));
    // The required strings skip the comparer and use string.GetHashCode, with null counted as 0.
    // .NET randomizes string hashes per process, so the result must not be persisted or shared
    // across processes.
    string text = request.comment;
    int textHash;
    if (text == null) {
      textHash = 0;
    } else {
      textHash = text.GetHashCode();
    }

    hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
    text = request.intent;
    if (text == null) {
      textHash = 0;
    } else {
      textHash = text.GetHashCode();
    }

    hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
    // Enum fields contribute their underlying integer directly.
    hash = -1640531527 + ((int)request.outcome + ((hash << 6) + (hash >> 2)));
    text = request.subjectName;
    if (text == null) {
      textHash = 0;
    } else {
      textHash = text.GetHashCode();
    }

    hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + ((int)request.subjectKind + ((hash << 6) + (hash >> 2)));
    return hash;
  }

  /// <summary>
  /// Compares only the optional fields, from toolDescriptionClarity through email, through the
  /// supplied comparer. It returns false at the first mismatch, so later fields are not examined.
  /// </summary>
  internal static bool EqualsWithComparer(SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, IEqualityComparer comp, Unit unitVar) {
    if (!GenericEqualityWithComparerIntrinsic(comp, left.toolDescriptionClarity, right.toolDescriptionClarity)) {
      return false;
    }

    if (!GenericEqualityWithComparerIntrinsic(comp, left.host, right.host)) {
      return false;
    }

    if (!GenericEqualityWithComparerIntrinsic(comp, left.model, right.model)) {
      return false;
    }

    if (!GenericEqualityWithComparerIntrinsic(comp, left.alPlatformVersion, right.alPlatformVersion)) {
      return false;
    }

    if (!GenericEqualityWithComparerIntrinsic(comp, left.alAppVersion, right.alAppVersion)) {
      return false;
    }

    if (!GenericEqualityWithComparerIntrinsic(comp, left.extensionTarget, right.extensionTarget)) {
      return false;
    }

    if (!GenericEqualityWithComparerIntrinsic(comp, left.context, right.context)) {
      return false;
    }

    return GenericEqualityWithComparerIntrinsic(comp, left.email, right.email);
  }

  /// <summary>
  /// Starts with an ordinal equality test on comment, then checks each optional field with F#
  /// generic equality. It stops at the first field that differs.
  /// </summary>
  internal static bool RequestEquals(SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, Unit unitVar) {
    if (!string.Equals(left.comment, right.comment)) {
      return false;
    }

    if (!GenericEqualityERIntrinsic(left.rating, right.rating)) {
      return false;
    }

    if (!GenericEqualityERIntrinsic(left.toolDescriptionClarity, right.toolDescriptionClarity)) {
      return false;
    }

    if (!GenericEqualityERIntrinsic(left.host, right.host)) {
      return false;
    }

    if (!GenericEqualityERIntrinsic(left.model, right.model)) {
      return false;
    }

    if (!GenericEqualityERIntrinsic(left.alPlatformVersion, right.alPlatformVersion)) {
      return false;
    }

    if (!GenericEqualityERIntrinsic(left.alAppVersion, right.alAppVersion)) {
      return false;
    }

    if (!GenericEqualityERIntrinsic(left.extensionTarget, right.extensionTarget)) {
      return false;
    }

    if (!GenericEqualityERIntrinsic(left.context, right.context)) {
      return false;
    }

    return GenericEqualityERIntrinsic(left.email, right.email);
  }
}

}
