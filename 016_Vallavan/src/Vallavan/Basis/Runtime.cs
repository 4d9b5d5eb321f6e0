/*
 * Defines the access-control building blocks: a two-valued set operator, composite tokens that
 * combine two child tokens, a mutable token source that tracks a current set of controls and logs
 * every change, an exception carrying a denied control, and small value types for language tags,
 * language pairs and a mutable box. An AccessControlTokenExpression uses SetOperator to decide
 * both its membership test and its control set, so both follow the same operator.
 * AccessControlTokenSource keeps its controls in a shared FSharpRef cell. Each of its public
 * operations, except Dispose, first calls usage.Guard with its descriptor and then funnels changes
 * through updateUnguarded, which diffs old and new sets before replacing them.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using AgentRuntime;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.Basis.Cleanup;
namespace Vallavan.Basis
{
    /// <summary>
    /// Two-case sum type whose only instances are the singletons built in the static constructor,
    /// so the Tag value (0 for Union, 1 for Intersection) fully identifies a value and drives
    /// equality, hashing and ordering.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class SetOperator : IEquatable<SetOperator>, IStructuralEquatable, IComparable<SetOperator>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case discriminator; Union and Intersection are the only instances created, so it is 0 or
        /// 1 for both of them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly SetOperator _unique_Union;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly SetOperator _unique_Intersection;
        /// <summary>
        /// Internal so that new instances can only come from this assembly; every other caller
        /// reaches the two cases through the static Union and Intersection properties.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SetOperator))]
        [DebuggerNonUserCode]
        internal SetOperator(int _tag)
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static SetOperator Union
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_Union;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsUnion
        {
            [DebuggerNonUserCode]
            get
            {
                // Compares the tag rather than the reference, so it gives the same answer even for
                // an instance other than the cached singleton.
                return Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static SetOperator Intersection
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_Intersection;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsIntersection
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        [DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay()
        {
            // Debugger text built with structured printf formatting, the same mechanism ToString
            // uses.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SetOperator, string>, Unit, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SetOperator, string>, Unit, string, string, SetOperator>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by tag, so Union (0) sorts before Intersection (1): Union.CompareTo(Intersection)
        /// is 0 - 1 = -1. A null argument returns 1, placing null before every instance.
        /// </summary>
        public int CompareTo(SetOperator obj)
        {
            if (obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                if (num == num2)
                {
                    return 0;
                }
                return num - num2;
            }
            return 1;
        }

        public int CompareTo(object obj)
        {
            // A null argument casts to a null SetOperator and yields 1, while an object of any
            // other type makes the cast throw InvalidCastException.
            return CompareTo((SetOperator)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The supplied comparer is ignored; ordering depends only on the tag.
            return CompareTo((SetOperator)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The tag itself is the hash, which matches tag-based equality: Union hashes to 0,
            // Intersection to 1.
            return _tag;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(SetOperator obj, IEqualityComparer comp)
        {
            if (obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                return num == num2;
            }
            return false;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            SetOperator other = obj as SetOperator;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(SetOperator obj)
        {
            if (obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                return num == num2;
            }
            return false;
        }

        /// <summary>
        /// Anything that is not a SetOperator, including null, compares unequal; otherwise equality
        /// reduces to equal tags.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            SetOperator other = obj as SetOperator;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        public char Symbol
        {
            get
            {
                // Only tag 1 yields the second character; every other tag yields the first,
                // matching the Union/Intersection split in Name.
                if (Tag != 1)
                {
                    return '\u222a';
                }
                return '\u2229';
            }
        }

        public string Name
        {
            get
            {
                // Same rule as Symbol: tag 1 is Intersection, anything else is reported as Union.
                if (Tag != 1)
                {
                    return "Union";
                }
                return "Intersection";
            }
        }
        /// <summary>
        /// Creates the one shared instance of each case before any static property reads the
        /// backing fields.
        /// </summary>
        static SetOperator()
        {
            _unique_Union = new SetOperator(0);
            _unique_Intersection = new SetOperator(1);
        }
    }
    [Serializable]
    [Sealed]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed partial class AccessControlTokenExpression : IAccessControlToken
    {
        /// <summary>
        /// The two operands and the operator are fixed once the instance is constructed; the
        /// members below only read them.
        /// </summary>
        internal IAccessControlToken token2;
        internal IAccessControlToken token1;
        internal SetOperator @operator;
        /// <summary>
        /// Factory that returns the expression typed as the interface, so callers can nest
        /// expressions as operands of further expressions.
        /// </summary>
        public static IAccessControlToken New(SetOperator @operator, IAccessControlToken token1, IAccessControlToken token2)
        {
            return new AccessControlTokenExpression(@operator, token1, token2);
        }

        string IAccessControlToken.Name
        {
            get
            {
                // Builds a readable label from the operand names, for example Intersection over
                // tokens named "a" and "b" gives "Intersection{a,b}"; nested expressions yield
                // nested braces.
                return string.Concat(new string[6]
                {
                    (@operator.Tag == 1) ? "Intersection" : "Union",
                    "{",
                    token1.Name,
                    ",",
                    token2.Name,
                    "}"
                });
            }
        }

        bool IAccessControlToken.Allows(AccessControl control)
        {
            // Intersection requires both operands to allow the control and skips token2 when
            // token1 refuses; Union accepts when either does and skips token2 when token1 already
            // allows.
            if (@operator.Tag == 1)
            {
                if (token1.Allows(control))
                {
                    return token2.Allows(control);
                }
                return false;
            }
            if (!token1.Allows(control))
            {
                return token2.Allows(control);
            }
            return true;
        }

        FSharpSet<AccessControl> IAccessControlToken.Controls
        {
            get
            {
                // Recomputes the control set from the operands on every read, so later changes in
                // the children show up here: Intersection keeps common controls, Union merges both
                // sets.
                if (@operator.Tag == 1)
                {
                    return SetModule.Intersect(token1.Controls, token2.Controls);
                }
                FSharpSet<AccessControl> controls = token1.Controls;
                FSharpSet<AccessControl> controls2 = token2.Controls;
                return controls + controls2;
            }
        }

        string IAccessControlToken.ToString(bool mnemonic, bool @short)
        {
            IAccessControlToken accessControlToken = this;
            // Formats the combined control set under the composite name from Name.
            return AccessControlToken.Format(accessControlToken.Controls, mnemonic, @short, accessControlToken.Name);
        }
    }
    [Serializable]
    [Sealed]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed partial class AccessControlTokenSource : IAccessControlTokenSource
    {
        internal string name;
        internal ILogger logger;
        internal string descriptor;
        internal ResourceTracker<AccessControlTokenSource> usage;
        /// <summary>
        /// Reference cell holding the current control set; updateUnguarded replaces its contents
        /// after logging the difference.
        /// </summary>
        internal FSharpRef<FSharpSet<AccessControl>> controls;
        internal IAccessControlToken token;
        public override string ToString()
        {
            // Calls usage.Guard with the descriptor before reading name or controls, as the other
            // members here do.
            usage.Guard(FSharpOption<string>.Some(descriptor));
            return string.Concat("AccessControlTokenSource{Name=\"", name, "\"; Token=", AccessControlToken.Format(controls.contents, false, true, name), "}");
        }

        public static IAccessControlTokenSource New(string name, ILogger logger)
        {
            return new AccessControlTokenSource(name, logger);
        }

        public static IAccessControlTokenSource NewReadOnly(string name, ILogger logger)
        {
            // Starts a source through its public interface and sets its desired state to Read
            // only, so the change goes through the usual guard and change logging.
            IAccessControlTokenSource obj = new AccessControlTokenSource(name, logger);
            obj.SetDesiredState(FSharpList<AccessControl>.Cons(AccessControl.Read, FSharpList<AccessControl>.Empty));
            return obj;
        }

        IAccessControlToken IAccessControlTokenSource.Token
        {
            get
            {
                // Calls Guard before handing out the token, so each access to Token passes the
                // same check as the mutating operations.
                usage.Guard(FSharpOption<string>.Some(descriptor));
                return token;
            }
        }

        void IAccessControlTokenSource.Grant(FSharpList<AccessControl> grantControls)
        {
            usage.Guard(FSharpOption<string>.Some(descriptor));
            // Adds the granted controls to the current set; duplicates collapse because both sides
            // are sets, so granting an existing control causes no logged change.
            FSharpSet<AccessControl> obj = new FSharpSet<AccessControl>(grantControls);
            update(controls.contents + obj);
        }

        void IAccessControlTokenSource.Revoke(FSharpList<AccessControl> revokeControls)
        {
            usage.Guard(FSharpOption<string>.Some(descriptor));
            // Set difference removes the listed controls; naming a control that is not held has no
            // effect.
            FSharpSet<AccessControl> obj = new FSharpSet<AccessControl>(revokeControls);
            update(controls.contents - obj);
        }

        void IAccessControlTokenSource.SetDesiredState(FSharpList<AccessControl> controls)
        {
            usage.Guard(FSharpOption<string>.Some(descriptor));
            // Replaces the whole set with the given list, letting updateUnguarded work out which
            // controls are granted and which revoked.
            update(new FSharpSet<AccessControl>(controls));
        }

        void IDisposable.Dispose()
        {
            // Delegates disposal to the usage tracker along with a thunk wrapping this source
            // rather than performing cleanup here.
            usage.DisposeSync(new AccessControlPredicates.AccessControlSourceThunk(this));
        }

        internal void updateUnguarded(FSharpSet<AccessControl> newControls)
        {
            // Diffs the new set against the current one: granted holds controls only in the new
            // set, revoked holds those only in the old. For old {A,B} and new {B,C}, granted is
            // {C} and revoked is {A}.
            FSharpSet<AccessControl> granted = newControls - controls.contents;
            FSharpSet<AccessControl> revoked = controls.contents - newControls;
            int count = granted.Count;
            int count2 = revoked.Count;
            // Four cases follow: nothing changed logs nothing, only revokes log at Information,
            // only grants log at Warning or Information, and mixed changes pick a level and log
            // through AccessChangeLogger.
            if (count == 0)
            {
                if (count2 != 0)
                {
                    logger.Information("Revoked {access:l} access for token {token} (now has {currentAccess:l} access).", AccessControlToken.Format(revoked, false, true, name), name, AccessControlToken.Format(newControls, false, true, name));
                }
            }
            else if (count2 == 0)
            {
                // A grant-only change logs at Warning when any granted control matches
                // DestructiveUpdateFilter, and at Information otherwise.
                if (SetModule.Exists(AccessControlPredicates.DestructiveUpdateFilter.Instance, granted))
                {
                    logger.Warning("Granted {access:l} access for token {token} (now has {currentAccess:l} access).", AccessControlToken.Format(granted, false, true, name), name, AccessControlToken.Format(newControls, false, true, name));
                }
                else
                {
                    logger.Information("Granted {access:l} access for token {token} (now has {currentAccess:l} access).", AccessControlToken.Format(granted, false, true, name), name, AccessControlToken.Format(newControls, false, true, name));
                }
            }
            else
            {
                // For mixed changes the level is chosen with DestructiveUpdateTest over the
                // granted controls only; revoked controls never raise the level.
                LogEventLevel level = SetModule.Exists(AccessControlPredicates.DestructiveUpdateTest.Instance, granted) ? LogEventLevel.Warning : LogEventLevel.Information;
                Typex_Serilog.LogWith(logger, level, new AccessControlPredicates.AccessChangeLogger(this, newControls, granted, revoked));
            }
            // The new set is stored in every case, including when nothing changed and nothing was
            // logged.
            controls.contents = newControls;
        }

        internal void update(FSharpSet<AccessControl> controls)
        {
            // Guarded entry point used by Grant, Revoke and SetDesiredState, which have already
            // called Guard themselves, so those paths run it twice.
            usage.Guard(FSharpOption<string>.Some(descriptor));
            updateUnguarded(controls);
        }

        internal void revokeUnguarded(FSharpList<AccessControl> revokeControls)
        {
            // Same set difference as Revoke but without calling Guard, for callers that must avoid
            // that check.
            FSharpSet<AccessControl> obj = new FSharpSet<AccessControl>(revokeControls);
            FSharpSet<AccessControl> controls = this.controls.contents;
            updateUnguarded(controls - obj);
        }
    }
    /// <summary>
    /// Exception reporting which control was refused, for which token name, with optional detail
    /// text; equality and hashing use those three values rather than reference identity.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class AccessControlException : Exception, IStructuralEquatable
    {
        internal AccessControl deniedControl;
        internal string tokenLabel;
        internal FSharpOption<string> detailText;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public AccessControl notAllowed
        {
            get
            {
                return deniedControl;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string tokenName
        {
            get
            {
                return tokenLabel;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> detail
        {
            get
            {
                return detailText;
            }
        }

        public AccessControlException(AccessControl notAllowed, string tokenName, FSharpOption<string> detail)
        {
            deniedControl = notAllowed;
            tokenLabel = tokenName;
            detailText = detail;
        }

        public AccessControlException()
        {
        }

        [DebuggerNonUserCode]
        protected AccessControlException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys must match the ones written in GetObjectData, or deserialization cannot
            // find the values.
            deniedControl = (AccessControl)info.GetValue("notAllowed@", typeof(AccessControl));
            tokenLabel = (string)info.GetValue("tokenName@", typeof(string));
            detailText = (FSharpOption<string>)info.GetValue("detail@", typeof(FSharpOption<string>));
        }

        [DebuggerNonUserCode]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base exception data is written first, then the three fields under the same keys the
            // serialization constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("notAllowed@", deniedControl);
            info.AddValue("tokenName@", tokenLabel);
            info.AddValue("detail@", detailText);
        }

        public override string Message
        {
            get
            {
                // The message is the structured print of the whole exception, so it reflects the
                // denied control, token name and detail.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AccessControlException, string>, Unit, string, string, AccessControlException>("%+A")).Invoke(this);
            }
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            // Mixes the fields in the order detail, tokenName, notAllowed, folding each into the
            // running value with shifts; a null tokenName contributes 0.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, detail) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((tokenName?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
            return -1640531527 + (notAllowed.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(Exception obj, IEqualityComparer comp)
        {
            // Only another AccessControlException can be equal; the control is compared with the
            // supplied comparer, the token name by ordinal string equality, then the detail.
            if (obj is AccessControlException other)
            {
                AccessControl accessControl = notAllowed;
                AccessControl access = other.notAllowed;
                if (accessControl.Equals(access, comp))
                {
                    if (string.Equals(tokenName, other.tokenName))
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, detail, other.detail);
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Non-exception objects and null are unequal; exceptions are passed to the typed
            // overload, which itself rejects other exception types.
            Exception exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception, comp);
            }
            return false;
        }

        public bool Equals(Exception obj)
        {
            if (obj is AccessControlException other)
            {
                if (notAllowed.Equals(other.notAllowed))
                {
                    if (string.Equals(tokenName, other.tokenName))
                    {
                        // Detail is compared with the generic structural equality for options, so
                        // two None values are equal.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(detail, other.detail);
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            Exception exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }
    /// <summary>
    /// Wraps a language name, such as a culture tag, with case-insensitive identity: "en-US" and
    /// "en-us" are equal and, through the same comparer, hash alike.
    /// </summary>
    [Serializable]
    [Struct]
    [CustomEquality]
    [NoComparison]
    [DebuggerDisplay("{Name}")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public readonly struct LanguageTag : IEquatable<LanguageTag>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string tagName;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name
        {
            [DebuggerNonUserCode]
            get
            {
                return tagName;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanguageTag))]
        public LanguageTag(string name)
        {
            tagName = name;
        }

        public static LanguageTag Of(string name)
        {
            return new LanguageTag(name);
        }

        public static FSharpValueOption<LanguageTag> TryOf(string name)
        {
            // Rejects null, empty and whitespace-only names by returning ValueNone, unlike Of and
            // the constructor, which accept any string.
            if (!string.IsNullOrWhiteSpace(name))
            {
                return FSharpValueOption<LanguageTag>.NewValueSome(new LanguageTag(name));
            }
            return FSharpValueOption<LanguageTag>.ValueNone;
        }

        public override int GetHashCode()
        {
            // Hashes with the case-insensitive comparer so the hash agrees with Equals; the
            // constant is only mixed in alongside it.
            return HashCode.Combine(4527058, StringComparer.OrdinalIgnoreCase.GetHashCode(tagName));
        }

        public override bool Equals(object other)
        {
            if (other is LanguageTag)
            {
                LanguageTag other2 = (LanguageTag)other;
                return ((IEquatable<LanguageTag>)this).Equals(other2);
            }
            return false;
        }

        public override string ToString()
        {
            return tagName;
        }

        public string EnglishName
        {
            get
            {
                // Builds a new CultureInfo on each read, so a name that .NET does not recognize as
                // a culture makes this property throw instead of returning a value.
                return new CultureInfo(tagName).EnglishName;
            }
        }

        bool IEquatable<LanguageTag>.Equals(LanguageTag other)
        {
            // Ordinal case-insensitive comparison; this is the only equality rule, and the object
            // override forwards here.
            return StringComparer.OrdinalIgnoreCase.Equals(tagName, other.tagName);
        }
    }
    /// <summary>
    /// Pairs a source and a target language tag; it declares no equality or comparison of its own,
    /// so compare the Source and Target tags directly.
    /// </summary>
    [Serializable]
    [Struct]
    [NoComparison]
    [NoEquality]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public readonly struct LanguageToLanguage
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly LanguageTag sourceTag;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly LanguageTag targetTag;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public LanguageTag Source
        {
            [DebuggerNonUserCode]
            get
            {
                return sourceTag;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public LanguageTag Target
        {
            [DebuggerNonUserCode]
            get
            {
                return targetTag;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanguageToLanguage))]
        public LanguageToLanguage(LanguageTag source, LanguageTag target)
        {
            sourceTag = source;
            targetTag = target;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LanguageToLanguage, string>, Unit, string, string, LanguageToLanguage>("%+A")).Invoke(this);
        }
    }
    /// <summary>
    /// Mutable heap box for a value-type value: holders of the same instance see each other's
    /// writes through Value, which a struct copy would not.
    /// </summary>
    [Serializable]
    [Sealed]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed class Ref<T> where T : struct
    {
        internal T storedValue;

        public T Value
        {
            [DebuggerNonUserCode]
            get
            {
                return storedValue;
            }
            [DebuggerNonUserCode]
            set
            {
                storedValue = value;
            }
        }
    }
}
