/*
 * Gives a workspace its own identity type by wrapping a single Ulid. Equality, hashing and
 * ordering all compare only that Ulid through F# generic comparison, so two ids are equal exactly
 * when their Ulids are equal. New() makes a fresh id, and Item and Value both return the same
 * wrapped Ulid.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public readonly struct WorkspaceId :
        IEquatable<WorkspaceId>,
        System.Collections.IStructuralEquatable,
        IComparable<WorkspaceId>,
        IComparable,
        System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Hidden from the debugger's field view, which shows __DebugDisplay instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Ulid item;

        private WorkspaceId(Ulid item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static WorkspaceId NewWorkspaceId(Ulid item)
        {
            return new WorkspaceId(item);
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Ulid Item => item;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag => 0;

        [DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay()
        {
            // Formats the whole value with the %+0.8A pattern for the debugger display.
            return ExtraTopLevelOperators
                .PrintFormatToString(
                    new PrintfFormat<FSharpFunc<WorkspaceId, string>, Unit, string, string, string>("%+0.8A"))
                .Invoke(this);
        }

        public override string ToString()
        {
            // Item and Value are the same Ulid, so it appears twice in the text.
            return $"WorkspaceId {{ Item = {this.Item}, Value = {this.Value} }}";
        }

        public int CompareTo(WorkspaceId obj)
        {
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                LanguagePrimitives.GenericComparer,
                this.item,
                obj.item);
        }

        public int CompareTo(object obj)
        {
            // A null or a value of any other type makes the cast throw instead of returning an
            // ordering.
            return CompareTo((WorkspaceId)obj);
        }

        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            var tupledArg = (WorkspaceId)obj;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.item, tupledArg.item);
        }

        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int num = 0;
            num = 0;
            // num is still 0 here, so both shift terms are 0 and the result is the constant plus
            // the Ulid hash. For example, a Ulid hash of 5 gives 5 - 1640531527, and the sum wraps
            // on int overflow.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.item) +
                                 ((num <<
                                   6) +
                                  (num >>
                                   2)));
            return num;
        }

        public override int GetHashCode()
        {
            // Uses F# generic equality so this agrees with Equals(WorkspaceId).
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(WorkspaceId obj, System.Collections.IEqualityComparer comp)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.item, obj.item);
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            var workspaceId = obj as WorkspaceId?;
            // Unlike CompareTo(object), a null or a value of another type gives false rather than
            // an exception.
            return workspaceId != null ? Equals(workspaceId.GetValueOrDefault(), comp) : false;
        }

        public Ulid Value => item;

        public static WorkspaceId New()
        {
            // Each call draws a new Ulid, so two calls give two different ids.
            return NewWorkspaceId(Ulid.NewUlid());
        }

        public bool Equals(WorkspaceId obj)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.item, obj.item);
        }

        public override bool Equals(object obj)
        {
            var workspaceId = obj as WorkspaceId?;
            return workspaceId != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(item, workspaceId.GetValueOrDefault().item);
        }
    }
}
