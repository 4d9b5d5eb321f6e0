using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace App.NameResolution
{
    /// <summary>
    /// Display names and formattable references for objects that the index (or its builder) may or
    /// may not resolve, and the duplicate test of the field trigger event lists.
    /// </summary>
    internal static class SymbolResolutionHelpers
    {
        /// <summary>
        /// The name an object is shown under: precise (Some true) gives the namespace-qualified
        /// name, otherwise the last identifier alone.
        /// </summary>
        internal static FSharpValueOption<string> TryGetDisplayName(FSharpOption<bool> precise, QualifiedName name)
        {
            if (name.Identifiers.Length == 0)
                return FSharpValueOption<string>.ValueNone;
            return precise != null && precise.Value
                ? FSharpValueOption<string>.NewValueSome(name.ToAlString(FSharpOption<char>.Some('.')))
                : FSharpValueOption<string>.NewValueSome(name.Identifiers[name.Identifiers.Length - 1].Name);
        }

        /// <summary>A reference that resolves to no symbol: only what the reference itself says.</summary>
        internal static IFormattableObjectReference CreateFormattableReference(FSharpOption<bool> precise, ObjectReference reference) =>
            new SyntacticObjectFormattable(precise, reference);

        /// <summary>A symbol of the index being built, with its module and display name.</summary>
        internal static IFormattableObjectReference CreateFormattableObjectReference(WorkspaceSymbolIndexBuilder builder, FSharpOption<bool> precise, int symbol)
        {
            ObjectSymbolIndexNode node = builder.objectNodes[symbol];
            Lazy<FSharpValueOption<IFormattableModuleReference>> moduleReference = LazyExtensions.Create(
                FSharpFunc<Unit, FSharpValueOption<IFormattableModuleReference>>.FromConverter(_ =>
                    builder.Formattable(node.ModuleId) is { } module
                        ? FSharpValueOption<IFormattableModuleReference>.NewValueSome(module.Value)
                        : FSharpValueOption<IFormattableModuleReference>.ValueNone));
            Lazy<FSharpValueOption<string>> name = LazyExtensions.Create(new IndexSupport.ObjectNameLazy(precise, node));
            return new IndexSupport.FormattableObjectReferenceNode(node, moduleReference, name);
        }

        /// <summary>Whether the list already holds the field with that dependency kind.</summary>
        internal static bool HasFieldDependency(string field, ObjectDependencyKind dependencyType, FSharpList<FieldDependency> events) =>
            ListModule.Exists(FSharpFunc<FieldDependency, bool>.FromConverter(e => e.DependencyType == dependencyType && e.Field == field), events);

        /// <summary>The page list's duplicate test; the same as HasFieldDependency.</summary>
        internal static bool ContainsFieldDependency(string field, ObjectDependencyKind dependencyType, FSharpList<FieldDependency> events) =>
            HasFieldDependency(field, dependencyType, events);

        internal sealed class SyntacticObjectFormattable : IFormattableObjectReference
        {
            internal readonly FSharpOption<bool> precise;
            internal readonly ObjectReference reference;

            internal SyntacticObjectFormattable(FSharpOption<bool> precise, ObjectReference reference)
            {
                this.precise = precise;
                this.reference = reference;
            }

            FSharpValueOption<IFormattableModuleReference> IFormattableObjectReference.Module => FSharpValueOption<IFormattableModuleReference>.ValueNone;

            FSharpValueOption<string> IFormattableObjectReference.Name =>
                Typex_Reference.TryGetQualifiedName(reference.Reference) is { IsSome: true } name
                    ? TryGetDisplayName(precise, name.Item)
                    : FSharpValueOption<string>.ValueNone;

            FSharpValueOption<QualifiedName> IFormattableObjectReference.QualifiedName => Typex_Reference.TryGetQualifiedName(reference.Reference);

            FSharpValueOption<int> IFormattableObjectReference.Id => Typex_Reference.TryGetId(reference.Reference);

            ObjectType IFormattableObjectReference.Type => reference.Type;
        }
    }
}
