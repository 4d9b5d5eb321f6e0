/*
 * Holds the callbacks a find-usages search runs on visited syntax nodes. Each one is an F#
 * function object whose Invoke receives a NodePath plus parts of one node. Each handler keeps the
 * search settings in public fields set by its constructor: options, a target declaration or
 * integer target symbol, the source object reference and a shared List<Link>. Invoke checks its
 * node against that target and, on a match, appends a Link to the list, either itself or through a
 * FindUsages helper. Three stateless classes only pass a folded result through or return null, and
 * each exposes a static Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Vallavan.Index;
using Vallavan.Semantics;

namespace Vallavan.Semantics
{
  public static partial class FindUsages
  {
    internal sealed partial class PropertyResultPassThrough : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
    {
      /// <summary>
      /// Context, name and positions are ignored: the property's folded Result is returned
      /// unchanged, so this step adds nothing of its own.
      /// </summary>
      public override Unit Invoke(NodePath ctx, string name, Folded<Property, Unit> pracc, ImmutableArray<Position> p)
      {
        return pracc.Result;
      }
      /// <summary>
      /// The class has no fields, so one shared instance can serve every call.
      /// </summary>
      internal static readonly FindUsages.PropertyResultPassThrough Instance = new PropertyResultPassThrough();
    }

    [System.Serializable]
    internal sealed class DotNetAssemblyNoOp : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Property, Unit>, Folded<DotNetAssembly, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal DotNetAssemblyNoOp() { }

      /// <summary>
      /// Every argument is ignored and null, the F# Unit value, is returned, so assembly nodes
      /// never add usages here.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<Vallavan.Syntax.Property, Unit> pacc, Folded<DotNetAssembly, Unit> dnaacc)
      {
        return null;
      }
      internal static readonly FindUsages.DotNetAssemblyNoOp Instance = new DotNetAssemblyNoOp();
    }

    [System.Serializable]
    internal sealed class PropertyAssemblyResultPassThrough : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Tuple<Vallavan.Syntax.Property, DotNetAssembly>, Unit>, ImmutableArray<Position>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal PropertyAssemblyResultPassThrough() { }

      /// <summary>
      /// Same pass-through as for properties, but for a folded (Property, DotNetAssembly) pair:
      /// bacc.Result is returned as is.
      /// </summary>
      public override Unit Invoke(NodePath ctx, string name, Folded<Tuple<Vallavan.Syntax.Property, DotNetAssembly>, Unit> bacc, ImmutableArray<Position> p)
      {
        return bacc.Result;
      }
      internal static readonly FindUsages.PropertyAssemblyResultPassThrough Instance = new PropertyAssemblyResultPassThrough();
    }

    [System.Serializable]
    internal sealed class IdentifierUsageHandler : OptimizedClosures.FSharpFunc<NodePath, Identifier, Unit>
    {
      /// <summary>
      /// These fields are copied in once by the constructor and read on every Invoke, so one
      /// instance serves one search; results is the caller's list and is appended to, never
      /// replaced.
      /// </summary>
      public FindUsages.FindUsageOptions options;
      public bool isQueryObject;
      public DeclarationReference targetDeclRef;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;
      public bool isDotNetUsages;
      public string targetLinkName;

      [System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierUsageHandler(FindUsages.FindUsageOptions options, bool isQueryObject, DeclarationReference targetDeclRef, List<Link> results, QualifiedObjectReference sourceObjectRef, bool isDotNetUsages, string targetLinkName)
      {
        this.options = options;
        this.isQueryObject = isQueryObject;
        this.targetDeclRef = targetDeclRef;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.isDotNetUsages = isDotNetUsages;
        this.targetLinkName = targetLinkName;
      }

      /// <summary>
      /// Each visited identifier is handed to AddUsageWhenResolved with null in the last slot,
      /// which is F# None for the option. All resolving and matching happen there.
      /// </summary>
      public override Unit Invoke(NodePath nodePath, Identifier usage)
      {
        FindUsages.AddUsageWhenResolved(options, isQueryObject, targetDeclRef, results, sourceObjectRef, isDotNetUsages, targetLinkName, nodePath, usage, null);
        return null;
      }
    }

    [System.Serializable]
    internal sealed class ExpressionUsageHandler : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Vallavan.Syntax.Expression, Unit>, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public bool isQueryObject;
      public DeclarationReference targetDeclRef;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;
      public bool isDotNetUsages;
      public string targetLinkName;
      /// <summary>
      /// isFieldSearch switches Invoke between checking only two built-in calls and the general
      /// path that passes the call expression on.
      /// </summary>
      public bool isFieldSearch;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ExpressionUsageHandler(FindUsages.FindUsageOptions options, bool isQueryObject, DeclarationReference targetDeclRef, List<Link> results, QualifiedObjectReference sourceObjectRef, bool isDotNetUsages, string targetLinkName, bool isFieldSearch)
      {
        this.options = options;
        this.isQueryObject = isQueryObject;
        this.targetDeclRef = targetDeclRef;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.isDotNetUsages = isDotNetUsages;
        this.targetLinkName = targetLinkName;
        this.isFieldSearch = isFieldSearch;
      }

      /// <summary>
      /// Receives a called identifier, the folded call expression and positions; positions are
      /// unused.
      /// </summary>
      public override Unit Invoke(NodePath nodePath, Identifier proc, Folded<Vallavan.Syntax.Expression, Unit> eacc, ImmutableArray<Position> p)
      {
        // In field-search mode only TRANSFERFIELDS and CLEAR calls are examined. Any other name
        // returns without adding a link, and AddUsageWhenResolved is not reached in this mode.
        if (isFieldSearch)
        {
          var procName = proc.Name;
          // The case-insensitive name test is only a cheap filter. The declaration lookup below
          // must confirm that the identifier really resolves to the built-in before dzf is called.
          if (string.Equals("TRANSFERFIELDS", procName, StringComparison.OrdinalIgnoreCase))
          {
            var expr = SemanticAnalysis.DeclarationOfIdentifier(nodePath, proc, options.eaq);
            // && short-circuits, so the cast runs only when Tag is 15. A null item2 is None, so a
            // built-in with no scope falls through to the final return without adding a link.
            if (expr.Tag == 15 && (object)((DeclarationReference.BuiltInFunctionDeclarationReference)expr).item2 != null)
            {
              var expr2 = (DeclarationReference.BuiltInFunctionDeclarationReference)expr;
              if (string.Equals(expr2.item1.Name, "TRANSFERFIELDS", StringComparison.OrdinalIgnoreCase))
              {
                // The scope option has been checked just above, so reading Value here is safe. The
                // scope goes to dzf together with the fold accumulator eacc.
                var scope = expr2.item2.Value;
                FindUsages.dzf(options, targetDeclRef, results, sourceObjectRef, nodePath, proc, eacc, scope, null);
                return null;
              }
            }
          }
          else if (string.Equals("CLEAR", procName, StringComparison.OrdinalIgnoreCase))
          {
            var expr = SemanticAnalysis.DeclarationOfIdentifier(nodePath, proc, options.eaq);
            // Unlike the TRANSFERFIELDS branch, item2 is not checked here, because dzg is never
            // given the scope.
            if (expr.Tag == 15)
            {
              var expr2 = (DeclarationReference.BuiltInFunctionDeclarationReference)expr;
              if (string.Equals(expr2.item1.Name, "CLEAR", StringComparison.OrdinalIgnoreCase))
              {
                FindUsages.dzg(options, targetDeclRef, results, sourceObjectRef, nodePath, proc, eacc, null);
                return null;
              }
            }
            return null;
          }

          return null;
        }

        // Outside field search, the whole call expression is passed as Some, so
        // AddUsageWhenResolved sees the context of the identifier.
        var expression = eacc.Source;
        FindUsages.AddUsageWhenResolved(options, isQueryObject, targetDeclRef, results, sourceObjectRef, isDotNetUsages, targetLinkName, nodePath, proc, FSharpOption<Vallavan.Syntax.Expression>.Some(expression));
        return null;
      }
    }

    [System.Serializable]
    internal sealed class TableRelationFieldHandler : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<FSharpList<TableRelation>, Unit>, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;
      /// <summary>
      /// Integer symbol of the target object; this handler does not compare it but passes it to dzh
      /// with targetLink.
      /// </summary>
      public int targetObjectSymbol;
      public Link targetLink;
      public bool isFieldSearch;

      [System.Diagnostics.DebuggerNonUserCode]
      internal TableRelationFieldHandler(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetObjectSymbol, Link targetLink, bool isFieldSearch)
      {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetObjectSymbol = targetObjectSymbol;
        this.targetLink = targetLink;
        this.isFieldSearch = isFieldSearch;
      }

      /// <summary>
      /// The node, key identifier and positions are unused; only the context and the folded
      /// relations reach dzh.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Property node, Identifier k, Folded<FSharpList<TableRelation>, Unit> trsacc, ImmutableArray<Position> p)
      {
        // Table relations are handed on only in a field search; otherwise each call does nothing.
        if (isFieldSearch)
        {
          dzh(options, results, sourceObjectRef, targetObjectSymbol, targetLink, ctx, trsacc, null);
          return null;
        }
        return null;
      }
    }

    [System.Serializable]
    internal sealed class SetCurrentKeyHandler : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Vallavan.Syntax.Expression, Unit>, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public DeclarationReference targetDeclRef;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;

      [System.Diagnostics.DebuggerNonUserCode]
      internal SetCurrentKeyHandler(FindUsages.FindUsageOptions options, DeclarationReference targetDeclRef, List<Link> results, QualifiedObjectReference sourceObjectRef)
      {
        this.options = options;
        this.targetDeclRef = targetDeclRef;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
      }

      /// <summary>
      /// Matches SETCURRENTKEY calls whose argument names a key equivalent to the target
      /// declaration.
      /// </summary>
      public override Unit Invoke(NodePath nodePath, Identifier id, Folded<Vallavan.Syntax.Expression, Unit> eacc, ImmutableArray<Position> p)
      {
        // Case-insensitive name check first, so calls with other names skip the declaration
        // lookup.
        if (string.Equals(id.Name, "SETCURRENTKEY", StringComparison.OrdinalIgnoreCase))
        {
          var setCurrentKeyDecl = SemanticAnalysis.DeclarationOfIdentifier(nodePath, id, options.eaq);
          if (setCurrentKeyDecl.Tag == 15 /* BuiltInFunctionDeclarationReference */)
          {
            var expr2 = (DeclarationReference.BuiltInFunctionDeclarationReference)setCurrentKeyDecl;
            if (string.Equals(expr2.item1.Name, "SETCURRENTKEY", StringComparison.OrdinalIgnoreCase))
            {
              var scope = expr2.item2;
              // A SETCURRENTKEY built-in without a scope raises an Exception instead of being
              // skipped. Callers therefore see a failure, not a missing result.
              if ((object)scope == null)
                throw new Exception("Expected scope to be Some");
              var expr3 = scope.Value.TryTableSymbol(options.eaq);
              // Tag 0 means None: the scope gives no table symbol, so there is no key to compare
              // and nothing is added.
              if (expr3.Tag == 0)
                return null;

              var tableSymbol = expr3.Item;
              // The argument's dotted name is split into identifiers and resolved by eyt against
              // the table symbol.
              var identifiers = SeqModule.ToList(Vallavan.Syntax.Extensions.DottedNameIdentifiers(eacc.Source));
              var keyDecl = SemanticAnalysis.eyt(nodePath, tableSymbol, identifiers, options.eaq);
              // Equality goes through IsEquivalentTo with options.eaq rather than reference
              // equality, so a separately built but matching declaration still counts. The link
              // comes from eyb with the call's identifier as Some.
              if (keyDecl.IsEquivalentTo(targetDeclRef, options.eaq))
                results.Add(SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, FSharpOption<Identifier>.Some(id), null, null));
            }
          }
          return null;
        }
        return null;
      }
    }

    [System.Serializable]
    internal sealed class SortingKeyHandler : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<ViewExpression, Unit>, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public DeclarationReference targetDeclRef;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;

      [System.Diagnostics.DebuggerNonUserCode]
      internal SortingKeyHandler(FindUsages.FindUsageOptions options, DeclarationReference targetDeclRef, List<Link> results, QualifiedObjectReference sourceObjectRef)
      {
        this.options = options;
        this.targetDeclRef = targetDeclRef;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
      }

      /// <summary>
      /// Matches sorting-key properties whose listed fields resolve to a key equivalent to the
      /// target.
      /// </summary>
      public override Unit Invoke(NodePath nodePath, Property prop, Identifier id, Folded<ViewExpression, Unit> veacc, ImmutableArray<Position> p)
      {
        // ViewPropertyTable looks the property by its identifier's name; null (None) means no
        // table could be tied to the property, so nothing is added.
        var sortProp = SemanticAnalysis.ViewPropertyTable(nodePath, id.Name, options.eaq);
        if ((object)sortProp != null)
        {
          var tableSymbol = sortProp.Value;
          var order = veacc.Source.Fields;
          // An empty field list returns early. This also guarantees that order.Head below has an
          // element.
          if ((object)order.TailOrNull == null)
            return null;
          // The same eyt lookup and IsEquivalentTo test as for SETCURRENTKEY, but with the view's
          // field identifiers.
          var keyDecl = SemanticAnalysis.eyt(nodePath, tableSymbol, order, options.eaq);
          if (keyDecl.IsEquivalentTo(targetDeclRef, options.eaq))
          {
            var results = this.results;
            // The link points at the property identifier, with the first listed field as its
            // second identifier. For fields [A, B] the link names A.
            var container = LinkInfo.Create(sourceObjectRef, Link.NewPropertyLink(id, FSharpValueOption<Identifier>.NewValueSome(order.Head)), null, null);
            // The LinkInfo from Create is rebuilt with every slot copied except the third, which
            // becomes ctx.DeclarationReferences(options.eaq). It is then wrapped as an external
            // reference link.
            results.Add(Link.NewExternalReferenceLink(new LinkInfo(container.cng, container.cnh, nodePath.DeclarationReferences(options.eaq), container.cnj, container.cnk, container.cnl, container.cnm, container.cnn, container.cno)));
          }
          return null;
        }
        return null;
      }
    }

    [System.Serializable]
    internal sealed class ObjectReferencePropertyHandler : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, ObjectReference, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;
      public int targetSymbol;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ObjectReferencePropertyHandler(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
      {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
      }

      public override Unit Invoke(NodePath ctx, Property node, Identifier k, ObjectReference oref, ImmutableArray<Position> p)
      {
        // The reference is resolved relative to the current node's object symbol. Tag 1 means a
        // symbol was found, and only an exact integer match with targetSymbol counts.
        var objSymbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, oref);
        if (objSymbol.Tag == 1 && objSymbol.Item == targetSymbol)
        {
          // ValueNone: the link carries no second identifier and marks only the property key.
          var link = Link.NewPropertyLink(k, FSharpValueOption<Identifier>.ValueNone);
          var results = this.results;
          var container = LinkInfo.Create(sourceObjectRef, link, null, null);
          results.Add(Link.NewExternalReferenceLink(new LinkInfo(container.cng, container.cnh, ctx.DeclarationReferences(options.eaq), container.cnj, container.cnk, container.cnl, container.cnm, container.cnn, container.cno)));
          return null;
        }
        return null;
      }
    }

    [System.Serializable]
    internal sealed class ObjectReferenceListPropertyHandler : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, FSharpList<ObjectReference>, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;
      public int targetSymbol;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ObjectReferenceListPropertyHandler(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
      {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
      }

      public override Unit Invoke(NodePath ctx, Property node, Identifier id, FSharpList<ObjectReference> orefs, ImmutableArray<Position> p)
      {
        var list = orefs;
        // The walk stops when TailOrNull is null, which is the empty list. Each matching entry
        // adds its own link, so a list naming the target twice yields two links on the same
        // property identifier.
        while ((object)list.TailOrNull != null)
        {
          var item = list.HeadOrDefault;
          var oRef = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, item);
          if (oRef.Tag == 1 && oRef.Item == targetSymbol)
          {
            var link = Link.NewPropertyLink(id, FSharpValueOption<Identifier>.ValueNone);
            var results = this.results;
            var container = LinkInfo.Create(sourceObjectRef, link, null, null);
            results.Add(Link.NewExternalReferenceLink(new LinkInfo(container.cng, container.cnh, ctx.DeclarationReferences(options.eaq), container.cnj, container.cnk, container.cnl, container.cnm, container.cnn, container.cno)));
          }

          list = list.TailOrNull;
        }
        return null;
      }
    }

    [System.Serializable]
    internal sealed class TableRelationTargetHandler : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<FSharpList<TableRelation>, Unit>, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;
      public int targetSymbol;

      [System.Diagnostics.DebuggerNonUserCode]
      internal TableRelationTargetHandler(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
      {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
      }

      public override Unit Invoke(NodePath ctx, Property node, Identifier k, Folded<FSharpList<TableRelation>, Unit> trsacc, ImmutableArray<Position> p)
      {
        // Each relation in the folded list is checked on its own, and each match adds one link.
        var list = trsacc.Source;
        while ((object)list.TailOrNull != null)
        {
          var item = list.HeadOrDefault;
          // eya resolves the related table field in the current object's context. A null
          // TryObjectRef becomes ValueNone below.
          var declRef = SemanticAnalysis.eya(ctx, ctx.ObjectSymbol, item.RelatedTableField, options.eaq);
          var tryObjectRef = declRef.TryObjectRef;
          var objectRef = (object)tryObjectRef != null ? FSharpValueOption<QualifiedObjectReference>.NewValueSome(tryObjectRef.Value) : FSharpValueOption<QualifiedObjectReference>.ValueNone;
          // A new lookup object is built for every item, but it is invoked only when objectRef
          // holds a value.
          FSharpFunc<QualifiedObjectReference, int> toObjectSymbol = new FindUsages.ContextFreeObjectSymbolLookup(options.eaq);
          // The context-free symbol of the referenced object must equal targetSymbol. For example,
          // with targetSymbol 7, a relation whose object maps to 7 matches and one mapping to 8 is
          // skipped.
          var result = objectRef.Tag == 1 ? FSharpValueOption<int>.NewValueSome(toObjectSymbol.Invoke(objectRef.Item)) : FSharpValueOption<int>.ValueNone;
          if (result.Tag == 1 && result.Item == targetSymbol)
          {
            var analysis = SemanticAnalysis.exm(declRef, item.RelatedTableField, options.eaq);
            // exm must also return a value (Tag not 0); otherwise a relation whose symbol matched
            // is dropped without a link.
            if (analysis.Tag != 0)
            {
              var relationAnalysis = analysis.Item;
              var link = Link.NewTableRelationLink(relationAnalysis.fcx, FSharpValueOption<Identifier>.ValueNone);
              var results = this.results;
              var container = LinkInfo.Create(sourceObjectRef, link, null, null);
              results.Add(Link.NewExternalReferenceLink(new LinkInfo(container.cng, container.cnh, ctx.DeclarationReferences(options.eaq), container.cnj, container.cnk, container.cnl, container.cnm, container.cnn, container.cno)));
            }
          }

          list = list.TailOrNull;
        }
        return null;
      }
    }

    [System.Serializable]
    internal sealed class ContextFreeObjectSymbolLookup : FSharpFunc<QualifiedObjectReference, int>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Vallavan.Index.Symbol.WorkspaceSymbolIndex objectArg;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ContextFreeObjectSymbolLookup(Vallavan.Index.Symbol.WorkspaceSymbolIndex objectArg)
      {
        this.objectArg = objectArg;
      }

      /// <summary>
      /// Unlike TryObjectSymbol, this takes no context symbol and returns the int directly, with no
      /// option to unwrap.
      /// </summary>
      public override int Invoke(QualifiedObjectReference objectRef)
      {
        return objectArg.ContextFreeObjectSymbol(objectRef);
      }
    }

    [System.Serializable]
    internal sealed class CalcFormulaTableHandler : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<CalcFormula, Unit>, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;
      public int targetSymbol;

      [System.Diagnostics.DebuggerNonUserCode]
      internal CalcFormulaTableHandler(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
      {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
      }

      public override Unit Invoke(NodePath ctx, Property node, Identifier id, Folded<CalcFormula, Unit> cfacc, ImmutableArray<Position> p)
      {
        // A Table-type object reference is built by name from the formula's table and resolved
        // relative to ctx.ObjectSymbol, as for plain object-reference properties.
        var objRef = new ObjectReference(ObjectType.Table, Reference.NewNameReference(cfacc.Source.Table));
        var options = this.options;
        var objSymbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, objRef);
        if (objSymbol.Tag == 1 && objSymbol.Item == targetSymbol)
        {
          var targetId = id;
          var qn = cfacc.Source.Table;
          var identifiers = qn.Identifiers;
          // The second identifier is the last part of the table's qualified name, so for
          // identifiers [A, B] the link points at B. It is indexed directly from the end of the
          // array.
          var link = Link.NewPropertyLink(targetId, FSharpValueOption<Identifier>.NewValueSome(identifiers[identifiers.Length - 1]));
          var results = this.results;
          var container = LinkInfo.Create(sourceObjectRef, link, null, null);
          results.Add(Link.NewExternalReferenceLink(new LinkInfo(container.cng, container.cnh, ctx.DeclarationReferences(options.eaq), container.cnj, container.cnk, container.cnl, container.cnm, container.cnn, container.cno)));
          return null;
        }
        return null;
      }
    }

    [System.Serializable]
    internal sealed class PermissionPropertyHandler : OptimizedClosures.FSharpFunc<NodePath, Property, PermissionInfo, ImmutableArray<Position>, Unit>
    {
      public FindUsages.FindUsageOptions options;
      public List<Link> results;
      public QualifiedObjectReference sourceObjectRef;
      public int targetSymbol;

      [System.Diagnostics.DebuggerNonUserCode]
      internal PermissionPropertyHandler(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
      {
        this.options = options;
        this.results = results;
        this.sourceObjectRef = sourceObjectRef;
        this.targetSymbol = targetSymbol;
      }

      /// <summary>
      /// Positions are unused. The property's identifier is taken from the node and passed with the
      /// permission info to dzl, which does all the matching.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Property node, PermissionInfo permissionInfo, ImmutableArray<Position> p)
      {
        FindUsages.dzl(options, results, sourceObjectRef, targetSymbol, ctx, Vallavan.Syntax.Extensions.PropertyIdentifier(node), permissionInfo, null);
        return null;
      }
    }
  }
}
