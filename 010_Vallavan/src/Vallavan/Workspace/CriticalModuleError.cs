/*
 * Reports a workspace-breaking error as one of two cases. UnusableWorkspace holds the list of
 * exceptions from failed resolution, and DependencyVersionConflict holds the dependency's
 * ModuleRef and the conflict. Like the other unions, it keeps an integer tag and a Payload array
 * for ToString. It defines no equality or hashing of its own. PrettyPrint turns either case into a
 * readable sentence.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Workspace;

/// <summary>
/// An error that makes the workspace unusable: resolution failed with these exceptions, or the versions required of a dependency conflict.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class CriticalModuleError
{
    /// <summary>
    /// 0 for UnusableWorkspace and 1 for DependencyVersionConflict, set by the subclass
    /// constructor.
    /// </summary>
    internal readonly int _tag;

    internal CriticalModuleError(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int UnusableWorkspace = 0;
        public const int DependencyVersionConflict = 1;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static CriticalModuleError NewUnusableWorkspace(FSharpList<Exception> item) => new UnusableWorkspace(item);
    public bool IsUnusableWorkspace => _tag == 0;

    [Serializable]
    public sealed class UnusableWorkspace : CriticalModuleError
    {
        internal readonly FSharpList<Exception> item;
        internal UnusableWorkspace(FSharpList<Exception> item) : base(0)
        {
            this.item = item;
        }
        public FSharpList<Exception> Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static CriticalModuleError NewDependencyVersionConflict(ModuleRef _dependencyModuleId, VersionConstraintsConflict _conflict) => new DependencyVersionConflict(_dependencyModuleId, _conflict);
    public bool IsDependencyVersionConflict => _tag == 1;

    [Serializable]
    public sealed class DependencyVersionConflict : CriticalModuleError
    {
        internal readonly ModuleRef _dependencyModuleId;
        internal readonly VersionConstraintsConflict _conflict;
        internal DependencyVersionConflict(ModuleRef _dependencyModuleId, VersionConstraintsConflict _conflict) : base(1)
        {
            this._dependencyModuleId = _dependencyModuleId;
            this._conflict = _conflict;
        }
        public ModuleRef dependencyModuleId => _dependencyModuleId;
        public VersionConstraintsConflict conflict => _conflict;
    }

    private object[] Payload => _tag switch
    {
        0 => new object[] { ((UnusableWorkspace)this).item },
        1 => new object[] { ((DependencyVersionConflict)this)._dependencyModuleId, ((DependencyVersionConflict)this)._conflict },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "UnusableWorkspace", "DependencyVersionConflict" };

    /// <summary>
    /// Shows the case name and each field through its own ToString, unlike the fixed wording that
    /// PrettyPrint builds.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


    /// <summary>The error as text; <paramref name="detailed"/> adds the inner exceptions' messages.</summary>
    public string PrettyPrint(bool detailed)
    {
        if (this is UnusableWorkspace unusable)
        {
            string text = "The workspace cannot be used: module resolution failed.";
            // With detailed set, each exception message follows the base sentence on its own line,
            // indented by two spaces; two exceptions add two such lines. An empty list adds
            // nothing.
            return detailed ? text + string.Concat(System.Linq.Enumerable.Select(unusable.item, ex => System.Environment.NewLine + "  " + ex.Message)) : text;
        }
        // Any value that is not UnusableWorkspace is taken as the only other case,
        // DependencyVersionConflict.
        var conflict = (DependencyVersionConflict)this;
        // Both fields are joined in through their ToString, and the sentence ends with a period
        // after the conflict text.
        return "The versions required of " + conflict._dependencyModuleId + " conflict: " + conflict._conflict + ".";
    }

}
