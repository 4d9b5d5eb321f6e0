/*
 * Decides whether two object references resolve to the same symbol in a workspace symbol index,
 * and whether a codeunit symbol implements an interface symbol. It also compares optional
 * identifiers by name, ignoring case, and exposes the negated comparison as an F# function.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Environment = System.Environment;
namespace Vallavan.Semantics
{
  public static partial class TypeConversion
  {
    /// <summary>
    /// Each reference is resolved against its own owning object symbol. The result is true only
    /// when both resolve (Tag 1 is ValueSome) to the same id, so two unresolved references never
    /// match.
    /// </summary>
    internal static bool ObjectsReferToSameSymbol(
      WorkspaceSymbolIndex symbols,
      int sourceObjectSymbol,
      int destinationObjectSymbol,
      ObjectReference src,
      ObjectReference tgt)
    {
      FSharpValueOption<int> symbol1 = symbols.TryObjectSymbol(sourceObjectSymbol, src);
      FSharpValueOption<int> symbol2 = symbols.TryObjectSymbol(destinationObjectSymbol, tgt);
      return symbol1.Tag == 1 && symbol2.Tag == 1 && symbol1.Value == symbol2.Value;
    }

    internal static bool ImplementsInterface(
      WorkspaceSymbolIndex symbols,
      int sourceObjectSymbol,
      int destinationObjectSymbol,
      Reference sourceRef,
      Reference targetRef)
    {
      // The source is always looked up as a codeunit and the target as an interface, whatever the
      // references actually name.
      ObjectReference src = new ObjectReference(ObjectType.Codeunit, sourceRef);
      ObjectReference tgt = new ObjectReference(ObjectType.Interface, targetRef);
      FSharpValueOption<int> symbol1 = symbols.TryObjectSymbol(sourceObjectSymbol, src);
      FSharpValueOption<int> symbol2 = symbols.TryObjectSymbol(destinationObjectSymbol, tgt);
      // Resolution must succeed for both, and the interface id must then appear in the codeunit's
      // implementation list.
      return symbol1.Tag == 1 && symbol2.Tag == 1 && symbols.InterfaceImplementations(symbol1.Item).Contains(symbol2.Item);
    }

    internal static bool IdentifiersEqual(FSharpOption<Identifier> aOpt, FSharpOption<Identifier> bOpt)
    {
      // F# None is null, so this branch means both are Some. For example, "Customer" equals
      // "CUSTOMER".
      if (aOpt != null && bOpt != null)
      {
        FSharpOption<Identifier> fsharpOption = bOpt;
        Identifier identifier1 = fsharpOption.Value;
        fsharpOption = aOpt;
        Identifier identifier2 = fsharpOption.Value;
        return string.Equals(identifier2.Name, identifier1.Name, StringComparison.OrdinalIgnoreCase);
      }
      // Two None values count as equal; a None and a Some do not.
      return aOpt == null && bOpt == null;
    }

    [Serializable]
    internal sealed class IdentifiersDifferFunc : FSharpFunc<Tuple<FSharpOption<Identifier>, FSharpOption<Identifier>>, bool>
    {
      internal static readonly TypeConversion.IdentifiersDifferFunc Instance = new TypeConversion.IdentifiersDifferFunc();

      [DebuggerNonUserCode]
      internal IdentifiersDifferFunc()
      {
      }

      /// <summary>
      /// Negates IdentifiersEqual on the tuple's two items, so it is true when the names differ.
      /// </summary>
      public override bool Invoke(Tuple<FSharpOption<Identifier>, FSharpOption<Identifier>> tupledArg) => !TypeConversion.IdentifiersEqual(tupledArg.Item1, tupledArg.Item2);
    }
  }
}
