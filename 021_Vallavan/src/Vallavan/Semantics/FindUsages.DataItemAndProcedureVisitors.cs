/*
 * Callbacks for a syntax fold that collect the places where one source object's declarations and
 * expressions refer to a single target object symbol. Every class keeps the same options, shared
 * results list, source object reference and target symbol, and some also keep the target object
 * type. Where a visitor checks a match itself, it passes an object reference to
 * options.eaq.TryObjectSymbol along with ctx.ObjectSymbol, compares the value returned with
 * targetSymbol, and appends an ExternalReferenceLink to results. Visitors that take six arguments
 * come in pairs: the first captures five arguments and returns the second, which does the work
 * once it gets the position array. Other cases are handed to the static helpers dzk, dzm, dzn,
 * dzp, dzq, dzr and dzs.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.OptimizedClosures;

namespace Vallavan.Semantics {
  public static partial class FindUsages {
    /// <summary>
    /// First stage of a curried callback for report data items. Invoke only captures its five
    /// arguments, together with this instance's four fields, into a new bqx and returns it. No
    /// lookup happens until the fold applies that bqx to the position array.
    /// </summary>
    internal sealed class bqw : FSharpFunc<NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, Unit>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit>> {
      /// <summary>
      /// Supplies eaq, which is used both to look up the table reference's symbol and to build the
      /// declaration references of each recorded link.
      /// </summary>
      public FindUsageOptions options;

      /// <summary>
      /// The list is shared with the caller and with the bqx this creates. The code here only
      /// appends to it, so it gathers every match in fold order and keeps duplicates.
      /// </summary>
      public List<Link> results;

      /// <summary>
      /// Becomes the first argument of LinkInfo.Create, so each link is tied to the object being
      /// searched rather than to the target.
      /// </summary>
      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      /// <summary>
      /// A match needs TryObjectSymbol to return Some with exactly this value; a None result never
      /// matches.
      /// </summary>
      public int targetSymbol;
      internal bqw(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, int targetSymbol) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
      }
      /// <summary>
      /// Passes this instance as the builder, and copies the four search fields into the second
      /// stage so that it can run without reading back through the builder.
      /// </summary>
      public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit> Invoke(NodePath ctx, Vallavan.Syntax.Identifier id, Vallavan.Syntax.ObjectReference tableRef, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, Unit> rdieacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, Unit> pacc) => new bqx(options, results, sourceObjectRef, targetSymbol, this, ctx, id, tableRef, rdieacc, pacc);
    }
    /// <summary>
    /// Second stage of the data-item callback. It keeps every value bqw captured and does the
    /// lookup when it receives the positions.
    /// </summary>
    internal sealed class bqx : FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      public int targetSymbol;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public bqw builder;

      public NodePath ctx;

      public Vallavan.Syntax.Identifier id;

      public Vallavan.Syntax.ObjectReference tableRef;

      public Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, Unit> rdieacc;

      public Vallavan.Folder.Folded<Vallavan.Syntax.Property, Unit> pacc;
      internal bqx(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, int targetSymbol, bqw _builder_, NodePath ctx, Vallavan.Syntax.Identifier id, Vallavan.Syntax.ObjectReference tableRef, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, Unit> rdieacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, Unit> pacc) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
        this.builder = _builder_;
        this.ctx = ctx;
        this.id = id;
        this.tableRef = tableRef;
        this.rdieacc = rdieacc;
        this.pacc = pacc;
      }
      /// <summary>
      /// Looks up the data item's table reference against the object symbol of the current node
      /// path. On a match, it records a ReportDataItemLink for the data item's identifier;
      /// otherwise it leaves results unchanged.
      /// </summary>
      public override Unit Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
        var __result__ = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, tableRef);
        if (__result__.IsSome && __result__.Value == targetSymbol) {
          // The two trailing arguments are null, and the LinkInfo built here is only a template:
          // it is rebuilt on the next line before it is stored.
          LinkInfo info = LinkInfo.Create(sourceObjectRef, Link.NewReportDataItemLink(id), null, null);
          // Copies every field of the template except the third, which is replaced by the
          // declaration references of the node path, computed with the same eaq. The rebuilt
          // LinkInfo is then wrapped as an external reference.
          results.Add(Link.NewExternalReferenceLink(new LinkInfo(info.cng, info.cnh, ctx.DeclarationReferences(options.eaq), info.cnj, info.cnk, info.cnl, info.cnm, info.cnn, info.cno)));
        }
        // F# represents unit as null, so default is the unit value the fold expects; the fold
        // accumulator carries nothing.
        return default;
      }
    }
    internal sealed partial class bqy : FSharpFunc<NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, Unit>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit>> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      public int targetSymbol;
      internal bqy(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, int targetSymbol) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
      }
    }
    /// <summary>
    /// Visitor for binary expressions. Only MemberAccess, ScopeAccess, Is and As are examined; any
    /// other operator falls through the switch, returns unit and adds nothing.
    /// </summary>
    internal sealed class bqv : FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, Unit>, Vallavan.Syntax.BinaryOperator, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, Unit>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      public int targetSymbol;
      internal bqv(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, int targetSymbol) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
      }
      public override Unit Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, Unit> e1acc, Vallavan.Syntax.BinaryOperator op, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, Unit> e2acc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
        // Only the left operand's source is read up front; the right operand is read inside the
        // ScopeAccess and Is/As branches.
        Vallavan.Syntax.Expression e1 = e1acc.Source;
        switch (op) {
          case Vallavan.Syntax.BinaryOperator.MemberAccess: {
            // Tag 2 is the Identifier case, which the cast in the ScopeAccess branch also relies
            // on. Member access whose left side is a plain name is handed to dzn with that left
            // expression; any other left side is skipped.
            if (e1.Tag == 2)
              FindUsages.dzn(options, results, sourceObjectRef, targetSymbol, ctx, e1, null);
            break;
          }
          case Vallavan.Syntax.BinaryOperator.ScopeAccess: {
            if (e1.Tag == 2) {
              // The Tag check just above ensures this cast matches the Identifier case.
              Vallavan.Syntax.Identifier function = ((Vallavan.Syntax.Expression.Identifier)(object)e1).Item;
              // An F# option None is null. A left-hand name for which TryObjectDataType returns no
              // data type therefore ends the ScopeAccess case with nothing recorded.
              var __result__ = Vallavan.Syntax.BuiltInFunction.TryObjectDataType(function);
              if (__result__ != null) {
                Vallavan.Syntax.DataType ti = __result__.Value;
                Vallavan.Syntax.Expression e2 = e2acc.Source;
                // The right operand is passed on only when it has tag 13 or is a name; other
                // right-hand shapes are ignored.
                if (e2.Tag == 13) {
                  // dzp receives the left-hand identifier, the data type found for it and the
                  // whole right-hand expression.
                  FindUsages.dzp(options, results, sourceObjectRef, targetSymbol, ctx, function, ti, e2, null);
                }
                // Type::Name (Codeunit::"Post Visit", Database::Visit): the name the scope's qualifiers give, of the type's objects.
                else if (e2 is Vallavan.Syntax.Expression.Identifier) {
                  // Unlike the tag 13 branch, dzm gets the whole option rather than the unwrapped
                  // data type, and it does not get the right operand.
                  FindUsages.dzm(options, results, sourceObjectRef, targetSymbol, ctx, __result__, null);
                }
              }
            }
            break;
          }
          case Vallavan.Syntax.BinaryOperator.Is:
          case Vallavan.Syntax.BinaryOperator.As: {
            // For x is A.B, the right operand's dotted name is split into the identifiers A and B,
            // which are joined into a qualified name.
            var identifiers = Vallavan.Syntax.Extensions.DottedNameIdentifiers(e2acc.Source);
            Vallavan.Syntax.QualifiedName qn = new Vallavan.Syntax.QualifiedName(System.Collections.Immutable.ImmutableArray.CreateRange(identifiers));
            Vallavan.Syntax.Reference reference = Vallavan.Syntax.Reference.NewNameReference(qn);
            // The name is always looked up as an Interface reference, whatever targetObjectType
            // is, because Is and As are checked against interfaces here.
            Vallavan.Syntax.ObjectReference reference2 = Vallavan.Syntax.Typex_ObjectReference.FromTypeAndReference(Vallavan.Syntax.ObjectType.Interface, reference);
            var oSymbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, reference2);
            if (oSymbol.IsSome && oSymbol.Value == targetSymbol) {
              // The link points at the final identifier. For A.B, Identifiers.Length is 2, so
              // index 1 gives B.
              Vallavan.Syntax.Identifier last = qn.Identifiers[qn.Identifiers.Length - 1];
              Vallavan.Syntax.Position position = last.Position;
              // The start index of that identifier's position becomes the value of the
              // CodeLineLink created below.
              int line = position.StartIndex;
              LinkInfo info = LinkInfo.Create(sourceObjectRef, Link.NewCodeLineLink(line), null, null);
              results.Add(Link.NewExternalReferenceLink(new LinkInfo(info.cng, info.cnh, ctx.DeclarationReferences(options.eaq), info.cnj, info.cnk, info.cnl, info.cnm, info.cnn, info.cno)));
            }
            break;
          }
        }
        return default;
      }
    }
    /// <summary>
    /// Visitor for parameter declarations that checks each parameter's type. An object-typed
    /// parameter is matched by looking up its symbol. Otherwise, a .NET type name is passed to dzk
    /// together with the target type and symbol. Either way, a match records a ParameterLink for
    /// the parameter's identifier, and a type that is neither kind records nothing.
    /// </summary>
    internal sealed class ParameterTypeVisitor : FSharpFunc<NodePath, Vallavan.Syntax.ParameterEvaluation, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, Unit>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      /// <summary>
      /// Read only on the .NET type-name path, where it is passed to dzk.
      /// </summary>
      public Vallavan.Syntax.ObjectType targetObjectType;

      public int targetSymbol;
      internal ParameterTypeVisitor(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, Vallavan.Syntax.ObjectType targetObjectType, int targetSymbol) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetObjectType = targetObjectType;
        this.targetSymbol = targetSymbol;
      }
      public override Unit Invoke(NodePath ctx, Vallavan.Syntax.ParameterEvaluation pe, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, Unit> tdacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
        var __match__ = tdacc.Source;
        // Null means None, meaning the type definition carries no object reference, so control
        // goes to the .NET name check.
        var __result__ = Vallavan.Syntax.Extensions.TryGetObjectReference(__match__);
        if (__result__ != null) {
          // The reference is looked up in the context of the object that encloses the parameter,
          // given by ctx.ObjectSymbol.
          var oSymbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, __result__.Value);
          if (oSymbol.IsSome && oSymbol.Value == targetSymbol) {
            LinkInfo info = LinkInfo.Create(sourceObjectRef, Link.NewParameterLink(id), null, null);
            results.Add(Link.NewExternalReferenceLink(new LinkInfo(info.cng, info.cnh, ctx.DeclarationReferences(options.eaq), info.cnj, info.cnk, info.cnl, info.cnm, info.cnn, info.cno)));
          }
        }
        else {
          var __result2__ = Vallavan.Syntax.Extensions.TryGetDotNetTypeName(__match__);
          // Short-circuit evaluation ensures dzk is called only when a .NET type name was found; a
          // link is added only when dzk returns true.
          if (__result2__ != null && FindUsages.dzk(options, targetObjectType, targetSymbol, ctx, __result2__.Value)) {
            LinkInfo info = LinkInfo.Create(sourceObjectRef, Link.NewParameterLink(id), null, null);
            results.Add(Link.NewExternalReferenceLink(new LinkInfo(info.cng, info.cnh, ctx.DeclarationReferences(options.eaq), info.cnj, info.cnk, info.cnl, info.cnm, info.cnn, info.cno)));
          }
        }
        return default;
      }
    }
    /// <summary>
    /// Curried visitor for procedure declarations. The name and parameters are captured here and
    /// the return type is handled by bqu; parameters themselves are reported by ParameterTypeVisitor, not by this
    /// visitor.
    /// </summary>
    internal sealed class bqt : FSharpFunc<NodePath, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, Unit>, Vallavan.Syntax.ProcedureScope, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, Unit>, FSharpFunc<Vallavan.Folder.Folded<FSharpOption<Vallavan.Syntax.ReturnType>, Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit>>> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      public Vallavan.Syntax.ObjectType targetObjectType;

      public int targetSymbol;
      internal bqt(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, Vallavan.Syntax.ObjectType targetObjectType, int targetSymbol) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetObjectType = targetObjectType;
        this.targetSymbol = targetSymbol;
      }
      /// <summary>
      /// Captures the annotations, procedure scope, name and folded parameters into a bqu. That bqu
      /// is itself a two-argument function, taking the folded return type and then the positions.
      /// </summary>
      public override FSharpFunc<Vallavan.Folder.Folded<FSharpOption<Vallavan.Syntax.ReturnType>, Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit>> Invoke(NodePath ctx, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, Unit> annos, Vallavan.Syntax.ProcedureScope ps, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, Unit> pdacc) => new bqu(options, results, sourceObjectRef, targetObjectType, targetSymbol, this, ctx, annos, ps, id, pdacc);
    }
    /// <summary>
    /// Second stage of the procedure callback. Its Invoke deals only with the return type; every
    /// other captured value except ctx and id is only stored.
    /// </summary>
    internal sealed class bqu : FSharpFunc<Vallavan.Folder.Folded<FSharpOption<Vallavan.Syntax.ReturnType>, Unit>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      public Vallavan.Syntax.ObjectType targetObjectType;

      public int targetSymbol;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public bqt builder;

      public NodePath ctx;

      public Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, Unit> annos;

      public Vallavan.Syntax.ProcedureScope ps;

      public Vallavan.Syntax.Identifier id;

      public Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, Unit> pdacc;
      internal bqu(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, Vallavan.Syntax.ObjectType targetObjectType, int targetSymbol, bqt _builder_, NodePath ctx, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, Unit> annos, Vallavan.Syntax.ProcedureScope ps, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, Unit> pdacc) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetObjectType = targetObjectType;
        this.targetSymbol = targetSymbol;
        this.builder = _builder_;
        this.ctx = ctx;
        this.annos = annos;
        this.ps = ps;
        this.id = id;
        this.pdacc = pdacc;
      }
      public override Unit Invoke(Vallavan.Folder.Folded<FSharpOption<Vallavan.Syntax.ReturnType>, Unit> rtoacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
        var __match__ = rtoacc.Source;
        // A procedure with no return type has a None (null) option, so nothing is checked.
        // Otherwise dzq receives the procedure's identifier and the return-type value taken from
        // the option.
        if (__match__ != null) {
          FindUsages.dzq(options, results, sourceObjectRef, targetObjectType, targetSymbol, ctx, id, __match__, null);
        }
        return default;
      }
    }
    /// <summary>
    /// First stage of a curried callback for variable declarations. Invoke captures the context,
    /// annotations, name, folded type definition and variable scope into a bqr, and the search runs
    /// when that bqr is applied to the positions.
    /// </summary>
    internal sealed class bqq : FSharpFunc<NodePath, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, Unit>, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, Unit>, Vallavan.Syntax.VariableScope, FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit>> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      public Vallavan.Syntax.ObjectType targetObjectType;

      public int targetSymbol;
      internal bqq(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, Vallavan.Syntax.ObjectType targetObjectType, int targetSymbol) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetObjectType = targetObjectType;
        this.targetSymbol = targetSymbol;
      }
      public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit> Invoke(NodePath ctx, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, Unit> annos, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, Unit> tdacc, Vallavan.Syntax.VariableScope globl) => new bqr(options, results, sourceObjectRef, targetObjectType, targetSymbol, this, ctx, annos, id, tdacc, globl);
    }
    /// <summary>
    /// Second stage of the variable callback. It checks the variable's declared type in the same
    /// two ways as ParameterTypeVisitor, but records a VariableLink instead of a ParameterLink.
    /// </summary>
    internal sealed class bqr : FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      public Vallavan.Syntax.ObjectType targetObjectType;

      public int targetSymbol;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public bqq builder;

      public NodePath ctx;

      public Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, Unit> annos;

      public Vallavan.Syntax.Identifier id;

      public Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, Unit> tdacc;

      public Vallavan.Syntax.VariableScope globl;
      internal bqr(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, Vallavan.Syntax.ObjectType targetObjectType, int targetSymbol, bqq _builder_, NodePath ctx, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, Unit> annos, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, Unit> tdacc, Vallavan.Syntax.VariableScope globl) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetObjectType = targetObjectType;
        this.targetSymbol = targetSymbol;
        this.builder = _builder_;
        this.ctx = ctx;
        this.annos = annos;
        this.id = id;
        this.tdacc = tdacc;
        this.globl = globl;
      }
      /// <summary>
      /// The object reference path is tried first, and the .NET name path is tried only when the
      /// type definition has no object reference. A type that matches neither path adds no link.
      /// </summary>
      public override Unit Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
        var __match__ = tdacc.Source;
        var __result__ = Vallavan.Syntax.Extensions.TryGetObjectReference(__match__);
        if (__result__ != null) {
          var objRef = __result__.Value;
          {
            var oSymbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, objRef);
            if (oSymbol.IsSome && oSymbol.Value == targetSymbol) {
              LinkInfo info = LinkInfo.Create(sourceObjectRef, Link.NewVariableLink(id), null, null);
              results.Add(Link.NewExternalReferenceLink(new LinkInfo(info.cng, info.cnh, ctx.DeclarationReferences(options.eaq), info.cnj, info.cnk, info.cnl, info.cnm, info.cnn, info.cno)));
            }
          }
        }
        else {
          var __result2__ = Vallavan.Syntax.Extensions.TryGetDotNetTypeName(__match__);
          if (__result2__ != null) {
            Vallavan.Syntax.QualifiedName qn = __result2__.Value;
            // The qualified .NET name is passed to dzk together with the target type, and the link
            // is added only if dzk returns true.
            if (FindUsages.dzk(options, targetObjectType, targetSymbol, ctx, qn)) {
              LinkInfo info = LinkInfo.Create(sourceObjectRef, Link.NewVariableLink(id), null, null);
              results.Add(Link.NewExternalReferenceLink(new LinkInfo(info.cng, info.cnh, ctx.DeclarationReferences(options.eaq), info.cnj, info.cnk, info.cnl, info.cnm, info.cnn, info.cno)));
            }
          }
        }
        return default;
      }
    }
    /// <summary>
    /// Visitor for properties that carry a list of qualified-name pairs. What it does with them
    /// depends only on the kind of the target object.
    /// </summary>
    internal sealed class bqp : FSharpFunc<NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, FSharpList<Vallavan.Syntax.QualifiedNameEqualsQualifiedName>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, Unit> {
      public FindUsageOptions options;

      public List<Link> results;

      public Vallavan.Workspace.QualifiedObjectReference sourceObjectRef;

      public Vallavan.Syntax.ObjectType targetObjectType;

      public int targetSymbol;
      internal bqp(FindUsageOptions options, List<Link> results, Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, Vallavan.Syntax.ObjectType targetObjectType, int targetSymbol) {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetObjectType = targetObjectType;
        this.targetSymbol = targetSymbol;
      }
      /// <summary>
      /// The property node and positions are accepted but not consulted. The property's identifier
      /// and its list of name pairs are what the helpers receive.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier id, FSharpList<Vallavan.Syntax.QualifiedNameEqualsQualifiedName> implementations, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
        var __match__ = targetObjectType;
        // An Interface target goes to dzr and a Codeunit target goes to dzs, each with the same
        // identifier and pair list. For every other object type the switch does nothing and no
        // link is added.
        switch (__match__) {
          case Vallavan.Syntax.ObjectType.Interface: {
            FindUsages.dzr(options, results, sourceObjectRef, targetSymbol, ctx, id, implementations, null);
            break;
          }
          case Vallavan.Syntax.ObjectType.Codeunit: {
            FindUsages.dzs(options, results, sourceObjectRef, targetSymbol, ctx, id, implementations, null);
            break;
          }
        }
        return default;
      }
    }
  }
}
