/*
 * Describes the lookups a symbolizer makes about objects through integer symbol ids: a syntactic
 * ObjectReference yields candidate ids, IsObjectInKnownScope checks one against the referring
 * module's Guid, and the remaining members read per-id metadata, returning options where data may
 * be absent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public interface IObjectSymbolizerContext {
  IReadOnlyList<int> CandidateSymbols(ObjectReference syntactic);
  bool IsObjectInKnownScope(Guid referrerModuleId, int candidateObject);
  Guid ModuleId(int symbol);
  FSharpOption<QualifiedName> Namespace(int symbol);
  FSharpList<QualifiedName> Usings(int symbol);
  FSharpOption<ObsoleteState> TryObsoleteState(int symbol);
  FSharpOption<CodeunitSubtype> TryCodeunitSubtype(int symbol);
  ObjectType ObjectType(int symbol);
  QualifiedObjectReference ObjectReference(int symbol);
}
