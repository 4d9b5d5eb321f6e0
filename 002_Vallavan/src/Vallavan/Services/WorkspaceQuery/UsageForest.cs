using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>
    /// Usage links arranged as a forest: module, then the object holding the usage, then the
    /// declaration the usage sits in, then one site per code-level link. Whole-object relations
    /// (extends, implements, customizes) mark the object itself; declaration-level links (a variable
    /// of the queried type) mark the declaration.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class UsageForest
    {
        /// <summary>A node's place in the forest: Module, Object, Declaration or Site (Tag 0 to 3).</summary>
        [Serializable]
        public sealed class Key : IEquatable<Key>
        {
            internal readonly int tag;
            internal readonly Guid moduleId;
            internal readonly int objectSymbol;
            internal readonly string declaration;
            internal readonly int site;

            Key(int tag, Guid moduleId, int objectSymbol, string declaration, int site)
            {
                this.tag = tag;
                this.moduleId = moduleId;
                this.objectSymbol = objectSymbol;
                this.declaration = declaration;
                this.site = site;
            }

            public static Key NewModule(Guid moduleId) => new(0, moduleId, 0, null, 0);
            public static Key NewObject(int objectSymbol) => new(1, Guid.Empty, objectSymbol, null, 0);
            public static Key NewDeclaration(int objectSymbol, string declaration) => new(2, Guid.Empty, objectSymbol, declaration, 0);
            public static Key NewSite(int site) => new(3, Guid.Empty, 0, null, site);

            public int Tag => tag;
            public bool IsModule => tag == 0;
            public bool IsObject => tag == 1;
            public bool IsDeclaration => tag == 2;
            public bool IsSite => tag == 3;
            public Guid ModuleId => moduleId;
            public int ObjectSymbol => objectSymbol;

            public bool Equals(Key other) =>
                other is not null && tag == other.tag && moduleId == other.moduleId && objectSymbol == other.objectSymbol
                && string.Equals(declaration, other.declaration, StringComparison.Ordinal) && site == other.site;

            public override bool Equals(object obj) => Equals(obj as Key);

            public override int GetHashCode() => HashCode.Combine(tag, moduleId, objectSymbol, declaration, site);

            public override string ToString() => tag switch
            {
                0 => "Module " + moduleId,
                1 => "Object " + objectSymbol,
                2 => "Declaration " + objectSymbol + " " + declaration,
                _ => "Site " + site,
            };
        }

        /// <summary>
        /// What a key stands for. An object carries its whole-object relation when it is itself a
        /// result; a declaration carries the declarations around it (outermost first) and whether it
        /// is itself the reference site; a site carries its link.
        /// </summary>
        [Serializable]
        public sealed class Node
        {
            internal readonly Key key;
            internal readonly FSharpOption<string> relation;
            internal readonly DeclarationReference declaration;
            internal readonly FSharpList<DeclarationReference> containers;
            internal readonly string name;
            internal readonly bool isResult;
            internal readonly CodeUsageFlags flags;
            internal readonly Link link;

            public Node(Key key, FSharpOption<string> relation, DeclarationReference declaration, FSharpList<DeclarationReference> containers, string name, bool isResult, CodeUsageFlags flags, Link link)
            {
                this.key = key;
                this.relation = relation;
                this.declaration = declaration;
                this.containers = containers;
                this.name = name;
                this.isResult = isResult;
                this.flags = flags;
                this.link = link;
            }

            public Key Key => key;
            public FSharpOption<string> Relation => relation;
            public DeclarationReference Declaration => declaration;
            public FSharpList<DeclarationReference> Containers => containers;
            public string Name => name;
            public bool IsResult => isResult;
            public CodeUsageFlags Flags => flags;
            public Link Link => link;
        }

        /// <summary>The local link of a usage and its anchoring info, when it has one.</summary>
        public static Tuple<Link, FSharpValueOption<LinkInfo>> split(Link link) =>
            link is Link.ExternalReferenceLink e
                ? Tuple.Create(e.Item.Local.Localize, FSharpValueOption<LinkInfo>.NewValueSome(e.Item))
                : Tuple.Create(link.Localize, FSharpValueOption<LinkInfo>.ValueNone);

        /// <summary>The flags of a code-level usage: only procedure and trigger links carry them.</summary>
        public static CodeUsageFlags flagsOf(Link local) => local switch
        {
            Link.ProcedureLink p => p.Item3,
            Link.TriggerLink t => t.Item3,
            _ => CodeUsageFlags.None,
        };

        /// <summary>The identifier at the usage inside a procedure or trigger, when the link names it.</summary>
        public static FSharpValueOption<Syntax.Identifier> usageOf(Link local) => local switch
        {
            Link.ProcedureLink p => p.Item2,
            Link.TriggerLink t => t.Item2,
            _ => FSharpValueOption<Syntax.Identifier>.ValueNone,
        };

        /// <summary>The relation of a whole-object link as the usages dump names it (Extends, Implements, Customizes).</summary>
        public static FSharpOption<string> relationOf(Link local) =>
            local is Link.ExternalObjectLink o ? FSharpOption<string>.Some(o.metadata.IsSome ? o.metadata.Item.Name : local.Group) : null;

        /// <summary>
        /// The declaration a usage sits in (the innermost one of its resolution, which is outermost
        /// first) and the ones around it, outermost first.
        /// </summary>
        public static FSharpValueOption<Tuple<DeclarationReference, FSharpList<DeclarationReference>>> declarationOf(Link link)
        {
            var (_, info) = split(link);
            if (info.IsNone || info.Item.Resolution.IsDefaultOrEmpty)
                return FSharpValueOption<Tuple<DeclarationReference, FSharpList<DeclarationReference>>>.ValueNone;
            ImmutableArray<DeclarationReference> resolution = info.Item.Resolution;
            var containers = FSharpList<DeclarationReference>.Empty;
            for (int i = resolution.Length - 2; i >= 0; i--)
                containers = FSharpList<DeclarationReference>.Cons(resolution[i].Localize, containers);
            return FSharpValueOption<Tuple<DeclarationReference, FSharpList<DeclarationReference>>>.NewValueSome(
                Tuple.Create(resolution[resolution.Length - 1].Localize, containers));
        }

        /// <summary>
        /// Builds the forest over the links in their given order; links whose object is not in the
        /// index are left out. With groupDeclarations, sites are grouped under the declaration they
        /// sit in; without it every site hangs off its object.
        /// </summary>
        public static Forest<Key, Node> build(List<Link> links, WorkspaceSymbolIndex symbols, bool groupDeclarations)
        {
            var topology = new ForestTopologyBuilder<Key>(null, FSharpOption<bool>.Some(true));
            var nodes = new Dictionary<Key, Node>();
            for (int i = 0; i < links.Count; i++)
            {
                Link link = links[i];
                FSharpValueOption<int> objectSymbol = link.TryContextFreeObjectSymbol(symbols);
                if (objectSymbol.IsNone)
                    continue;
                int sym = objectSymbol.Item;
                var moduleKey = Key.NewModule(symbols.ModuleId(sym));
                if (!nodes.ContainsKey(moduleKey))
                {
                    nodes[moduleKey] = new Node(moduleKey, null, null, FSharpList<DeclarationReference>.Empty, symbols.Module(sym).Name, false, CodeUsageFlags.None, null);
                }
                var objectKey = Key.NewObject(sym);
                var (local, _) = split(link);
                FSharpOption<string> relation = relationOf(local);
                if (!nodes.TryGetValue(objectKey, out Node objectNode) || (relation != null && objectNode.relation == null))
                {
                    if (objectNode == null)
                        topology.Link(moduleKey, objectKey, null);
                    nodes[objectKey] = new Node(objectKey, relation ?? objectNode?.relation, null, FSharpList<DeclarationReference>.Empty, symbols.Name(sym), relation != null || (objectNode?.isResult ?? false), CodeUsageFlags.None, null);
                }
                if (relation != null)
                    continue;
                var siteKey = Key.NewSite(i);
                var declaration = declarationOf(link);
                if (!groupDeclarations || declaration.IsNone)
                {
                    topology.Link(objectKey, siteKey, null);
                    nodes[siteKey] = new Node(siteKey, null, null, FSharpList<DeclarationReference>.Empty, local.Group, false, flagsOf(local), link);
                    continue;
                }
                var (decl, containers) = declaration.Item;
                // A declaration is told apart by the ones around it too (the OnValidate triggers of two fields).
                var declarationKey = Key.NewDeclaration(sym, string.Join("/", containers.Append(decl).Select(d => d.Format(symbols, false))));
                // A link that names no usage inside its declaration is the declaration itself
                // being the reference site (a variable of the queried type, for example); a key's
                // field list is a line inside the key, a code line placed by its offset one inside its
                // procedure or trigger.
                bool declarationIsSite = usageOf(local).IsNone && decl is not DeclarationReference.KeyDeclarationReference && !Telemetry.ReferenceClosures.placedByOffset(link);
                if (!nodes.TryGetValue(declarationKey, out Node declarationNode))
                    topology.Link(objectKey, declarationKey, null);
                if (declarationNode == null || (declarationIsSite && !declarationNode.isResult))
                    nodes[declarationKey] = new Node(declarationKey, null, decl, containers, declarationName(decl, local),
                        declarationIsSite || (declarationNode?.isResult ?? false), declarationIsSite ? flagsOf(local) : declarationNode?.flags ?? CodeUsageFlags.None, null);
                if (!declarationIsSite)
                {
                    topology.Link(declarationKey, siteKey, null);
                    nodes[siteKey] = new Node(siteKey, null, null, FSharpList<DeclarationReference>.Empty, local.Group, false, flagsOf(local), link);
                }
            }
            return topology.ToImmutableForest(nodes, FuncConvert.FromFunc<Node, FSharpValueOption<Key>>(n => FSharpValueOption<Key>.NewValueSome(n.key)));
        }

        static string declarationName(DeclarationReference decl, Link local) =>
            decl.TryGetIdentifier is { } identifier ? identifier.Value.Name
            : local is Link.ProcedureLink p ? p.Item1.Name
            : local is Link.TriggerLink t ? t.Item1.Name
            : decl.Format(null, false);
    }
}
