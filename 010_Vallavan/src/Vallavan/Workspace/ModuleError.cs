/*
 * Reports a required module that could not be resolved, as a single-case union whose one case
 * keeps the module reference and its required-module status. Callers build it with
 * NewModuleNotResolved, then cast to ModuleNotResolved to read Item1 and Item2. No equality is
 * defined, so two errors are equal only when they are the same reference.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A required module that resolution could not find (with what was required of it); the workspace is still usable.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class ModuleError
{
    internal readonly int _tag;

    internal ModuleError(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int ModuleNotResolved = 0;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static ModuleError NewModuleNotResolved(ModuleRef item1, RequiredModuleStatus item2) => new ModuleNotResolved(item1, item2);
    public bool IsModuleNotResolved => _tag == 0;

    [Serializable]
    public sealed class ModuleNotResolved : ModuleError
    {
        internal readonly ModuleRef item1;
        internal readonly RequiredModuleStatus item2;
        internal ModuleNotResolved(ModuleRef item1, RequiredModuleStatus item2) : base(0)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public ModuleRef Item1 => item1;
        public RequiredModuleStatus Item2 => item2;
    }

    /// <summary>
    /// Returns both items, so ToString prints the case name and each item's text, separated by
    /// spaces; a null item prints as an empty string.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((ModuleNotResolved)this).item1, ((ModuleNotResolved)this).item2 },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "ModuleNotResolved" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


}
