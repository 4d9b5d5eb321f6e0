/*
 * Defines two immutable records that compare by value: a procedure usage made of declaration and
 * usage numbers plus an object-scope flag, and an insight query made of optional table filters
 * plus operation and node-selector enums. Each type stores its fields once in the constructor and
 * exposes them through read-only properties. Each type builds equality, hashing and ordering from
 * every field. Ordering walks the fields in declaration order and stops at the first difference.
 * Hashing folds the same fields in reverse order through a shared shift-and-add mix.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    [Serializable]
    public sealed class OnPremProcedureUsage : IEquatable<OnPremProcedureUsage>, IStructuralEquatable, IComparable<OnPremProcedureUsage>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The backing fields are internal and hidden from the debugger; this type writes them only
        /// in its constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int DeclarationValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int UsageValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool ObjectScopeValue;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OnPremProcedureUsage))]
        public OnPremProcedureUsage(int declaration, int usage, bool isObjectScope)
        {
            this.DeclarationValue = declaration;
            this.UsageValue = usage;
            this.ObjectScopeValue = isObjectScope;
        }

        public int Declaration => this.DeclarationValue;

        public int Usage => this.UsageValue;

        public bool IsObjectScope => this.ObjectScopeValue;

        public override string ToString()
        {
            return $"OnPremProcedureUsage {{ Declaration = {this.Declaration}, Usage = {this.Usage}, IsObjectScope = {this.IsObjectScope} }}";
        }

        /// <summary>
        /// Compares Declaration, then Usage, then the flag with false before true. For example, (1,
        /// 5, false) against (1, 5, true) gives 0 - 1 = -1. (1, 9, true) against (2, 0, false)
        /// stops at Declaration and gives -1. A null argument sorts below any instance.
        /// </summary>
        public int CompareTo(OnPremProcedureUsage obj)
        {
            if (obj is null)
            {
                return 1;
            }

            int result = this.DeclarationValue.CompareTo(obj.DeclarationValue);
            if (result != 0)
            {
                return result;
            }

            result = this.UsageValue.CompareTo(obj.UsageValue);
            if (result != 0)
            {
                return result;
            }

            return (this.ObjectScopeValue ? 1 : 0) - (obj.ObjectScopeValue ? 1 : 0);
        }

        /// <summary>
        /// The cast throws InvalidCastException for an argument of another type, while null passes
        /// the cast and reaches the null check, returning 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((OnPremProcedureUsage)obj);
        }

        /// <summary>
        /// The comparer is ignored because all three fields are primitives compared directly, so
        /// this orders exactly like the typed overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return this.CompareTo((OnPremProcedureUsage)obj);
        }

        /// <summary>
        /// Folds the flag, then Usage, then Declaration: each step adds the field and a shift-mixed
        /// copy of the running hash to a fixed constant. Starting from 0 with the flag true, the
        /// first step gives -1640531527 + 1 = -1640531526. The comparer is unused, so both hash
        /// overloads return the same value.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + ((this.ObjectScopeValue ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.UsageValue + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.DeclarationValue + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is ignored, so this always agrees with Equals(OnPremProcedureUsage).
        /// </summary>
        public bool Equals(OnPremProcedureUsage obj, IEqualityComparer comp)
        {
            return this.Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is OnPremProcedureUsage other)
            {
                return this.Equals(other, comp);
            }

            return false;
        }

        /// <summary>
        /// Checks the same three fields that the hash folds, so equal instances always hash
        /// equally.
        /// </summary>
        public bool Equals(OnPremProcedureUsage obj)
        {
            if (obj is null)
            {
                return false;
            }

            return this.DeclarationValue == obj.DeclarationValue
                && this.UsageValue == obj.UsageValue
                && this.ObjectScopeValue == obj.ObjectScopeValue;
        }

        public override bool Equals(object obj)
        {
            if (obj is OnPremProcedureUsage other)
            {
                return this.Equals(other);
            }

            return false;
        }
    }

    /// <summary>
    /// The table filters are F# options, whose None is represented as null. Operations and node
    /// selector are enums, compared and hashed by their integer values.
    /// </summary>
    [Serializable]
    public sealed class RimdInsightQuery : IEquatable<RimdInsightQuery>, IStructuralEquatable, IComparable<RimdInsightQuery>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> TableNameValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<Guid> TableModuleValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RimdOperations OperationsValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RimdInsightNodeSelector NodeSelectorValue;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RimdInsightQuery))]
        public RimdInsightQuery(FSharpOption<string> tableName, FSharpOption<Guid> tableModule, RimdOperations operations, RimdInsightNodeSelector nodeSelector)
        {
            this.TableNameValue = tableName;
            this.TableModuleValue = tableModule;
            this.OperationsValue = operations;
            this.NodeSelectorValue = nodeSelector;
        }

        public FSharpOption<string> TableName => this.TableNameValue;

        public FSharpOption<Guid> TableModule => this.TableModuleValue;

        public RimdOperations Operations => this.OperationsValue;

        public RimdInsightNodeSelector NodeSelector => this.NodeSelectorValue;

        /// <summary>
        /// Because None options are null, this is true when a table name, a table module or both
        /// were supplied as Some.
        /// </summary>
        public bool HasTableFilter => this.TableName is not null || this.TableModule is not null;

        public override string ToString()
        {
            return $"RimdInsightQuery {{ TableName = {this.TableName}, TableModule = {this.TableModule}, Operations = {this.Operations}, NodeSelector = {this.NodeSelector}, HasTableFilter = {this.HasTableFilter} }}";
        }

        /// <summary>
        /// Routes through the comparer overload with F# generic comparison, so the typed and
        /// untyped overloads order queries the same way.
        /// </summary>
        public int CompareTo(RimdInsightQuery obj)
        {
            return this.CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return this.CompareTo((RimdInsightQuery)obj);
        }

        /// <summary>
        /// Orders by table name, then table module, then operations, then node selector. The option
        /// fields go through F# generic comparison with the given comparer, under which None sorts
        /// before any Some. A null argument returns 1, and an argument of another type throws on
        /// the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            RimdInsightQuery other = (RimdInsightQuery)obj;
            if (other is null)
            {
                return 1;
            }

            int result = LanguagePrimitives.GenericComparisonWithComparer(comp, this.TableNameValue, other.TableNameValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.GenericComparisonWithComparer(comp, this.TableModuleValue, other.TableModuleValue);
            if (result != 0)
            {
                return result;
            }

            result = ((int)this.OperationsValue).CompareTo((int)other.OperationsValue);
            if (result != 0)
            {
                return result;
            }

            return ((int)this.NodeSelectorValue).CompareTo((int)other.NodeSelectorValue);
        }

        /// <summary>
        /// Uses the same reverse-order fold as the procedure usage hash: node selector, operations,
        /// table module, then table name. The option fields are hashed through the supplied
        /// comparer, so hashing stays consistent with the comparer-based Equals overload.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + ((int)this.NodeSelectorValue + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.OperationsValue + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, this.TableModuleValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, this.TableNameValue) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The option fields are compared through the supplied comparer, while the enums are
        /// compared by value. A null argument is never equal.
        /// </summary>
        public bool Equals(RimdInsightQuery obj, IEqualityComparer comp)
        {
            if (obj is null)
            {
                return false;
            }

            return LanguagePrimitives.GenericEqualityWithComparer(comp, this.TableNameValue, obj.TableNameValue)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, this.TableModuleValue, obj.TableModuleValue)
                && this.OperationsValue == obj.OperationsValue
                && this.NodeSelectorValue == obj.NodeSelectorValue;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is RimdInsightQuery other)
            {
                return this.Equals(other, comp);
            }

            return false;
        }

        /// <summary>
        /// This is the path taken by IEquatable and by the object overload. It compares the options
        /// with F# structural equality instead of a caller-supplied comparer.
        /// </summary>
        public bool Equals(RimdInsightQuery obj)
        {
            if (obj is null)
            {
                return false;
            }

            return LanguagePrimitives.GenericEqualityER(this.TableNameValue, obj.TableNameValue)
                && LanguagePrimitives.GenericEqualityER(this.TableModuleValue, obj.TableModuleValue)
                && this.OperationsValue == obj.OperationsValue
                && this.NodeSelectorValue == obj.NodeSelectorValue;
        }

        public override bool Equals(object obj)
        {
            if (obj is RimdInsightQuery other)
            {
                return this.Equals(other);
            }

            return false;
        }
    }
}
