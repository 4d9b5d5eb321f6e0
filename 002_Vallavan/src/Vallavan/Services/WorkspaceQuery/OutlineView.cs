/*
 * Defines two data classes for outline results: one describes a procedure, the other an event.
 * Each class takes all of its values through its constructor, stores them in internal fields and
 * exposes them through read-only properties that return those fields unchanged. The constructors
 * do not check their inputs, so null strings, null lists and None options are kept as given. Code
 * in the same assembly can still write to the internal fields after construction, and the
 * properties then return the new values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using Vallavan.Syntax;
using static Vallavan.Syntax.Extensions;

namespace Vallavan.Services.WorkspaceQuery
{
  /// <summary>
  /// Holds one procedure's outline entry. The F# attributes turn off structural equality and
  /// comparison, so two instances compare only by reference, and mark the class as an F# object
  /// type for F# reflection.
  /// </summary>
  [Serializable]
  [NoEquality]
  [NoComparison]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public sealed class OutlineProcInfo
  {
    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString()
    {
        // Each option or list is formatted with its own ToString. A None option is null in F#, so
        // it produces empty text, as in "Loc = , Source = 12".
        return $"OutlineProcInfo {{ Name = {this.Name}, Scope = {this.Scope}, Parameters = {this.Parameters}, ReturnType = {this.ReturnType}, IsEventPublisher = {this.IsEventPublisher}, IsIntegrationEvent = {this.IsIntegrationEvent}, IsEventSubscriber = {this.IsEventSubscriber}, SubscriberOf = {this.SubscriberOf}, Obsolete = {this.Obsolete}, Attributes = {this.Attributes}, LocalVars = {this.LocalVars}, IsTrigger = {this.IsTrigger}, HasBody = {this.HasBody}, CyclomaticComplexity = {this.CyclomaticComplexity}, Loc = {this.Loc}, Source = {this.Source}, LocalKey = {this.LocalKey}, BodyRange = {this.BodyRange}, BodyMatches = {this.BodyMatches}, BodyFilterReport = {this.BodyFilterReport}, OverloadOrdinal = {this.OverloadOrdinal} }}";
    }

    /// <summary>
    /// Tells the trimmer to keep every public and non-public field and property of this type
    /// whenever the constructor is kept, so code that finds those members by reflection still sees
    /// them after trimming.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields 
| DynamicallyAccessedMemberTypes.PublicProperties 
| DynamicallyAccessedMemberTypes.NonPublicFields 
| DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineProcInfo))]
    public OutlineProcInfo(string name, ProcedureScope scope, ParameterDeclaration parameters, FSharpOption<ReturnType> returnType, bool isEventPublisher, bool isIntegrationEvent, bool isEventSubscriber, FSharpOption<EventSubscriberReference> subscriberOf, FSharpOption<ObsoleteInfo> obsolete, FSharpList<string> attributes, FSharpList<Tuple<string, string>> localVars, bool isTrigger, bool hasBody, FSharpOption<int> cyclomaticComplexity, FSharpOption<int> loc, FSharpOption<int> source, FSharpOption<int> localKey, FSharpOption<Tuple<int, int>> bodyRange, FSharpOption<FSharpList<BodyMatchLine>> bodyMatches, FSharpOption<BodyFilterReport> bodyFilterReport, FSharpOption<int> overloadOrdinal)
    {
      // The constructor stores each argument in its matching field in parameter order, with no
      // copying or validation.
      this.ProcName = name;
      this.ProcScope = scope;
      this.ProcParameters = parameters;
      this.ProcReturnType = returnType;
      this.IsPublisher = isEventPublisher;
      this.IntegrationFlag = isIntegrationEvent;
      this.SubscriberFlag = isEventSubscriber;
      this.SubscriberRef = subscriberOf;
      this.ObsoleteData = obsolete;
      this.AttributeNames = attributes;
      this.LocalVariables = localVars;
      this.TriggerFlag = isTrigger;
      this.BodyPresent = hasBody;
      // The numeric metrics are options, so None marks a value that was not supplied, not a zero.
      this.Complexity = cyclomaticComplexity;
      this.LineCount = loc;
      this.SourceLine = source;
      this.LocalKeyValue = localKey;
      // The pair is stored exactly as passed; nothing here checks how its two numbers relate.
      this.BodySpan = bodyRange;
      this.BodyMatchList = bodyMatches;
      this.FilterReport = bodyFilterReport;
      this.OverloadIndex = overloadOrdinal;
    }

    /// <summary>
    /// Each property returns its backing field directly. The property names differ from the field
    /// names (Loc reads LineCount, Source reads SourceLine), so search by the field name when you
    /// trace writes.
    /// </summary>
    public string Name { get {
              return ProcName;
            } }

    public ProcedureScope Scope { get {
              return ProcScope;
            } }

    public ParameterDeclaration Parameters { get {
              return ProcParameters;
            } }

    public FSharpOption<ReturnType> ReturnType { get {
              return ProcReturnType;
            } }

    public bool IsEventPublisher { get {
              return IsPublisher;
            } }

    public bool IsIntegrationEvent { get {
              return IntegrationFlag;
            } }

    public bool IsEventSubscriber { get {
              return SubscriberFlag;
            } }

    public FSharpOption<EventSubscriberReference> SubscriberOf { get {
              return SubscriberRef;
            } }

    public FSharpOption<ObsoleteInfo> Obsolete { get {
              return ObsoleteData;
            } }

    public FSharpList<string> Attributes { get {
              return AttributeNames;
            } }

    public FSharpList<Tuple<string, string>> LocalVars { get {
              return LocalVariables;
            } }

    public bool IsTrigger { get {
              return TriggerFlag;
            } }

    public bool HasBody { get {
              return BodyPresent;
            } }

    public FSharpOption<int> CyclomaticComplexity { get {
              return Complexity;
            } }

    public FSharpOption<int> Loc { get {
              return LineCount;
            } }

    public FSharpOption<int> Source { get {
              return SourceLine;
            } }

    public FSharpOption<int> LocalKey { get {
              return LocalKeyValue;
            } }

    public FSharpOption<Tuple<int, int>> BodyRange { get {
              return BodySpan;
            } }

    public FSharpOption<FSharpList<BodyMatchLine>> BodyMatches { get {
              return BodyMatchList;
            } }

    public FSharpOption<BodyFilterReport> BodyFilterReport { get {
              return FilterReport;
            } }

    public FSharpOption<int> OverloadOrdinal { get {
              return OverloadIndex;
            } }

    /// <summary>
    /// The backing fields are internal instead of readonly, so code elsewhere in this assembly can
    /// change an entry after it is built.
    /// </summary>
    internal string ProcName;

    internal ProcedureScope ProcScope;

    internal ParameterDeclaration ProcParameters;

    internal FSharpOption<Vallavan.Syntax.ReturnType> ProcReturnType;

    internal bool IsPublisher;

    internal bool IntegrationFlag;

    internal bool SubscriberFlag;

    internal FSharpOption<EventSubscriberReference> SubscriberRef;

    internal FSharpOption<ObsoleteInfo> ObsoleteData;

    internal FSharpList<string> AttributeNames;

    internal FSharpList<Tuple<string, string>> LocalVariables;

    internal bool TriggerFlag;

    internal bool BodyPresent;

    internal FSharpOption<int> Complexity;

    internal FSharpOption<int> LineCount;

    internal FSharpOption<int> SourceLine;

    internal FSharpOption<int> LocalKeyValue;

    internal FSharpOption<Tuple<int, int>> BodySpan;

    /// <summary>
    /// The option and the list inside it are separate: Some holding an empty list is a different
    /// value from None.
    /// </summary>
    internal FSharpOption<FSharpList<BodyMatchLine>> BodyMatchList;

    internal FSharpOption<BodyFilterReport> FilterReport;

    internal FSharpOption<int> OverloadIndex;
  }

  /// <summary>
  /// Holds one event's outline entry. It keeps a subset of the procedure entry's values and is
  /// built the same way, with the same attributes and the same lack of equality and comparison.
  /// </summary>
  [Serializable]
  [NoEquality]
  [NoComparison]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public sealed class OutlineEventInfo
  {
    /// <summary>
    /// Works like the procedure entry's ToString: a None Source prints as empty text.
    /// </summary>
    public override string ToString()
    {
        return $"OutlineEventInfo {{ Name = {this.Name}, Scope = {this.Scope}, Parameters = {this.Parameters}, IsIntegrationEvent = {this.IsIntegrationEvent}, Attributes = {this.Attributes}, Source = {this.Source} }}";
    }

    /// <summary>
    /// Keeps this type's fields and properties through trimming, just as the procedure entry's
    /// constructor does.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields 
| DynamicallyAccessedMemberTypes.PublicProperties 
| DynamicallyAccessedMemberTypes.NonPublicFields 
| DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineEventInfo))]
    public OutlineEventInfo(string name, ProcedureScope scope, ParameterDeclaration parameters, bool isIntegrationEvent, FSharpList<string> attributes, FSharpOption<int> source)
    {
      // Stores the arguments in order without checks; a null attributes list stays null.
      this.EventName = name;
      this.EventScope = scope;
      this.EventParameters = parameters;
      this.IntegrationFlag = isIntegrationEvent;
      this.EventAttributes = attributes;
      this.EventSource = source;
    }

    public string Name { get {
              return EventName;
            } }

    public ProcedureScope Scope { get {
              return EventScope;
            } }

    public ParameterDeclaration Parameters { get {
              return EventParameters;
            } }

    public bool IsIntegrationEvent { get {
              return IntegrationFlag;
            } }

    public FSharpList<string> Attributes { get {
              return EventAttributes;
            } }

    public FSharpOption<int> Source { get {
              return EventSource;
            } }

    /// <summary>
    /// The fields are internal and writable, and each one backs the property of the same meaning
    /// declared above.
    /// </summary>
    internal string EventName;

    internal ProcedureScope EventScope;

    internal ParameterDeclaration EventParameters;

    /// <summary>
    /// This field belongs to this class only; the procedure entry's field of the same name is
    /// separate.
    /// </summary>
    internal bool IntegrationFlag;

    internal FSharpList<string> EventAttributes;

    internal FSharpOption<int> EventSource;
  }
}
