/*
 * Defines a run of nested NodePath subclasses, each of which wraps one Step<T> payload in a
 * readonly field and exposes it through an Item property. Each constructor is internal, so only
 * code in this assembly can create steps. Each constructor passes its own integer to the NodePath
 * base constructor, from 12 for ScopeStep up to 30 for ViewPropertyStep, with no two alike.
 * Several classes carry the same payload type, so the class itself and its base value are what
 * tell those steps apart.
 */
using System.Diagnostics;

namespace Vallavan.Semantics;

public abstract partial class NodePath
{
    public partial class TriggerStep : NodePath
    {
        /// <summary>
        /// Returns the item field, the same way every other step in this file exposes its payload.
        /// </summary>
        public Step<Vallavan.Syntax.Trigger> Item => item;
    }

    /// <summary>
    /// The debugger evaluates the member named inside the braces on each instance, and the compiler
    /// does not check that string, so renaming that member only breaks the debugger view.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ScopeStep : NodePath
    {
        /// <summary>
        /// The field is assigned only in the constructor, so the reference a step holds never
        /// changes after construction, though the Step it points to is not frozen by this.
        /// </summary>
        internal readonly Step<ScopeExpression> item;

        /// <summary>
        /// The value 12 is this class's fixed argument to the base constructor; a new step class
        /// needs a value not already used by another class.
        /// </summary>
        internal ScopeStep(Step<ScopeExpression> item) : base(12)
        {
            this.item = item;
        }

        public Step<ScopeExpression> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class IsAsStep : NodePath
    {
        internal readonly Step<IsAsExpression> item;

        internal IsAsStep(Step<IsAsExpression> item) : base(13)
        {
            this.item = item;
        }

        public Step<IsAsExpression> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class CallStep : NodePath
    {
        internal readonly Step<CallExpression> item;

        /// <summary>
        /// Passes 14, the value that marks a call step rather than a scope or is/as step.
        /// </summary>
        internal CallStep(Step<CallExpression> item) : base(14)
        {
            this.item = item;
        }

        public Step<CallExpression> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class FieldStep : NodePath
    {
        /// <summary>
        /// The payload is a reference-type System.Tuple whose members are read as Item1 (int),
        /// Item2 (Identifier) and Item3 (TypeDefinition), in that order.
        /// </summary>
        internal readonly Step<Tuple<int, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition>> item;

        /// <summary>
        /// Passes 15; callers must supply the whole three-part tuple inside the Step.
        /// </summary>
        internal FieldStep(Step<Tuple<int, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition>> item) : base(15)
        {
            this.item = item;
        }

        public Step<Tuple<int, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition>> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class SystemFieldStep : NodePath
    {
        internal readonly Step<Vallavan.Syntax.SystemField> item;

        internal SystemFieldStep(Step<Vallavan.Syntax.SystemField> item) : base(16)
        {
            this.item = item;
        }

        public Step<Vallavan.Syntax.SystemField> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class FieldModificationStep : NodePath
    {
        internal readonly Step<Vallavan.Syntax.Identifier> item;

        internal FieldModificationStep(Step<Vallavan.Syntax.Identifier> item) : base(17)
        {
            this.item = item;
        }

        public Step<Vallavan.Syntax.Identifier> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class KeyStep : NodePath
    {
        /// <summary>
        /// Two types share the name KeyStep: Vallavan.Semantics.KeyStep is a separate type, and the
        /// full qualification is what stops it resolving to this nested class.
        /// </summary>
        internal readonly Step<Vallavan.Semantics.KeyStep> item;

        /// <summary>
        /// Passes 18 to the base; the argument type is the namespace-level KeyStep named in the
        /// field's comment.
        /// </summary>
        internal KeyStep(Step<Vallavan.Semantics.KeyStep> item) : base(18)
        {
            this.item = item;
        }

        public Step<Vallavan.Semantics.KeyStep> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class FieldGroupStep : NodePath
    {
        /// <summary>
        /// Vallavan.Semantics.FieldGroupStep is the separate namespace-level type, not this nested
        /// class, and the qualification keeps the two apart.
        /// </summary>
        internal readonly Step<Vallavan.Semantics.FieldGroupStep> item;

        internal FieldGroupStep(Step<Vallavan.Semantics.FieldGroupStep> item) : base(19)
        {
            this.item = item;
        }

        public Step<Vallavan.Semantics.FieldGroupStep> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class FieldGroupModificationStep : NodePath
    {
        /// <summary>
        /// Also fully qualified, because a namespace-level FieldGroupModificationStep shares this
        /// nested class's name.
        /// </summary>
        internal readonly Step<Vallavan.Semantics.FieldGroupModificationStep> item;

        internal FieldGroupModificationStep(Step<Vallavan.Semantics.FieldGroupModificationStep> item) : base(20)
        {
            this.item = item;
        }

        public Step<Vallavan.Semantics.FieldGroupModificationStep> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class RootPropertyStep : NodePath
    {
        /// <summary>
        /// Step&lt;Property&gt; is also the payload of PropertyStep, LinkPropertyStep,
        /// ExpressionPropertyStep, PageFieldReferencePropertyStep, OrderByPropertyStep and
        /// ViewPropertyStep, so code that handles a path must test the step class, not the payload
        /// type.
        /// </summary>
        internal readonly Step<Vallavan.Syntax.Property> item;

        internal RootPropertyStep(Step<Vallavan.Syntax.Property> item) : base(21)
        {
            this.item = item;
        }

        public Step<Vallavan.Syntax.Property> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class PropertyStep : NodePath
    {
        internal readonly Step<Vallavan.Syntax.Property> item;

        /// <summary>
        /// Passes 22, so a PropertyStep stays distinct from a RootPropertyStep (21) even when both
        /// wrap the same kind of Property step.
        /// </summary>
        internal PropertyStep(Step<Vallavan.Syntax.Property> item) : base(22)
        {
            this.item = item;
        }

        public Step<Vallavan.Syntax.Property> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class LinkPropertyStep : NodePath
    {
        internal readonly Step<Vallavan.Syntax.Property> item;

        internal LinkPropertyStep(Step<Vallavan.Syntax.Property> item) : base(23)
        {
            // Passes 23; the payload matches PropertyStep's, and only this class and its value
            // differ.
            this.item = item;
        }

        public Step<Vallavan.Syntax.Property> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class CalcFormulaPropertyStep : NodePath
    {
        /// <summary>
        /// Vallavan.Semantics.CalcFormulaPropertyStep is a separate type from this nested class;
        /// the same holds for the enum and option literal steps below.
        /// </summary>
        internal readonly Step<Vallavan.Semantics.CalcFormulaPropertyStep> item;

        internal CalcFormulaPropertyStep(Step<Vallavan.Semantics.CalcFormulaPropertyStep> item) : base(24)
        {
            this.item = item;
        }

        public Step<Vallavan.Semantics.CalcFormulaPropertyStep> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ExpressionPropertyStep : NodePath
    {
        internal readonly Step<Vallavan.Syntax.Property> item;

        /// <summary>
        /// Passes 25, the value for expression properties among the Property-typed steps.
        /// </summary>
        internal ExpressionPropertyStep(Step<Vallavan.Syntax.Property> item) : base(25)
        {
            this.item = item;
        }

        public Step<Vallavan.Syntax.Property> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class EnumLiteralPropertyStep : NodePath
    {
        /// <summary>
        /// Holds the namespace-level EnumLiteralPropertyStep, as the field comment on
        /// CalcFormulaPropertyStep explains.
        /// </summary>
        internal readonly Step<Vallavan.Semantics.EnumLiteralPropertyStep> item;

        internal EnumLiteralPropertyStep(Step<Vallavan.Semantics.EnumLiteralPropertyStep> item) : base(26)
        {
            this.item = item;
        }

        public Step<Vallavan.Semantics.EnumLiteralPropertyStep> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class OptionLiteralPropertyStep : NodePath
    {
        internal readonly Step<Vallavan.Semantics.OptionLiteralPropertyStep> item;

        internal OptionLiteralPropertyStep(Step<Vallavan.Semantics.OptionLiteralPropertyStep> item) : base(27)
        {
            this.item = item;
        }

        public Step<Vallavan.Semantics.OptionLiteralPropertyStep> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class PageFieldReferencePropertyStep : NodePath
    {
        internal readonly Step<Vallavan.Syntax.Property> item;

        /// <summary>
        /// Passes 28; this is another Property-typed step told apart only by its class.
        /// </summary>
        internal PageFieldReferencePropertyStep(Step<Vallavan.Syntax.Property> item) : base(28)
        {
            this.item = item;
        }

        public Step<Vallavan.Syntax.Property> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class OrderByPropertyStep : NodePath
    {
        internal readonly Step<Vallavan.Syntax.Property> item;

        /// <summary>
        /// Passes 29, one below ViewPropertyStep's 30, the last value used here.
        /// </summary>
        internal OrderByPropertyStep(Step<Vallavan.Syntax.Property> item) : base(29)
        {
            this.item = item;
        }

        public Step<Vallavan.Syntax.Property> Item => item;
    }

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ViewPropertyStep : NodePath
    {
        internal readonly Step<Vallavan.Syntax.Property> item;

        /// <summary>
        /// Passes 30, the highest base value in this file, so a new step class added after it would
        /// need a value not in the range 12 to 30.
        /// </summary>
        internal ViewPropertyStep(Step<Vallavan.Syntax.Property> item) : base(30)
        {
            this.item = item;
        }

        public Step<Vallavan.Syntax.Property> Item => item;
    }
}
