/*
 * Classifies DeclarationReference values by their union tag. enf gives a yes/no answer for each
 * tag, and it judges procedure references by the tag of their second item. enh checks the
 * procedure references that enf rejects for that reason and asks whether their annotation list
 * holds an event annotation. eni maps each tag to a FeatureApplicability, unwrapping external
 * references until it reaches an inner one, and enj reduces that result to a bool. The functions
 * share no state.
 */
namespace Vallavan.Semantics
{
    using System;
    using System.Collections.Immutable;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;

    /// <summary>Additional functions over DeclarationReference</summary>
    [global::Microsoft.FSharp.Core.AutoOpen]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Typex_DeclarationReference
    {
        /// <summary>
        /// Returns false for the first tag group, throws for a small set, and returns true for
        /// every tag listed in neither.
        /// </summary>
        public static bool enf(DeclarationReference a)
        {
            switch (a.Tag)
            {
                case 0: case 1: case 2: case 3: case 6: case 9: case 12: case 13: case 14:
                case 17: case 22: case 23: case 25: case 26: case 28: case 30: case 34:
                case 35: case 36: case 37: case 38: case 39: case 42: case 43: case 44:
                case 45: case 46: case 49:
                    return false;

                // A procedure reference counts only when the tag of its second item is nonzero,
                // which is the exact opposite of the condition enh tests.
                case 5:
                {
                    var x = (DeclarationReference.ProcedureDeclarationReference)a;
                    return x.item.Item2.Tag != 0;
                }

                // These tags are rejected here, so the call fails with an Exception whose message
                // includes the value.
                case 16: case 51: case 53: case 54:
                    throw new Exception("Unexpected Discriminator: " + a);

                default:
                    return true;
            }
        }

        /// <summary>Is Event Occurrence Statement</summary>
        public static bool enh(DeclarationReference a)
        {
            if (a.Tag == 5)
            {
                var x = (DeclarationReference.ProcedureDeclarationReference)a;
                // Only a procedure reference whose second item has tag 0 gets its annotations
                // read; every other reference returns false.
                if (x.item.Item2.Tag == 0)
                    return HasEventAnnotation(x.item.Item1);
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>Is Applicable SearchMatrix</summary>
        [Obsolete("Use SearchMatrix")]
        public static FeatureApplicability eni(DeclarationReference a)
        {
            // The loop lets external references be unwrapped in place instead of by recursion;
            // every other branch returns.
            while (true)
            {
                switch (a.Tag)
                {
                    case 0: case 1: case 2: case 5: case 7: case 8: case 10: case 11: case 15:
                    case 19: case 20: case 21: case 22: case 24: case 25: case 27: case 29:
                    case 32: case 33: case 39: case 40: case 41: case 47: case 48: case 50:
                    case 52:
                        return FeatureApplicability.Applicable;

                    case 3: case 4: case 6: case 9: case 12: case 13: case 14: case 16: case 17:
                    case 23: case 26: case 28: case 30: case 31: case 34: case 35: case 36:
                    case 37: case 38: case 42: case 43: case 44: case 45: case 46: case 49:
                    case 53: case 54:
                        return FeatureApplicability.NotApplicable;

                    case 18:
                    {
                        var x = (DeclarationReference.TriggerDeclarationReference)a;
                        var trigger = x.item1;
                        // Only an _OtherTrigger yields NotApplicable; an _OnRunTrigger or any
                        // other trigger kind is Applicable.
                        if (trigger is TriggerType._OnRunTrigger ||
                            !(trigger is TriggerType._OtherTrigger))
                            return FeatureApplicability.Applicable;
                        else
                            return FeatureApplicability.NotApplicable;
                    }

                    case 51:
                    // Tag 51 and any tag not listed above are cast to ExternalReference, and the
                    // wrapped reference in item2 replaces a for the next pass, so a chain of
                    // external references is followed inward.
                    default:
                        a = ((DeclarationReference.ExternalReference)a).item2;
                        break;
                }
            }
        }

        /// <summary>Is Applicable SearchMatrix</summary>
        [Obsolete("Use SearchMatrix")]
        public static bool enj(DeclarationReference a)
        {
            // Uses F# generic equality, so the result is true exactly when eni yields Applicable.
            return eni(a).Equals(FeatureApplicability.Applicable,
                LanguagePrimitives.GenericEqualityComparer);
        }

        internal static bool IsEventAnnotationName(string name)
        {
            // Comparisons are ordinal and case-sensitive, so a null name matches none of them.
            return string.Equals(name, "IntegrationEvent") ||
                   string.Equals(name, "BusinessEvent") ||
                   string.Equals(name, "InternalEvent");
        }

        internal static bool HasEventAnnotation(FSharpList<Vallavan.Syntax.Annotation> list)
        {
            // An empty F# list has a null tail, so the loop visits each cons cell once and an
            // empty list returns false.
            while (list.TailOrNull is not null)
            {
                var a = list;
                var b = a.TailOrNull;
                var c = a.HeadOrDefault;

                if (IsEventAnnotationName(c.Identifier.Name))
                    return true;

                // Move on to the rest of the list; the first matching annotation has already ended
                // the scan.
                list = b;
            }

            return false;
        }
    }
}
