/*
 * Defines a group of NodePath cases as nested subclasses. Each case holds exactly one Step<T> and
 * passes its own number to the NodePath base constructor; in this file the numbers run 31 through
 * 50, one per class. Only code inside the assembly can build a case, because every constructor is
 * internal. Other code reads the wrapped step back through an Item property. The field is
 * readonly, so a case keeps the step it was built with for its whole life.
 */
using System;
using System.Diagnostics;

namespace Vallavan.Semantics;
using Vallavan.Syntax;


public abstract partial class NodePath
{
    /// <summary>
    /// The debugger's one-line summary comes from evaluating a member named DebuggerDisplay on the
    /// instance, as the attribute's format string requests, so every case here shows the same way.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class FieldListPropertyStep : NodePath
    {
        /// <summary>
        /// Hidden from the debugger's variable view so the value is listed once, through Item,
        /// rather than twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Property> item;

        /// <summary>
        /// Stores the given step as is, without any check, and hands 31 to the base constructor as
        /// this case's number.
        /// </summary>
        internal FieldListPropertyStep(Step<Property> item) : base(31)
        {
            this.item = item;
        }

        /// <summary>
        /// Returns the stored step unchanged; there is no setter, so a case cannot be repointed
        /// after construction.
        /// </summary>
        public Step<Property> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class TableRelationStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<TableRelation> item;

        /// <summary>
        /// Takes 32, one above the previous case. The numbers in this file increase by one from
        /// class to class in declaration order.
        /// </summary>
        internal TableRelationStep(Step<TableRelation> item) : base(32)
        {
            this.item = item;
        }

        public Step<TableRelation> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ConditionStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Condition> item;

        /// <summary>
        /// Number 33; the wrapped type is the plain Condition type, so no global qualifier is
        /// needed here.
        /// </summary>
        internal ConditionStep(Step<Condition> item) : base(33)
        {
            this.item = item;
        }

        public Step<Condition> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class RequestPageStep : NodePath
    {
        /// <summary>
        /// The global:: prefix is required. Inside NodePath, the simple name RequestPageStep binds
        /// to this nested class. Without the prefix, the field would become a Step of the path case
        /// itself rather than of the Semantics type with the same name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<global::Vallavan.Semantics.RequestPageStep> item;

        /// <summary>
        /// Number 34; the constructor parameter repeats the global-qualified type for the same
        /// reason as the field.
        /// </summary>
        internal RequestPageStep(Step<global::Vallavan.Semantics.RequestPageStep> item) : base(34)
        {
            this.item = item;
        }

        public Step<global::Vallavan.Semantics.RequestPageStep> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ReportDataItemStep : NodePath
    {
        /// <summary>
        /// Same name clash as above: the qualifier selects the Semantics type, not the enclosing
        /// nested class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<global::Vallavan.Semantics.ReportDataItemStep> item;

        internal ReportDataItemStep(Step<global::Vallavan.Semantics.ReportDataItemStep> item) : base(35)
        {
            this.item = item;
        }

        public Step<global::Vallavan.Semantics.ReportDataItemStep> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ReportColumnStep : NodePath
    {
        /// <summary>
        /// Nine cases in this file wrap Step&lt;Syntax.Identifier&gt;: ReportColumn, ReportLayout,
        /// ReportLabel, ReportModifyElement, QueryFilter and the four XmlPort text and field cases.
        /// The payload type alone does not tell them apart; the class and its base number do.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 36, the first of the Identifier-based cases in this file.
        /// </summary>
        internal ReportColumnStep(Step<Syntax.Identifier> item) : base(36)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ReportLayoutStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 37; same payload as ReportColumnStep, distinguished only by class and number.
        /// </summary>
        internal ReportLayoutStep(Step<Syntax.Identifier> item) : base(37)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ReportLabelStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 38.
        /// </summary>
        internal ReportLabelStep(Step<Syntax.Identifier> item) : base(38)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ReportAddColumnsStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<global::Vallavan.Semantics.ReportAddColumnsStep> item;

        /// <summary>
        /// Number 39; the payload is the global-qualified Semantics type of the same name.
        /// </summary>
        internal ReportAddColumnsStep(Step<global::Vallavan.Semantics.ReportAddColumnsStep> item) : base(39)
        {
            this.item = item;
        }

        public Step<global::Vallavan.Semantics.ReportAddColumnsStep> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ReportAddDataItemsStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<global::Vallavan.Semantics.ReportAddDataItemsStep> item;

        /// <summary>
        /// Number 40.
        /// </summary>
        internal ReportAddDataItemsStep(Step<global::Vallavan.Semantics.ReportAddDataItemsStep> item) : base(40)
        {
            this.item = item;
        }

        public Step<global::Vallavan.Semantics.ReportAddDataItemsStep> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class ReportModifyElementStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 41, another Identifier-based case.
        /// </summary>
        internal ReportModifyElementStep(Step<Syntax.Identifier> item) : base(41)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class QueryDataItemStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<global::Vallavan.Semantics.QueryDataItemStep> item;

        /// <summary>
        /// Number 42; the qualifier again keeps the field from referring to the nested class
        /// itself.
        /// </summary>
        internal QueryDataItemStep(Step<global::Vallavan.Semantics.QueryDataItemStep> item) : base(42)
        {
            this.item = item;
        }

        public Step<global::Vallavan.Semantics.QueryDataItemStep> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class QueryColumnStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<global::Vallavan.Semantics.QueryColumnStep> item;

        /// <summary>
        /// Number 43.
        /// </summary>
        internal QueryColumnStep(Step<global::Vallavan.Semantics.QueryColumnStep> item) : base(43)
        {
            this.item = item;
        }

        public Step<global::Vallavan.Semantics.QueryColumnStep> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class QueryFilterStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 44; the only query case here that wraps an Identifier rather than a same-named
        /// Semantics type.
        /// </summary>
        internal QueryFilterStep(Step<Syntax.Identifier> item) : base(44)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class XmlPortTableElementStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<global::Vallavan.Semantics.XmlPortTableElementStep> item;

        /// <summary>
        /// Number 45.
        /// </summary>
        internal XmlPortTableElementStep(Step<global::Vallavan.Semantics.XmlPortTableElementStep> item) : base(45)
        {
            this.item = item;
        }

        public Step<global::Vallavan.Semantics.XmlPortTableElementStep> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class XmlPortTextElementStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 46. This and the next three XmlPort cases all wrap Identifier steps, so the
        /// numbers 46 to 49 are what separate them.
        /// </summary>
        internal XmlPortTextElementStep(Step<Syntax.Identifier> item) : base(46)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class XmlPortTextAttributeStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 47.
        /// </summary>
        internal XmlPortTextAttributeStep(Step<Syntax.Identifier> item) : base(47)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class XmlPortFieldElementStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 48.
        /// </summary>
        internal XmlPortFieldElementStep(Step<Syntax.Identifier> item) : base(48)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class XmlPortFieldAttributeStep : NodePath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<Syntax.Identifier> item;

        /// <summary>
        /// Number 49.
        /// </summary>
        internal XmlPortFieldAttributeStep(Step<Syntax.Identifier> item) : base(49)
        {
            this.item = item;
        }

        public Step<Syntax.Identifier> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public partial class PageControlStep : NodePath
    {
        /// <summary>
        /// As in the other cases, the global qualifier is needed because the simple name
        /// PageControlStep would bind to this nested class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Step<global::Vallavan.Semantics.PageControlStep> item;

        /// <summary>
        /// Number 50, the highest in this file. Like every case here, the constructor stores its
        /// step without checking it.
        /// </summary>
        internal PageControlStep(Step<global::Vallavan.Semantics.PageControlStep> item) : base(50)
        {
            this.item = item;
        }
    }
}
