/*
 * Describes one module's symbol scope in two forms and answers whether another module or a symbol
 * is visible from it. ModuleSymbolIndexOptions is an immutable record of the module, its
 * dependency GUIDs, declared namespace names, in-scope namespace index and optional
 * compilation-unit type usage, with equality and hashing over all five. ModuleSymbolIndex holds
 * the same kinds of data in frozen sets plus the module's GUID and answers scope queries from
 * them. ModuleSymbolIndexBuilder keeps the data in mutable HashSets and a namespace index builder,
 * so callers can add declared namespaces and set the type usage.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Workspace;
using App.NameResolution;
namespace Vallavan.Index.Symbol;
/// <summary>
/// Record describing one module's scope; two instances are equal only when all five fields are.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class ModuleSymbolIndexOptions : IEquatable<ModuleSymbolIndexOptions>, IStructuralEquatable {
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
internal Module ModuleDefinition;
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
public Module Module {
[global::System.Diagnostics.DebuggerNonUserCode]
get {
return ModuleDefinition;
}
}
/// <summary>
/// GUIDs of the modules this module depends on, held in a read-only FrozenSet.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
internal FrozenSet<Guid> DependencyIds;
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
public FrozenSet<Guid> Dependencies {
[global::System.Diagnostics.DebuggerNonUserCode]
get {
return DependencyIds;
}
}
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
internal FrozenSet<NamespaceName> DeclaredNamespaceNames;
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
public FrozenSet<NamespaceName> DeclaredNamespaces {
[global::System.Diagnostics.DebuggerNonUserCode]
get {
return DeclaredNamespaceNames;
}
}
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
internal NamespaceSymbolIndex InScopeNamespaceIndex;
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
public NamespaceSymbolIndex InScopeNamespaces {
[global::System.Diagnostics.DebuggerNonUserCode]
get {
return InScopeNamespaceIndex;
}
}
/// <summary>
/// None when no compilation-unit type usage is recorded.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
internal FSharpOption<CompilationUnitTypeUsage> CompilationUnitTypeUsageOption;
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
public FSharpOption<CompilationUnitTypeUsage> CompilationUnitTypeUsage {
[global::System.Diagnostics.DebuggerNonUserCode]
get {
return CompilationUnitTypeUsageOption;
}
}
/// <summary>
/// Stores the five values as given, with no validation.
/// </summary>
[System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleSymbolIndexOptions))]
public ModuleSymbolIndexOptions(Module module, FrozenSet<Guid> dependencies, FrozenSet<NamespaceName> declaredNamespaces, NamespaceSymbolIndex inScopeNamespaces, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage) {
ModuleDefinition = module;
DependencyIds = dependencies;
DeclaredNamespaceNames = declaredNamespaces;
InScopeNamespaceIndex = inScopeNamespaces;
CompilationUnitTypeUsageOption = compilationUnitTypeUsage;
}
public override string ToString() {
return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleSymbolIndexOptions,string>>(new PrintfFormat<FSharpFunc<ModuleSymbolIndexOptions,string>,Unit,string,string,ModuleSymbolIndexOptions>("%+A")).Invoke(this);
}
/// <summary>
/// Mixes field hashes in reverse declaration order, type usage first and module last. Each step
/// adds a constant plus the running value shifted left by 6 and right by 2. Set, index and option
/// fields are hashed through the supplied comparer, and the module through its own
/// GetHashCode(comp).
/// </summary>
public int GetHashCode(IEqualityComparer comp) {
  if (this is null) return 0;
  var num = 0;
  num = (-1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, CompilationUnitTypeUsageOption) + ((num<<6) + (num>>2))));
  num = (-1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, InScopeNamespaceIndex) + ((num<<6) + (num>>2))));
  num = (-1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, DeclaredNamespaceNames) + ((num<<6) + (num>>2))));
  num = (-1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, DependencyIds) + ((num<<6) + (num>>2))));
  num = (-1640531527 + (ModuleDefinition.GetHashCode(comp) + ((num<<6) + (num>>2))));
  return num;
}
public override int GetHashCode() {
  return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// Checks fields in declaration order and stops at the first mismatch, so the module is compared
/// first; every field goes through the supplied comparer.
/// </summary>
public bool Equals(ModuleSymbolIndexOptions obj, IEqualityComparer comp) {
  if (this is null) return obj is null;
  if (!(obj is null)) {
    var tmp = ModuleDefinition;
    var tmp_1 = obj.ModuleDefinition;
    if (tmp.Equals(tmp_1, comp)) {
      if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, DependencyIds, obj.DependencyIds)) {
        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, DeclaredNamespaceNames, obj.DeclaredNamespaceNames)) {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, InScopeNamespaceIndex, obj.InScopeNamespaceIndex))
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, CompilationUnitTypeUsageOption, obj.CompilationUnitTypeUsageOption);
        }
      }
    }
  }
  return false;
}
/// <summary>
/// Routes to the IEquatable overload, so object.Equals uses its comparer-free equality.
/// </summary>
public override bool Equals(object obj) {
  if (obj is ModuleSymbolIndexOptions o) {
    return Equals(o);
  }
  else {
    return false;
  }
}
public bool Equals(object obj, IEqualityComparer comp) {
  var o = obj as ModuleSymbolIndexOptions;
  return o is not null && Equals(o, comp);
}
/// <summary>
/// Same field order and short-circuiting as the comparer overload, but uses the module's plain
/// Equals and F# generic equality with no external comparer; a null argument gives false.
/// </summary>
public bool Equals(ModuleSymbolIndexOptions obj) {
  if (this is null) return obj is null;
  if (!(obj is null)) {
    if (ModuleDefinition.Equals(obj.ModuleDefinition)) {
      if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(DependencyIds, obj.DependencyIds)) {
        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(DeclaredNamespaceNames, obj.DeclaredNamespaceNames)) {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(InScopeNamespaceIndex, obj.InScopeNamespaceIndex))
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(CompilationUnitTypeUsageOption, obj.CompilationUnitTypeUsageOption);
        }
      }
    }
  }
  return false;
}
}
/// <summary>
/// Read-side scope index for one module, answering lookups from frozen sets and a namespace index
/// without changing them.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute()]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public sealed class ModuleSymbolIndex {
/// <summary>
/// Kept alongside the separate fields; the scope queries read those fields, not this record.
/// </summary>
internal ModuleSymbolIndexOptions options;
/// <summary>
/// The module's own GUID, which IsInScope(Guid) treats as in scope even when dependencies doesn't
/// list it.
/// </summary>
internal Guid moduleId;
internal FrozenSet<Guid> dependencies;
internal FrozenSet<NamespaceName> declaredNamespaces;
internal NamespaceSymbolIndex inScopeNamespaces;
internal FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
/// <summary>
/// Exposes the namespace index's objects set itself, the same set IsInScope(int) searches.
/// </summary>
public FrozenSet<int> InScopeObjects {
get {
return inScopeNamespaces.objects;
}
}
/// <summary>
/// Example: with moduleId A and dependencies {B}, A returns true through the equality shortcut, B
/// returns true from the set, and C returns false.
/// </summary>
public bool IsInScope(Guid id) {
Guid tmp;
tmp = moduleId;
Guid tmp_1 = id;
if (tmp_1.Equals(tmp)) {
  return true;
};
return dependencies.Contains(id);
}
/// <summary>
/// A symbol is an integer id that counts as in scope only when the in-scope namespace index's
/// objects set contains it.
/// </summary>
public bool IsInScope(int symbol) {
NamespaceSymbolIndex tmp;
tmp = inScopeNamespaces;
return tmp.objects.Contains(symbol);
}
}
[Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute()]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public sealed partial class ModuleSymbolIndexBuilder {
/// <summary>
/// Mutable companion of ModuleSymbolIndex that holds a module's scope in HashSets and a namespace
/// index builder while it is being filled in.
/// </summary>
internal Module moduleDef;
/// <summary>
/// Static trace shared by all builder instances.
/// </summary>
internal static global::Vallavan.Basis.Trace<ModuleSymbolIndexBuilder> trace;
internal static int BuilderInitFlag;
/// <summary>
/// Writing and reading IndexBuilderSetup.ChainCount accesses that type, so its static
/// initialization runs along with this one's; the read value is discarded.
/// </summary>
static ModuleSymbolIndexBuilder() {
App.NameResolution.IndexBuilderSetup.ChainCount = 0;
_ = App.NameResolution.IndexBuilderSetup.ChainCount;
}
internal Guid moduleId;
public Guid Id {
get {
return moduleId;
}
}
public Module Definition {
get {
return moduleDef;
}
}
/// <summary>
/// Same rule as ModuleSymbolIndex.IsInScope(Guid), but checked against the mutable dependencies
/// set, so the answer changes as entries are added.
/// </summary>
public bool IsInScope(Guid id) {
Guid tmp;
tmp = moduleId;
Guid tmp_1 = id;
if (tmp_1.Equals(tmp)) {
  return true;
};
return dependencies.Contains(id);
}
/// <summary>
/// Mutable dependency GUIDs; adding an id twice leaves one entry.
/// </summary>
internal HashSet<Guid> dependencies;
internal HashSet<NamespaceName> declaredNamespaces;
/// <summary>
/// Returned by InScopeNamespaces, so callers add in-scope entries to this builder directly.
/// </summary>
internal NamespaceSymbolIndexBuilder inScopeNamespaces;
public NamespaceSymbolIndexBuilder InScopeNamespaces {
get {
return inScopeNamespaces;
}
}
/// <summary>
/// Adding a name that is already present changes nothing, and the bool from HashSet.Add is
/// discarded, so callers can't tell the two cases apart.
/// </summary>
public void AddDeclaredNamespace(NamespaceName namespaceName) {
var _ = declaredNamespaces.Add(namespaceName);
}
/// <summary>
/// None means no type usage has been set; the setter replaces any earlier value.
/// </summary>
internal FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
public FSharpOption<CompilationUnitTypeUsage> CompilationUnitTypeUsage {
get {
return compilationUnitTypeUsage;
}
set {
compilationUnitTypeUsage = value;
}
}
}
