/*
 * Classifies node labels by their numeric value, builds shared lookup tables for graph labels and
 * property names, and turns a CommitBehavior annotation into a CommitBehavior value. The label
 * helpers are plain switches over the label's integer value, so their answers depend only on how
 * NodeLabel and ObjectType are numbered. The tables are static readonly fields filled once by a
 * static constructor, which the runtime runs before the first access to any of them. The
 * annotation parser first pulls a text value out of one of two accepted argument shapes, and only
 * then matches that text, throwing on anything it cannot read.
 */
using System;
using System.Collections.Frozen;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Syntax;

#nullable disable

namespace Vallavan.Graph
{
    /// <summary>
    /// Groups three classifiers that callers use as tests on a NodeLabel; none of them keeps state,
    /// so they can be called in any order.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class NodeLabelActivePatterns
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static FSharpValueOption<ObjectType> TryGetObjectType(NodeLabel label)
        {
            // Labels 220 through 239 map in order onto ObjectType 1 through 20, so the result is
            // always the label value minus 219; for example, label 225 yields ObjectType 6.
            switch ((int)label)
            {
                default:
                    // Any label outside 220..239, including an undefined value cast to NodeLabel,
                    // yields ValueNone rather than throwing.
                    return FSharpValueOption<ObjectType>.ValueNone;
                case 220:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)1);
                case 221:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)2);
                case 222:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)3);
                case 223:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)4);
                case 224:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)5);
                case 225:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)6);
                case 226:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)7);
                case 227:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)8);
                case 228:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)9);
                case 229:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)10);
                case 230:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)11);
                case 231:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)12);
                case 232:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)13);
                case 233:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)14);
                case 234:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)15);
                case 235:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)16);
                case 236:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)17);
                case 237:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)18);
                case 238:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)19);
                case 239:
                    return FSharpValueOption<ObjectType>.NewValueSome((ObjectType)20);
            }
        }
        
        [global::System.Runtime.CompilerServices.SpecialName]
        public static bool IsFirstLabelRange(NodeLabel label)
        {
            // True only for the eight values 90 through 97 inclusive; 98 and 99 fall in neither
            // this range nor the one tested below.
            switch ((int)label)
            {
                default:
                    return false;
                case 90:
                case 91:
                case 92:
                case 93:
                case 94:
                case 95:
                case 96:
                case 97:
                    return true;
            }
        }
        
        [global::System.Runtime.CompilerServices.SpecialName]
        public static bool IsSecondLabelRange(NodeLabel label)
        {
            // True only for the eight values 100 through 107 inclusive, so no label can satisfy
            // both range tests.
            switch ((int)label)
            {
                default:
                    return false;
                case 100:
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                case 106:
                case 107:
                    return true;
            }
        }
    }
}

namespace GraphServerAsync
{
    /// <summary>
    /// Each index pairs one label or property-name enum type with the metadata that
    /// SemanticLiteralEnumeration.index builds for it.
    /// </summary>
    internal static class SemanticMetadataTables
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IndexedSemanticMetadata<NodeLabel> NodeLabelIndex;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IndexedSemanticMetadata<NodePropertyName> NodePropertyIndex;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IndexedSemanticMetadata<EdgeLabel> EdgeLabelIndex;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IndexedSemanticMetadata<EdgePropertyName> EdgePropertyIndex;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FrozenSet<EdgeLabel> SemanticEdgeLabels;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly EdgeLabel[] EdgeLabels;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;
        
        /// <summary>
        /// The runtime runs this once, before the first read of any field, so readers never see
        /// half-built tables; if it throws, every later access to the class fails with
        /// TypeInitializationException.
        /// </summary>
        static SemanticMetadataTables()
        {
            NodeLabelIndex = SemanticLiteralEnumeration.index<NodeLabel>();
            NodePropertyIndex = SemanticLiteralEnumeration.index<NodePropertyName>();
            EdgeLabelIndex = SemanticLiteralEnumeration.index<EdgeLabel>();
            EdgePropertyIndex = SemanticLiteralEnumeration.index<EdgePropertyName>();
            // Enum.GetValues returns every declared EdgeLabel as an array, ordered by underlying
            // value.
            EdgeLabels = Enum.GetValues<EdgeLabel>();
            // Keeps only the SuperEdgeLabels entries that pass ContainsSubtypeFilter and freezes
            // them into a set tuned for fast membership tests; passing null selects the default
            // equality comparer.
            SemanticEdgeLabels = SeqModule.Filter<EdgeLabel>(SemanticMeta.ContainsSubtypeFilter.Instance, SemanticMeta.SuperEdgeLabels).ToFrozenSet<EdgeLabel>(null);
        }
    }
}

namespace App.Comparison
{
    internal static class CommitBehaviorParser
    {
        /// <summary>
        /// Reads the annotation's argument as text and maps it, ignoring case, to Error or Ignore;
        /// every other outcome throws, so the paths shown never return None.
        /// </summary>
        internal static FSharpOption<CommitBehavior> ParseCommitBehavior(Annotation annotation, Unit unitVar)
        {
            Expression expression = annotation.Arguments;
            string value = null;
            bool recognized = false;
            switch (expression)
            {
                // A plain string argument supplies the first component of its tuple as the value.
                case Expression.String stringExpression:
                    value = stringExpression.Item.Item1;
                    recognized = true;
                    break;
                // A binary operation is accepted only when its operator code is 16 and its third
                // component is an identifier; that identifier's name becomes the value.
                case Expression.BinaryOp binaryOp when (int)binaryOp.Item.Item2 == 16 && binaryOp.Item.Item3 is Expression.Identifier identifier:
                    value = identifier.Item.Name;
                    recognized = true;
                    break;
            }
            
            if (!recognized)
            {
                string text = "Unexpected syntax for CommitBehavior annotation: ";
                object obj = annotation;
                string text2;
                // IFormattable is tried first so the message text does not depend on the current
                // culture; otherwise plain ToString is used, with null turned into an empty
                // string.
                if (obj is IFormattable formattable)
                {
                    text2 = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                else
                {
                    text2 = annotation.ToString() ?? "";
                }
                throw new Exception(text + text2);
            }
            
            // Matching is ordinal and case-insensitive, so "error", "ERROR" and "Error" all give
            // CommitBehavior.Error.
            if (string.Equals("Error", value, StringComparison.OrdinalIgnoreCase))
            {
                return FSharpOption<CommitBehavior>.Some(CommitBehavior.Error);
            }
            if (string.Equals("Ignore", value, StringComparison.OrdinalIgnoreCase))
            {
                return FSharpOption<CommitBehavior>.Some(CommitBehavior.Ignore);
            }
            // An argument of an accepted shape whose text is neither word, such as "Warn", ends
            // here with an exception instead of a None result.
            throw new Exception("Invalid CommitBehavior value: " + value);
        }
    }
}
