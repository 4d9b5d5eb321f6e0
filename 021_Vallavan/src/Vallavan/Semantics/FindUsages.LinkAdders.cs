/*
 * Adds external-reference links to a caller-owned result list when code names a target symbol.
 * Each method pulls an object reference out of one kind of syntax: a qualified name, a table's
 * lookup property, the object-id argument of a call, a procedure return type, or
 * interface-implementation pairs. It resolves that reference with options.eaq.TryObjectSymbol in
 * the scope of ctx.ObjectSymbol, and appends a link only when the resolved symbol equals
 * targetSymbol. dzp hands off to dzo when a call's first argument is zero and its second resolves
 * to a table. results is only appended to, so duplicates are not filtered here.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics
{
  public static partial class FindUsages
  {
    /// <summary>
    /// Links the last identifier of the context's qualifier chain when that chain, looked up as an
    /// object name in sfns, resolves to targetSymbol. sfnsOpt must be Some, because its Value is
    /// read without a check.
    /// </summary>
    internal static void dzm(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, NodePath ctx, FSharpOption<DataType> sfnsOpt, Unit unitVar)
    {
      DataType sfns = sfnsOpt.Value;
      // The qualifiers collected from ctx form the name. A ValueNone result (Tag 0) ends the
      // method with no link.
      FSharpValueOption<ObjectReference> matchValue = sfns.TryGetObjectNameReference(new QualifiedName(ImmutableArray.CreateRange<Identifier>(ctx.CollectQualifiers)));
      if (matchValue.Tag != 0)
      {
        ObjectReference name = matchValue.Item;
        FSharpValueOption<int> matchValue_1 = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, name);
        // Tag 1 is ValueSome, so the reference must resolve and the resolved symbol must match
        // exactly.
        if (matchValue_1.Tag == 1 && matchValue_1.Item == targetSymbol)
        {
          // The link starts at the last identifier, so for qualifiers X.Y.Z it points at the start
          // index of Z.
          int start = new QualifiedName(ImmutableArray.CreateRange<Identifier>(ctx.CollectQualifiers)).Identifiers[new QualifiedName(ImmutableArray.CreateRange<Identifier>(ctx.CollectQualifiers)).Identifiers.Length - 1].Position.StartIndex;
          Link location = Link.NewCodeLineLink(start);
          LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, location, null, null);
          // The LinkInfo from Create is copied field by field, with only its third field replaced
          // by ctx.DeclarationReferences(options.eaq). Every method in this file builds its links
          // the same way.
          results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.eaq), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
        }
      }
    }
    /// <summary>
    /// Given a resolved table symbol in matchValue, finds that table's lookup property and links
    /// lhsId when the property's object reference resolves to targetSymbol. matchValue must hold a
    /// value.
    /// </summary>
    internal static void dzo(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, NodePath ctx, Identifier lhsId, FSharpValueOption<int> matchValue, Unit unitVar)
    {
      int tableSymbol = matchValue.Item;
      ImmutableArray<int> nodes = options.eaq.SearchNodeBlock(options.eap, tableSymbol);
      FSharpOption<PropertySymbolNode<SymbolContext>> propertyOpt = null;
      // Scans the table's node block and stops at the first node that has a LookupPageID property,
      // so later nodes are not checked.
      for (int index = 0; propertyOpt == null && index < nodes.Length; index++)
      {
        propertyOpt = options.eaq.Object(nodes[index]).TryGetProperty("LookupPageID");
      }
      // LookupFormID is tried only when no node has LookupPageID, so a table that has both is
      // matched through its page property.
      if (propertyOpt == null)
      {
        nodes = options.eaq.SearchNodeBlock(options.eap, tableSymbol);
        for (int index = 0; propertyOpt == null && index < nodes.Length; index++)
        {
          propertyOpt = options.eaq.Object(nodes[index]).TryGetProperty("LookupFormID");
        }
      }
      if (propertyOpt != null)
      {
        Property matchValue_3 = propertyOpt.Value.Node;
        // Only the property case cast below to ObjectReferenceProperty is handled. Any other
        // property shape adds no link.
        if (matchValue_3.Tag == 21)
        {
          ObjectReference objRef = ((Property.ObjectReferenceProperty)matchValue_3).Item.Item2;
          FSharpValueOption<int> matchValue_4 = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, objRef);
          if (matchValue_4.Tag == 1 && matchValue_4.Item == targetSymbol)
          {
            // The link points at lhsId in the code being searched, not at the property, which was
            // read from the table's nodes.
            int start = lhsId.Position.StartIndex;
            Link location = Link.NewCodeLineLink(start);
            LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, location, null, null);
            results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.eaq), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
          }
        }
      }
    }
    /// <summary>
    /// Handles a call whose first argument names an object, either by a positive integer id or,
    /// when it is 0, through a table given as the second argument. matchValue must be an
    /// Expression.Call.
    /// </summary>
    internal static void dzp(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, NodePath ctx, Identifier lhsId, DataType sfns, Expression matchValue, Unit unitVar)
    {
      Expression origin = ((Expression.Call)matchValue).Item.Item2;
      FSharpOption<Expression> matchValue_1 = SeqModule.TryHead(Vallavan.Syntax.Extensions.EnumerateArguments(origin));
      if (matchValue_1 != null)
      {
        // Only an integer literal first argument, the case cast to Expression.Integer, is
        // considered. Anything else adds nothing.
        if (matchValue_1.Value.Tag == 5)
        {
          Expression.Integer expr = (Expression.Integer)matchValue_1.Value;
          if (expr.Item.Item1 > 0)
          {
            int objectId = expr.Item.Item1;
            // For a first argument of 27, the object with id 27 is looked up in sfns. If sfns has
            // no such object, nothing is added.
            FSharpValueOption<ObjectReference> matchValue_3 = sfns.TryGetObjectIdReference(objectId);
            if (matchValue_3.Tag != 0)
            {
              ObjectReference objRef = matchValue_3.Item;
              FSharpValueOption<int> matchValue_4 = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, objRef);
              if (matchValue_4.Tag == 1 && matchValue_4.Item == targetSymbol)
              {
                int start = lhsId.Position.StartIndex;
                Link location = Link.NewCodeLineLink(start);
                LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, location, null, null);
                results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.eaq), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
              }
            }
          }
          else if (expr.Item.Item1 == 0)
          {
            FSharpOption<Expression> matchValue_9 = SeqModule.TryHead(Vallavan.Syntax.Extensions.EnumerateArguments(origin).Skip(1));
            if (matchValue_9 != null)
            {
              Expression qualifier = matchValue_9.Value;
              // The second argument is resolved to a scope through SemanticAnalysis.eyu. A missing
              // second argument, an unresolved scope, or a scope with no table symbol stops here.
              FSharpOption<ScopeModule.Scope> matchValue_10 = SemanticAnalysis.eyu(ctx, qualifier, options.eaq);
              if (matchValue_10 != null)
              {
                ScopeModule.Scope tableScope = matchValue_10.Value;
                FSharpValueOption<int> matchValue_11 = tableScope.TryTableSymbol(options.eaq);
                if (matchValue_11.Tag == 1)
                {
                  // dzo then links lhsId if that table's lookup page or form property resolves to
                  // the target.
                  FindUsages.dzo(options, results, sourceObjectRef, targetSymbol, ctx, lhsId, matchValue_11, null);
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Links a procedure's return type to the target. An object-typed return is resolved through
    /// options.eaq, and otherwise a .NET type name is checked by dzk. matchValue must be Some.
    /// </summary>
    internal static void dzq(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, ObjectType targetObjectType, int targetSymbol, NodePath ctx, Identifier id, FSharpOption<ReturnType> matchValue, Unit unitVar)
    {
      ReturnType type = matchValue.Value;
      TypeDefinition returnType = Vallavan.Syntax.Extensions.ReturnTypeDefinition(type);
      FSharpOption<ObjectReference> matchValue_1 = Vallavan.Syntax.Extensions.TryGetObjectReference(returnType);
      if (matchValue_1 != null)
      {
        ObjectReference name = matchValue_1.Value;
        FSharpValueOption<int> matchValue_2 = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, name);
        if (matchValue_2.Tag == 1 && matchValue_2.Item == targetSymbol)
        {
          // The link is a return link on identifier id with ReturnKind.Procedure, rather than a
          // code position.
          Link location = Link.NewReturnLink(id, ReturnKind.Procedure);
          LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, location, null, null);
          results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.eaq), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
        }
      }
      else
      {
        // Reached only when the return type has no object reference. A return type that has
        // neither an object reference nor a .NET type name gives no link.
        FSharpOption<QualifiedName> matchValue_4 = Vallavan.Syntax.Extensions.TryGetDotNetTypeName(returnType);
        if (matchValue_4 != null && FindUsages.dzk(options, targetObjectType, targetSymbol, ctx, matchValue_4.Value))
        {
          LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, Link.NewReturnLink(id, ReturnKind.Procedure), null, null);
          results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.eaq), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
        }
      }
    }
    /// <summary>
    /// Walks each interface-implementation pair and links the interface named on its Left side when
    /// that name, as an Interface reference, resolves to targetSymbol.
    /// </summary>
    internal static void dzr(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, NodePath ctx, Identifier id, FSharpList<QualifiedNameEqualsQualifiedName> implementations, Unit unitVar)
    {
      FSharpList<QualifiedNameEqualsQualifiedName> matchValue = implementations;
      FSharpList<QualifiedNameEqualsQualifiedName> tailOrNull = matchValue.TailOrNull;
      // An F# list's empty node has a null tail, so the loop visits every element and stops at the
      // terminator. An empty list adds nothing.
      while (tailOrNull != null)
      {
        QualifiedNameEqualsQualifiedName tuple = matchValue.HeadOrDefault;
        FSharpValueOption<int> matchValue_1 = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, new ObjectReference(ObjectType.Interface, Reference.NewNameReference(tuple.Left)));
        if (matchValue_1.Tag == 1 && matchValue_1.Item == targetSymbol)
        {
          Identifier elem = id;
          // The property link names id and the last identifier of the interface name; for A.B that
          // is B.
          Link location = Link.NewPropertyLink(elem, FSharpValueOption<Identifier>.NewValueSome(tuple.Left.Identifiers[tuple.Left.Identifiers.Length - 1]));
          LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, location, null, null);
          results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.eaq), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
        }
        // Advances to the next cell. Each matching pair adds its own link, so several pairs naming
        // the target give several links.
        matchValue = tailOrNull;
        tailOrNull = matchValue.TailOrNull;
      }
    }
    /// <summary>
    /// Same walk as dzr, but over the Right side of each pair resolved as a Codeunit reference, so
    /// the implementing codeunit is matched rather than the interface.
    /// </summary>
    internal static void dzs(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, NodePath ctx, Identifier id, FSharpList<QualifiedNameEqualsQualifiedName> implementations, Unit unitVar)
    {
      FSharpList<QualifiedNameEqualsQualifiedName> matchValue = implementations;
      FSharpList<QualifiedNameEqualsQualifiedName> tailOrNull = matchValue.TailOrNull;
      while (tailOrNull != null)
      {
        QualifiedNameEqualsQualifiedName tuple = matchValue.HeadOrDefault;
        FSharpValueOption<int> matchValue_1 = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, new ObjectReference(ObjectType.Codeunit, Reference.NewNameReference(tuple.Right)));
        if (matchValue_1.Tag == 1 && matchValue_1.Item == targetSymbol)
        {
          Identifier elem = id;
          // The link points at the last identifier of the codeunit name.
          Link location = Link.NewPropertyLink(elem, FSharpValueOption<Identifier>.NewValueSome(tuple.Right.Identifiers[tuple.Right.Identifiers.Length - 1]));
          LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, location, null, null);
          results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.eaq), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
        }
        matchValue = tailOrNull;
        tailOrNull = matchValue.TailOrNull;
      }
    }
  }
}
