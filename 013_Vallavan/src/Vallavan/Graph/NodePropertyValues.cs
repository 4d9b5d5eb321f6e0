/*
 * Maps syntax and graph enums to the strings used as node property values, with one nested class
 * per enum that holds its strings as internal constants. toSemanticString goes from enum to
 * string, and CommitBehavior and ProcedureKind also parse those strings back, so each constant's
 * text serves both directions. Unmatched cases either fall to a default string or throw, as noted
 * on each method.
 */
namespace Vallavan.Graph;
using Vallavan.Syntax;
using Microsoft.FSharp.Core;

public static class NodePropertyValues
{   public static class SortDirection {
        internal const string Ascending = "ascending";
        internal const string Descending = "descending";
        /// <summary>
        /// The parameter uses the fully qualified enum name because, inside this class,
        /// SortDirection would resolve to the nested class itself. Any value that is not Ascending
        /// yields "descending".
        /// </summary>
        public static string toSemanticString(Vallavan.Syntax.SortDirection sd)
        {
            if (sd.IsAscending) return Ascending;
            return Descending;
        }
    }
    
    public static class CalcMethod {
        internal const string Average = "average";
        internal const string Count = "count";
        internal const string Exist = "exist";
        internal const string Lookup = "lookup";
        internal const string Max = "max";
        internal const string Min = "min";
        internal const string Sum = "sum";
        /// <summary>
        /// Six tags are matched explicitly. Every other tag, Sum included, falls to the default and
        /// yields "sum", so a CalcMethod case added later would also map to "sum".
        /// </summary>
        public static string toSemanticString(Vallavan.Syntax.CalcMethod cm) {
            switch (cm.Tag) {
            case Vallavan.Syntax.CalcMethod.Tags.Average:
                return Average;
            case Vallavan.Syntax.CalcMethod.Tags.Count:
                return Count;
            case Vallavan.Syntax.CalcMethod.Tags.Exist:
                return Exist;
            case Vallavan.Syntax.CalcMethod.Tags.Lookup:
                return Lookup;
            case Vallavan.Syntax.CalcMethod.Tags.Max:
                return Max;
            case Vallavan.Syntax.CalcMethod.Tags.Min:
                return Min;
            default:
                return Sum;
            }
        }
    }
    
    public static class CommitBehavior {
        internal const string Error = "error";
        internal const string Ignore = "ignore";
        /// <summary>
        /// Only Error is tested, so every other CommitBehavior value is written as "ignore".
        /// </summary>
        public static string toSemanticString(Vallavan.Graph.CommitBehavior cb) {
            if (cb.IsError) return Error;
            return Ignore;
        }
        /// <summary>
        /// Inverse of toSemanticString. string.Equals compares ordinally and case-sensitively, so
        /// "Error", " error" or null all throw instead of matching.
        /// </summary>
        public static Vallavan.Graph.CommitBehavior parse(string value) {
            if (string.Equals(value, Error)) return Vallavan.Graph.CommitBehavior.Error;
            else if (string.Equals(value, Ignore)) return Vallavan.Graph.CommitBehavior.Ignore;
            else {
                var message = $"Unknown commit behavior: {value}";
                throw new System.Exception(message);
            }
        }
    }
    
    public static class ProcedureKind {
        internal const string EventPublisher = "eventPublisher";
        internal const string EventSubscriber = "eventSubscriber";
        /// <summary>
        /// Anything that is not EventPublisher is written as "eventSubscriber".
        /// </summary>
        public static string toSemanticString(Vallavan.Graph.ProcedureKind kind) {
            if (kind.IsEventPublisher) return EventPublisher;
            return EventSubscriber;
        }
        /// <summary>
        /// Requires an exact ordinal match with one of the two constants; "EventPublisher" with a
        /// capital E, or null, throws with the value in the message.
        /// </summary>
        public static Vallavan.Graph.ProcedureKind parse(string value) {
            if (string.Equals(value, EventPublisher)) return Vallavan.Graph.ProcedureKind.EventPublisher;
            else if (string.Equals(value, EventSubscriber)) return Vallavan.Graph.ProcedureKind.EventSubscriber;
            else {
                var message = $"Unknown procedure kind: {value}";
                throw new System.Exception(message);
            }
        }
    }
    
    public static class ProcedureAccessModifier {
        internal const string Internal = "internal";
        internal const string Local = "local";
        internal const string Protected = "protected";

        /// <summary>
        /// Three scope tags map to strings. Any other tag, which the message names as global,
        /// throws, so callers must filter that scope out before calling.
        /// </summary>
        public static string toSemanticString(Vallavan.Syntax.ProcedureScope ps) {
            switch (ps.Tag) {
            case Vallavan.Syntax.ProcedureScope.Tags.Internal:
                return Internal;
            case Vallavan.Syntax.ProcedureScope.Tags.Local:
                return Local;
            case Vallavan.Syntax.ProcedureScope.Tags.Protected:
                return Protected;
            default:
                throw new System.Exception("Procedure scope global not represented in graph, do not use");
            }
        }
    }
    
    /// <summary>
    /// Holds only the protected string and has no conversion method.
    /// </summary>
    public static class VariableAccessModifier {
        internal const string Protected = "protected";
    }
    
    public static class ForDirection {
        internal const string To = "to";
        internal const string DownTo = "downTo";
        /// <summary>
        /// The switch lists both tags and has no discard arm, so any other tag value would raise
        /// SwitchExpressionException at run time.
        /// </summary>
        public static string toSemanticString(Vallavan.Syntax.ForDirection direction) =>
            direction.Tag switch {
                Vallavan.Syntax.ForDirection.Tags.To => To,
                Vallavan.Syntax.ForDirection.Tags.DownTo => DownTo
            };
    }

}
