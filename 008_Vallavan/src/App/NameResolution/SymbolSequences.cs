using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace App.NameResolution
{
    /// <summary>
    /// The closures and result sequences of ObjectSymbolIndexNode.Search and of the declaration
    /// range helpers. Each sequence is lazy and restartable: it reads the node's lookup tables when
    /// enumerated. The trailing constructor arguments are the starting iteration state the callers
    /// pass (always empty); enumeration starts afresh each time.
    /// </summary>
    internal static class SymbolSequences
    {
        /// <summary>Reduces an identifier to its name.</summary>
        internal sealed class IdentifierNameSelector : FSharpFunc<Identifier, string>
        {
            internal static readonly IdentifierNameSelector Instance = new IdentifierNameSelector();

            public override string Invoke(Identifier id) => id.Name;
        }

        /// <summary>Reduces a key field identifier to its name.</summary>
        internal sealed class SymbolNameSelector : FSharpFunc<Identifier, string>
        {
            internal static readonly SymbolNameSelector Instance = new SymbolNameSelector();

            public override string Invoke(Identifier id) => id.Name;
        }

        /// <summary>Matches the procedure whose identifier starts at the given local key.</summary>
        internal sealed class ProcedureStartIndexMatcher : FSharpFunc<ProcedureSymbolNode<SymbolContext>, bool>
        {
            internal readonly int localKey;

            internal ProcedureStartIndexMatcher(int localKey) => this.localKey = localKey;

            public override bool Invoke(ProcedureSymbolNode<SymbolContext> procedure) =>
                procedure.Identifier.Position.StartIndex == localKey;
        }

        /// <summary>Base of the search sequences: a fresh iterator on each enumeration.</summary>
        internal abstract class SearchSequence : IEnumerable<ObjectIndexSearchResult<SymbolContext>>
        {
            protected abstract IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results();

            public IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetEnumerator() => Results().GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>
        /// The keys whose fields are, by name and in order, the searched ones (names compare
        /// without case, as AL identifiers do).
        /// </summary>
        internal sealed class KeySymbolSearchSequence : SearchSequence
        {
            internal readonly ObjectSymbolIndexNode node;
            internal readonly FSharpFunc<Identifier, string> selectName;
            internal readonly FSharpList<string> keyNames;

            internal KeySymbolSearchSequence(ObjectSymbolIndexNode node, FSharpFunc<Identifier, string> selectName, FSharpList<string> keyNames, IEnumerator<KeySymbolNode<SymbolContext>> @enum, int state, ObjectIndexSearchResult<SymbolContext> current)
            {
                this.node = node;
                this.selectName = selectName;
                this.keyNames = keyNames;
            }

            protected override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results()
            {
                foreach (KeySymbolNode<SymbolContext> key in node.data.keySymbols.Values)
                {
                    FSharpList<string> fields = ListModule.Map(selectName, key.Fields);
                    if (fields.Length == keyNames.Length && System.Linq.Enumerable.SequenceEqual(fields, keyNames, StringComparer.OrdinalIgnoreCase))
                        yield return ObjectIndexSearchResult<SymbolContext>.NewKeyIndex(key, node.TryDeclarationRangeOrDefault(key));
                }
            }
        }

        /// <summary>
        /// The overloads of the named procedure; with a parameter count, only those taking that
        /// many parameters.
        /// </summary>
        internal sealed class ProcedureSymbolSearchSequence : SearchSequence
        {
            internal readonly ObjectSymbolIndexNode node;
            internal readonly FSharpOption<int> parameterCount;
            internal readonly string name;

            internal ProcedureSymbolSearchSequence(ObjectSymbolIndexNode node, FSharpOption<int> parameterCount, string name, IEnumerator<ProcedureSymbolNode<SymbolContext>> @enum, int state, ObjectIndexSearchResult<SymbolContext> current)
            {
                this.node = node;
                this.parameterCount = parameterCount;
                this.name = name;
            }

            protected override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results()
            {
                foreach (ProcedureSymbolNode<SymbolContext> procedure in node.GetProcedures(name))
                {
                    if (parameterCount == null || procedure.Parameters.Length == parameterCount.Value)
                        yield return ObjectIndexSearchResult<SymbolContext>.NewProcedureIndex(procedure, node.TryDeclarationRangeOrDefault(procedure));
                }
            }
        }

        /// <summary>The field with the searched number, if the object declares it.</summary>
        internal sealed class FieldIndexSequence : SearchSequence
        {
            internal readonly ObjectSymbolIndexNode node;
            internal readonly int number;

            internal FieldIndexSequence(ObjectSymbolIndexNode node, int number, int state, ObjectIndexSearchResult<SymbolContext> current)
            {
                this.node = node;
                this.number = number;
            }

            protected override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results()
            {
                if (node.data.fieldSymbolsByIndex.TryGetValue(number, out FieldSymbolNode<SymbolContext> field))
                    yield return ObjectIndexSearchResult<SymbolContext>.NewFieldIndex(field, node.TryDeclarationRangeOrDefault(field));
            }
        }

        /// <summary>The page control of the searched name, if the object declares it.</summary>
        internal sealed class PageControlSearchSequence : SearchSequence
        {
            internal readonly ObjectSymbolIndexNode node;
            internal readonly string name;

            internal PageControlSearchSequence(ObjectSymbolIndexNode node, string name, int state, ObjectIndexSearchResult<SymbolContext> current)
            {
                this.node = node;
                this.name = name;
            }

            protected override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results()
            {
                if (node.data.pageControlSymbols.TryGetValue(name, out IPageControlSymbolNode<SymbolContext> control))
                    yield return ObjectIndexSearchResult<SymbolContext>.NewPageControlIndex(control, node.TryDeclarationRangeOrDefault(control));
            }
        }

        /// <summary>The page action of the searched name, if the object declares it.</summary>
        internal sealed class PageActionSearchSequence : SearchSequence
        {
            internal readonly ObjectSymbolIndexNode node;
            internal readonly string name;

            internal PageActionSearchSequence(ObjectSymbolIndexNode node, string name, int state, ObjectIndexSearchResult<SymbolContext> current)
            {
                this.node = node;
                this.name = name;
            }

            protected override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results()
            {
                if (node.data.pageActionSymbols.TryGetValue(name, out IPageActionSymbolNode<SymbolContext> action))
                    yield return ObjectIndexSearchResult<SymbolContext>.NewPageActionIndex(action, node.TryDeclarationRangeOrDefault(action));
            }
        }

        /// <summary>The result of a page caption search: always empty.</summary>
        internal sealed class EmptyIndexResults : SearchSequence
        {
            internal EmptyIndexResults(int state, ObjectIndexSearchResult<SymbolContext> current) { }

            protected override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results() => Array.Empty<ObjectIndexSearchResult<SymbolContext>>();
        }

        /// <summary>The result of a legacy page action search: always empty.</summary>
        internal sealed class NoIndexResults : SearchSequence
        {
            internal NoIndexResults(int state, ObjectIndexSearchResult<SymbolContext> current) { }

            protected override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results() => Array.Empty<ObjectIndexSearchResult<SymbolContext>>();
        }

        /// <summary>
        /// The members of the searched name that another object can reach: the procedures that
        /// are not local, the events, the fields, the enum values and the protected variables.
        /// </summary>
        internal sealed class CombinedObjectSearchSequence : SearchSequence
        {
            internal readonly ObjectSymbolIndexNode node;
            internal readonly string name;

            internal CombinedObjectSearchSequence(ObjectSymbolIndexNode node, string name, IEnumerator<ProcedureSymbolNode<SymbolContext>> procedures, IEnumerator<EventSymbolNode<SymbolContext>> events, IEnumerator<FieldSymbolNode<SymbolContext>> fields, IEnumerator<EnumValueSymbolNode<SymbolContext>> enumValues, IEnumerator<VariableSymbolNode<SymbolContext>> variables, int state, ObjectIndexSearchResult<SymbolContext> current)
            {
                this.node = node;
                this.name = name;
            }

            protected override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results()
            {
                foreach (ProcedureSymbolNode<SymbolContext> procedure in node.GetProcedures(name))
                {
                    if (procedure.Scope.Tag != ProcedureScope.Tags.Local)
                        yield return ObjectIndexSearchResult<SymbolContext>.NewProcedureIndex(procedure, node.TryDeclarationRangeOrDefault(procedure));
                }
                if (node.data.eventSymbols.TryGetValue(name, out EventSymbolNode<SymbolContext> @event))
                    yield return ObjectIndexSearchResult<SymbolContext>.NewEventIndex(@event, node.TryDeclarationRangeOrDefault(@event));
                if (node.data.fieldSymbols.TryGetValue(name, out FieldSymbolNode<SymbolContext> field))
                    yield return ObjectIndexSearchResult<SymbolContext>.NewFieldIndex(field, node.TryDeclarationRangeOrDefault(field));
                if (node.data.enumValueSymbols.TryGetValue(name, out EnumValueSymbolNode<SymbolContext> enumValue))
                    yield return ObjectIndexSearchResult<SymbolContext>.NewEnumValueIndex(enumValue, node.TryDeclarationRangeOrDefault(enumValue));
                if (node.data.protectedVariableSymbols.TryGetValue(name, out VariableSymbolNode<SymbolContext> variable))
                    yield return ObjectIndexSearchResult<SymbolContext>.NewVariableIndex(variable, node.TryDeclarationRangeOrDefault(variable));
            }
        }
    }
}
