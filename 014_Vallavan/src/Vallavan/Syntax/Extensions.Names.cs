using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>
    /// The names a node path step shows for its node (NodePath.Label), and the property readers and
    /// argument list the semantics and reports read from the syntax tree.
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>
        /// The header of a procedure: annotations, scope, name, parameters, return type and
        /// positions. Only the ProcedureDeclaration case has one; the empty and sequence cases
        /// fail with "Unexpected discriminator".
        /// </summary>
        public static Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, System.Collections.Immutable.ImmutableArray<Position>> ProcedureSignature(ProcedureDeclaration a)
        {
            if (a is ProcedureDeclaration._ProcedureDeclaration procedure)
            {
                return procedure.item.Item1;
            }
            throw new Exception($"Unexpected discriminator: {a}");
        }

        /// <summary>
        /// The name of a single property; ValueNone for the empty, sequence, null and trigger cases,
        /// which have none.
        /// </summary>
        /// <summary>The single parameters of a parameter list with how each is passed, in order.</summary>
        public static IEnumerable<ParameterDeclarationMeta> Meta(ParameterDeclaration parameters) => ParameterDeclarationMeta.OfParameters(parameters);

        /// <summary>The name a property is written with (Permissions in Permissions = ...).</summary>
        public static Identifier PropertyIdentifier(Property a) => a.PropertyName;

        public static FSharpValueOption<Identifier> PropertyName(Property a)
        {
            Identifier name = a.PropertyName;
            return name == null ? FSharpValueOption<Identifier>.ValueNone : FSharpValueOption<Identifier>.NewValueSome(name);
        }

        /// <summary>
        /// The field a CalcFormula calculates over: the last part of its qualified field name, so
        /// Sum("Cust. Ledger Entry".Amount) gives Amount.
        /// </summary>
        public static Identifier CalcFormulaName(CalcFormula a)
        {
            var identifiers = a.Field.Identifiers;
            return identifiers[identifiers.Length - 1];
        }

        /// <summary>Every kind of page control carries its own name.</summary>
        public static Identifier ControlName(ConcretePageControl a) => a switch
        {
            ConcretePageControl.LabelControl x => x.Name,
            ConcretePageControl.FieldControl x => x.Name,
            ConcretePageControl.ChartPartControl x => x.Name,
            ConcretePageControl.SystemPartControl x => x.Name,
            ConcretePageControl.PagePart x => x.Name,
            ConcretePageControl.UserControl x => x.Name,
            ConcretePageControl.PageGroupControl x => x.Name,
            _ => throw new Exception($"Unexpected discriminator: {a}"),
        };

        /// <summary>
        /// The control a page extension's change is anchored at: the anchor of addafter/addbefore
        /// and move, the control of modify.
        /// </summary>
        public static Identifier ControlChangeName(ConcreteControlChange a) => a switch
        {
            ConcreteControlChange.Add x => x.Item.Item2,
            ConcreteControlChange.Modify x => x.Item.Item1,
            ConcreteControlChange.Move x => x.Item.Item2,
            _ => throw new Exception($"Unexpected discriminator: {a}"),
        };

        /// <summary>Every kind of page action carries its own name.</summary>
        public static Identifier ActionName(ConcretePageAction a) => a switch
        {
            ConcretePageAction.RealPageAction x => x.Name,
            ConcretePageAction.ActionSeparator x => x.Name,
            ConcretePageAction.PageActionGroup x => x.Name,
            ConcretePageAction.ActionRef x => x.Name,
            ConcretePageAction.CustomAction x => x.Name,
            ConcretePageAction.SystemAction x => x.Name,
            ConcretePageAction.FileUploadAction x => x.Name,
            _ => throw new Exception($"Unexpected discriminator: {a}"),
        };

        /// <summary>
        /// The action a page extension's change is anchored at: the anchor searched for by add and
        /// move, the action of modify.
        /// </summary>
        public static Identifier ActionChangeName(ConcreteActionChange a) => a switch
        {
            ConcreteActionChange.Add x => x.Item.search,
            ConcreteActionChange.Modify x => x.Item.name,
            ConcreteActionChange.Move x => x.Item.search,
            _ => throw new Exception($"Unexpected discriminator: {a}"),
        };

        /// <summary>
        /// The view a views change is anchored at; None for an add or move written without an
        /// anchor (addfirst, addlast, movefirst, movelast).
        /// </summary>
        public static FSharpOption<Identifier> PageViewChangeName(ConcreteViewChange a) => a switch
        {
            ConcreteViewChange.Add x => x.anchor,
            ConcreteViewChange.Modify x => FSharpOption<Identifier>.Some(x.anchor),
            ConcreteViewChange.Move x => x.anchor,
            _ => throw new Exception($"Unexpected discriminator: {a}"),
        };

        /// <summary>The analysis view a change is anchored at; None as for PageViewChangeName.</summary>
        public static FSharpOption<Identifier> AnalysisViewChangeName(AnalysisViewChange a) => a switch
        {
            AnalysisViewChange.Add x => x.anchor,
            AnalysisViewChange.Modify x => FSharpOption<Identifier>.Some(x.anchor),
            AnalysisViewChange.Move x => x.anchor,
            _ => throw new Exception($"Unexpected discriminator: {a}"),
        };

        /// <summary>
        /// The object the named property refers to (SourceTable = Customer); None when the property
        /// is missing or holds no object reference.
        /// </summary>
        public static FSharpOption<ObjectReference> TryGetObjectReferenceProperty(Property properties, string name) =>
            properties.TryFind(name)?.Value is Property.ObjectReferenceProperty p ? FSharpOption<ObjectReference>.Some(p.item.Item2) : null;

        /// <summary>The arguments of a call, in order, as a list; an empty argument tree gives the empty list.</summary>
        public static FSharpList<Expression> Dims(Expression arguments) => ListModule.OfSeq(arguments.EnumerateArguments());
    }
}
