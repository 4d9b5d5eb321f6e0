/*
 * Supplies fold callbacks for object declarations and their bodies whose result type is F# unit:
 * queries, XML ports, control add-ins, enums and enum extensions, named and numbered objects and
 * their extensions, and .NET assembly blocks. Each callback is a stateless singleton reached
 * through Instance. Object-level folders ignore their already-folded sub-accumulators and return
 * unit, while body-level folders forward the Result of the accumulator they receive. Where a
 * callback needs six curried inputs, a five-argument folder returns a small closure that captures
 * them and waits for the position array. NodePathCollector appends visited paths to a builder, and
 * SubpathStepSequence holds the state of a lazily generated sequence of path steps.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathResolution {
    internal sealed partial class QueryBodyPassThrough : OptimizedClosures.FSharpFunc<NodePath, int, string, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.QueryElements, System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, Unit>, ImmutableArray<Vallavan.Syntax.Position>, Unit> {
        /// <summary>
        /// Returns the Result already computed for the query body accumulator. ctx, id, name and
        /// the position array p are accepted to match the fold signature but do not change the
        /// result.
        /// </summary>
        public override Unit Invoke(NodePath ctx, int id, string name, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.QueryElements, System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, Unit> qbacc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return qbacc.Result;
        }
        /// <summary>
        /// One shared instance is enough because the folder has no fields, so callers can pass
        /// Instance instead of allocating a new folder.
        /// </summary>
        internal static readonly QueryBodyPassThrough Instance = new QueryBodyPassThrough();
    }
    
    /// <summary>
    /// Folds a whole XML port from its property accumulator, optional schema, optional request-page
    /// section and code sections. With a unit result there is nothing to combine, so it returns
    /// unit.
    /// </summary>
    [Serializable]
    internal sealed class XmlPortFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Property, Unit>, FSharpOption<Folder.Folded<Vallavan.Syntax.XmlPortSchema, Unit>>, FSharpOption<Folder.Folded<System.Tuple<Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, ImmutableArray<Vallavan.Syntax.Position>>, Unit>>, Folder.Folded<System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, Unit>, Unit> {
        /// <summary>
        /// Returning null is how F# unit is represented in .NET. The option arguments sacc and
        /// rpacc may be None, which is also null at runtime, but they are never dereferenced here,
        /// so absent sections cannot fail.
        /// </summary>
        public override Unit Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, Unit> pacc, FSharpOption<Folder.Folded<Vallavan.Syntax.XmlPortSchema, Unit>> sacc, FSharpOption<Folder.Folded<System.Tuple<Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, ImmutableArray<Vallavan.Syntax.Position>>, Unit>> rpacc, Folder.Folded<System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, Unit> cacc)
        {
            return null;
        }
        internal static readonly XmlPortFolder Instance = new XmlPortFolder();
    }
    
    /// <summary>
    /// Body-level counterpart to XmlPortFolder. It receives the object id, the name and the folded
    /// tuple of property, optional schema, optional request page and code sections.
    /// </summary>
    [Serializable]
    internal sealed class XmlPortBodyFolder : OptimizedClosures.FSharpFunc<NodePath, int, string, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.XmlPortSchema>, FSharpOption<System.Tuple<Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, ImmutableArray<Vallavan.Syntax.Position>>>, System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, Unit>, ImmutableArray<Vallavan.Syntax.Position>, Unit> {
        /// <summary>
        /// Passes xbacc.Result through unchanged, so the value produced by folding the body members
        /// becomes the body's value.
        /// </summary>
        public override Unit Invoke(NodePath ctx, int id, string name, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.XmlPortSchema>, FSharpOption<System.Tuple<Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, ImmutableArray<Vallavan.Syntax.Position>>>, System.Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, Unit> xbacc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return xbacc.Result;
        }
        internal static readonly XmlPortBodyFolder Instance = new XmlPortBodyFolder();
    }
    
    /// <summary>
    /// Folds a control add-in from its property, procedure and event accumulators and returns unit
    /// without inspecting any of them.
    /// </summary>
    [Serializable]
    internal sealed class ControlAddInFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Property, Unit>, Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, Unit>, Folder.Folded<Vallavan.Syntax.EventDeclaration, Unit>, Unit> {
        /// <summary>
        /// Returns null, the .NET form of F# unit.
        /// </summary>
        public override Unit Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, Unit> pacc, Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, Unit> pdacc, Folder.Folded<Vallavan.Syntax.EventDeclaration, Unit> edacc)
        {
            return null;
        }
        internal static readonly ControlAddInFolder Instance = new ControlAddInFolder();
    }
    
    /// <summary>
    /// Unlike the numbered folders, the control add-in body takes only a name, with no integer id,
    /// before the member accumulator and positions.
    /// </summary>
    [Serializable]
    internal sealed class ControlAddInBodyFolder : OptimizedClosures.FSharpFunc<NodePath, string, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration>, Unit>, ImmutableArray<Vallavan.Syntax.Position>, Unit> {
        public override Unit Invoke(NodePath ctx, string name, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration>, Unit> bacc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            // Forwards the member accumulator's Result regardless of ctx, name or p.
            return bacc.Result;
        }
        internal static readonly ControlAddInBodyFolder Instance = new ControlAddInBodyFolder();
    }
    
    /// <summary>
    /// Enum-level folder taking property and enum value accumulators; it returns unit and reads
    /// neither of them.
    /// </summary>
    [Serializable]
    internal sealed class EnumFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Property, Unit>, Folder.Folded<Vallavan.Syntax.EnumValue, Unit>, Unit> {
        public override Unit Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, Unit> pacc, Folder.Folded<Vallavan.Syntax.EnumValue, Unit> vacc)
        {
            return null;
        }
        internal static readonly EnumFolder Instance = new EnumFolder();
    }

    /// <summary>
    /// Needs six curried inputs: ctx, id, name, interfaces, bacc and the positions.
    /// OptimizedClosures.FSharpFunc covers at most five arguments, so Invoke takes the first five
    /// and returns an EnumBodyClosure for the sixth.
    /// </summary>
    [Serializable]
    internal sealed class EnumBodyFolder : OptimizedClosures.FSharpFunc<NodePath, int, string, FSharpList<Vallavan.Syntax.ObjectReference>, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, Unit>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit>>
    {
        /// <summary>
        /// Allocates a new closure on each call because the captured arguments differ each time,
        /// while the folder itself stays a shared singleton.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit> Invoke(NodePath ctx, int id, string name, FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, Unit> bacc)
        {
            return new EnumBodyClosure(this, ctx, id, name, interfaces, bacc);
        }
        
        internal static readonly EnumBodyFolder Instance = new EnumBodyFolder();
    }
    
    [Serializable]
    internal sealed class EnumBodyClosure : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit>
    {
        /// <summary>
        /// Back-reference to the folder that created this closure, hidden from debugger views.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public EnumBodyFolder Parent;
        public NodePath ctx;
        public int id;
        public string name;
        public FSharpList<Vallavan.Syntax.ObjectReference> interfaces;
        /// <summary>
        /// Accumulator whose Result the closure yields once the positions arrive.
        /// </summary>
        public Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, Unit> bacc;

        internal EnumBodyClosure(EnumBodyFolder parent, NodePath ctx, int id, string name, FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, Unit> bacc)
        {
            this.Parent = parent;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.interfaces = interfaces;
            this.bacc = bacc;
        }
        
        /// <summary>
        /// Completes the curried call by accepting the position array p and returning Result of the
        /// captured bacc. For example, Instance.Invoke(ctx, 1, "E", an empty interface list,
        /// bacc).Invoke(p) gives bacc.Result.
        /// </summary>
        public override Unit Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return this.bacc.Result;
        }
    }
    
    /// <summary>
    /// Uses the same six-argument split as EnumBodyFolder, but the fourth argument is the single
    /// ObjectReference of the extended enum instead of a list of interfaces.
    /// </summary>
    [Serializable]
    internal sealed class EnumExtensionBodyFolder : OptimizedClosures.FSharpFunc<NodePath, int, string, Vallavan.Syntax.ObjectReference, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, Unit>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit>>
    {
        public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit> Invoke(NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, Unit> bacc)
        {
            return new EnumExtensionBodyClosure(this, ctx, id, name, oref, bacc);
        }
        
        internal static readonly EnumExtensionBodyFolder Instance = new EnumExtensionBodyFolder();
    }
    
    /// <summary>
    /// Holds the first five enum-extension arguments until the position array is supplied.
    /// </summary>
    [Serializable]
    internal sealed class EnumExtensionBodyClosure : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public EnumExtensionBodyFolder Parent;
        public NodePath ctx;
        public int id;
        public string name;
        public Vallavan.Syntax.ObjectReference oref;
        public Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, Unit> bacc;

        internal EnumExtensionBodyClosure(EnumExtensionBodyFolder parent, NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, Unit> bacc)
        {
            this.Parent = parent;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.oref = oref;
            this.bacc = bacc;
        }
        
        /// <summary>
        /// Returns the captured bacc.Result; p does not affect it.
        /// </summary>
        public override Unit Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return this.bacc.Result;
        }
    }

    /// <summary>
    /// Body folder for objects identified by name alone. Four arguments fit the OptimizedClosures
    /// form directly, so no extra closure is needed.
    /// </summary>
    [Serializable]
    internal sealed class NamedBodyFolder : OptimizedClosures.FSharpFunc<NodePath, string, Folder.Folded<Vallavan.Syntax.Property, Unit>, ImmutableArray<Vallavan.Syntax.Position>, Unit>
    {
        public override Unit Invoke(NodePath ctx, string name, Folder.Folded<Vallavan.Syntax.Property, Unit> pracc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            // Forwards the property accumulator's Result unchanged.
            return pracc.Result;
        }
        
        internal static readonly NamedBodyFolder Instance = new NamedBodyFolder();
    }
    
    /// <summary>
    /// Named extension variant that adds the ObjectReference of the extended object. That makes
    /// five arguments, which still fits the five-argument closure form.
    /// </summary>
    [Serializable]
    internal sealed class NamedExtensionBodyFolder : OptimizedClosures.FSharpFunc<NodePath, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Vallavan.Syntax.Property, Unit>, ImmutableArray<Vallavan.Syntax.Position>, Unit>
    {
        public override Unit Invoke(NodePath ctx, string name, Vallavan.Syntax.ObjectReference oref, Folder.Folded<Vallavan.Syntax.Property, Unit> pracc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            // The extended object's reference does not influence the result; only pracc.Result is
            // returned.
            return pracc.Result;
        }
        
        internal static readonly NamedExtensionBodyFolder Instance = new NamedExtensionBodyFolder();
    }
    
    /// <summary>
    /// Numbered objects carry an integer id and a name before the property accumulator and
    /// positions, five arguments in all.
    /// </summary>
    [Serializable]
    internal sealed class NumberedBodyFolder : OptimizedClosures.FSharpFunc<NodePath, int, string, Folder.Folded<Vallavan.Syntax.Property, Unit>, ImmutableArray<Vallavan.Syntax.Position>, Unit>
    {
        public override Unit Invoke(NodePath ctx, int id, string name, Folder.Folded<Vallavan.Syntax.Property, Unit> pracc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            // Returns pracc.Result whatever id, name or positions are passed.
            return pracc.Result;
        }
        
        internal static readonly NumberedBodyFolder Instance = new NumberedBodyFolder();
    }
    
    /// <summary>
    /// An extension of a numbered object needs six inputs: ctx, id, name, oref, pracc and the
    /// positions. Like the enum folders, it therefore returns a NumberedExtensionBodyClosure that
    /// waits for the positions.
    /// </summary>
    [Serializable]
    internal sealed class NumberedExtensionBodyFolder : OptimizedClosures.FSharpFunc<NodePath, int, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Vallavan.Syntax.Property, Unit>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit>>
    {
        public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit> Invoke(NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Folder.Folded<Vallavan.Syntax.Property, Unit> pracc)
        {
            // Creates a fresh closure per call holding this call's arguments.
            return new NumberedExtensionBodyClosure(this, ctx, id, name, oref, pracc);
        }
        
        internal static readonly NumberedExtensionBodyFolder Instance = new NumberedExtensionBodyFolder();
    }
    
    /// <summary>
    /// Holds the first five arguments. Unlike the enum closures, it captures a plain property
    /// accumulator rather than a property-and-enum-value tuple.
    /// </summary>
    [Serializable]
    internal sealed class NumberedExtensionBodyClosure : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, Unit>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public NumberedExtensionBodyFolder Parent;
        public NodePath ctx;
        public int id;
        public string name;
        public Vallavan.Syntax.ObjectReference oref;
        public Folder.Folded<Vallavan.Syntax.Property, Unit> pracc;

        internal NumberedExtensionBodyClosure(NumberedExtensionBodyFolder parent, NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Folder.Folded<Vallavan.Syntax.Property, Unit> pracc)
        {
            this.Parent = parent;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.oref = oref;
            this.pracc = pracc;
        }
        
        /// <summary>
        /// Returns pracc.Result once the positions are supplied.
        /// </summary>
        public override Unit Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return this.pracc.Result;
        }
    }

    /// <summary>
    /// Has the same signature and result as NamedBodyFolder: the property accumulator's Result.
    /// </summary>
    [Serializable]
    internal sealed class SecondNamedBodyFolder : OptimizedClosures.FSharpFunc<NodePath, string, Folder.Folded<Vallavan.Syntax.Property, Unit>, ImmutableArray<Vallavan.Syntax.Position>, Unit>
    {
        public override Unit Invoke(NodePath ctx, string name, Folder.Folded<Vallavan.Syntax.Property, Unit> pracc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return pracc.Result;
        }
        
        internal static readonly SecondNamedBodyFolder Instance = new SecondNamedBodyFolder();
    }
    
    /// <summary>
    /// Folds a .NET block from its property and assembly accumulators and returns unit.
    /// </summary>
    [Serializable]
    internal sealed class DotNetFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Property, Unit>, Folder.Folded<Vallavan.Syntax.DotNetAssembly, Unit>, Unit> {
        public override Unit Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, Unit> pacc, Folder.Folded<Vallavan.Syntax.DotNetAssembly, Unit> dnaacc)
        {
            return null;
        }
        internal static readonly DotNetFolder Instance = new DotNetFolder();
    }
    
    /// <summary>
    /// Body of a .NET block, taking a name, the folded property-and-assembly tuple, and positions;
    /// it forwards bacc.Result.
    /// </summary>
    [Serializable]
    internal sealed class DotNetBodyFolder : OptimizedClosures.FSharpFunc<NodePath, string, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.DotNetAssembly>, Unit>, ImmutableArray<Vallavan.Syntax.Position>, Unit> {
        public override Unit Invoke(NodePath ctx, string name, Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.DotNetAssembly>, Unit> bacc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return bacc.Result;
        }
        internal static readonly DotNetBodyFolder Instance = new DotNetBodyFolder();
    }
    
    /// <summary>
    /// Side-effecting callback for iterating node paths. Each Invoke appends to the builder, so
    /// after an iteration the builder holds every visited path in visit order, duplicates included.
    /// </summary>
    [Serializable]
    internal sealed class NodePathCollector : FSharpFunc<NodePath, Unit> {
        /// <summary>
        /// Supplied at construction and shared with whoever created the collector. The collector
        /// only adds items and never clears or builds, so producing the final ImmutableArray is
        /// left to the holder of the builder.
        /// </summary>
        public ImmutableArray<NodePath>.Builder builder;

        internal NodePathCollector(ImmutableArray<NodePath>.Builder builder)
        {
            this.builder = builder;
        }
        
        public override Unit Invoke(NodePath item)
        {
            this.builder.Add(item);
            // Returns null as unit so the collector fits an F# unit-returning iterator.
            return null;
        }
    }

    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class SubpathStepSequence(
        NodePath nodePath,
        QNaming qnaming,
        Index.Symbol.WorkspaceSymbolIndex symbols,
        NodePath subpath,
        Syntax.Identifier identifier,
        int pc,
        Vallavan.Syntax.PrismPath.PrismPathStep current)
        : GeneratedSequenceBase<Vallavan.Syntax.PrismPath.PrismPathStep>
    {
        /// <summary>
        /// Inputs captured when the sequence is created: nodePath, qnaming, the workspace symbol
        /// index symbols, subpath and identifier. They are kept in fields so every resumed step can
        /// read them.
        /// </summary>
        public NodePath nodePath = nodePath;
        public QNaming qnaming = qnaming;
        public Index.Symbol.WorkspaceSymbolIndex symbols = symbols;
        public NodePath subpath = subpath;
        public Syntax.Identifier identifier = identifier;
        /// <summary>
        /// State number of the generated sequence. The generator resumes from it on each step, so
        /// it records where the previous step stopped.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int pc = pc;
        /// <summary>
        /// The step most recently produced, exposed as the enumerator's current value until the
        /// next step replaces it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Vallavan.Syntax.PrismPath.PrismPathStep current = current;
    }
}
