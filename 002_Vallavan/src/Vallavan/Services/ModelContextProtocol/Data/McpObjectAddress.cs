/*
 * Represents the address of one AL object as a two-case union: Ref carries a structured
 * McpObjectRef and PrismPath carries a URI string. Values are made only through NewRef and
 * NewPrismPath, each wrapping its payload in the matching nested case class, and callers tell the
 * cases apart through IsRef, IsPrismPath or Tag. Equality, hashing and ordering first compare the
 * case, then the payload: the object reference for Ref, the URI string for PrismPath. JSON
 * conversion is handed to the converter named in the class attributes, and the debugger views show
 * each case by its payload.
 */
namespace Vallavan.Services.ModelContextProtocol.Data
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Microsoft.FSharp.Core;

    /// <summary>Address of a single AL object: 'ref' (objectName + objectKind + moduleId — usable without any prior Prism call) or 'prismPath' (an object-level Prism Path URI already obtained from a tool). 'prismPath' encodes no moduleId and fails with an ambiguity error when the same name and kind exist in more than one module — fall back to 'ref' then.</summary>
    [Serializable]
    [Description("Address of a single AL object: 'ref' (objectName + objectKind + moduleId — usable without any prior Prism call) or 'prismPath' (an object-level Prism Path URI already obtained from a tool). 'prismPath' encodes no moduleId and fails with an ambiguity error when the same name and kind exist in more than one module — fall back to 'ref' then.")]
    [McpData.DuPrismPathField("prismPath", "prismPathUri")]
    [System.Text.Json.Serialization.JsonConverter(typeof(McpObjectAddressJsonConverter))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class McpObjectAddress : IEquatable<McpObjectAddress>, IStructuralEquatable, IComparable<McpObjectAddress>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The internal constructor keeps subclasses within this assembly, so the two nested cases
        /// stay the only ones; DynamicDependency keeps fields, properties and nested types from
        /// being trimmed away.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(McpObjectAddress))]
        internal McpObjectAddress()
        {
        }

        /// <summary>Structured reference: objectName + objectKind + moduleId.</summary>
        [Description("Structured reference: objectName + objectKind + moduleId.")]
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static McpObjectAddress NewRef(McpObjectRef _objectRef) => new Ref(_objectRef);

        /// <summary>Whether the value is the 'Ref' case.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRef => this is Ref;

        /// <summary>Object-level Prism Path URI (e.g. prism:table/Sales%20Order), obtained from a tool — never constructed. Must be object-level, not declaration-level.</summary>
        [Description("Object-level Prism Path URI (e.g. prism:table/Sales%20Order), obtained from a tool — never constructed. Must be object-level, not declaration-level.")]
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static McpObjectAddress NewPrismPath(string _prismPathUri) => new PrismPath(_prismPathUri);

        /// <summary>Whether the value is the 'PrismPath' case.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPrismPath => this is PrismPath;

        /// <summary>The index of this case within its discriminated union.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag { get { if (this is PrismPath) { return 1; } else { return 0; } } }

        /// <summary>
        /// Backs the DebuggerDisplay attributes, rendering the value through F# structured printing
        /// with a limited depth.
        /// </summary>
        internal object __DebugDisplay() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpObjectAddress, string>>(new PrintfFormat<FSharpFunc<McpObjectAddress, string>, Unit, string, string, string>("%+0.8A")).Invoke(this); }

        /// <summary>Print this value as a string in F# pretty print format.</summary>
        public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpObjectAddress, string>>(new PrintfFormat<FSharpFunc<McpObjectAddress, string>, Unit, string, string, McpObjectAddress>("%+A")).Invoke(this); }

        #region Equality and comparison helper functions

        /// <summary>Compare values using the generic F# comparer.</summary>
        public int CompareTo(McpObjectAddress obj) {
          if (this != null) {
            if (obj != null) {
              McpObjectAddress _inst = this;
              // Tag 0 is Ref and 1 is PrismPath; comparing tags first lets mismatched cases return
              // without casting.
              var _tagThis = (_inst is PrismPath) ? (1) : (0);
              McpObjectAddress _inst2 = obj;
              var _tagThat = (_inst2 is PrismPath) ? (1) : (0);
              if (_tagThis == _tagThat) {
                if (this is Ref _thisRef) {
                  Ref _thatRef = (Ref)obj;
                  var _thisComp = LanguagePrimitives.GenericComparer;
                  // Ref payloads are compared with the generic F# comparer here, whereas the
                  // IComparer overload passes the caller's comparer through.
                  return _thisRef._objectRef.CompareTo(_thatRef._objectRef, _thisComp);
                } else{
                  PrismPath _thisPrismPath = (PrismPath)this;
                  PrismPath _thatPrismPath = (PrismPath)obj;
                  // Ordinal comparison is case-sensitive and culture-independent, so "prism:a" and
                  // "prism:A" sort apart.
                  return string.CompareOrdinal(_thisPrismPath._prismPathUri, _thatPrismPath._prismPathUri);
                }
              } else {
                // Different cases order by tag, so every Ref sorts before every PrismPath: Ref
                // against PrismPath gives 0 − 1 = −1.
                return _tagThis - _tagThat;
              }
            } else {
              // A non-null value sorts after null.
              return 1;
            }
         } else {
            if (obj != null) {
              return -1;
            } else {
              return 0;
            }
         }
        }

        /// <summary>Compute the hashcode of the given value using the provided equality comparer.</summary>
        public int GetHashCode(IEqualityComparer comp) {
          if (this != null) {
            int _tag = 0;
            if (this is Ref _refRef) {
              _tag = 0;
              // For Ref the tag term is (0 << 6) + (0 >> 2) = 0, so the hash is the constant plus
              // the payload hash, wrapping on overflow.
              return -1640531527 + (_refRef._objectRef.GetHashCode(comp) + ((_tag << 6) + (_tag >> 2)));
            } else {
              PrismPath _branch_prismPath = (PrismPath)this;
              _tag = 1;
              var _uri = _branch_prismPath._prismPathUri;
              // For PrismPath the tag term is (1 << 6) + (1 >> 2) = 64 + 0 = 64; a null URI
              // contributes 0, giving the constant plus 64, and the string hash ignores the
              // supplied comparer.
              return -1640531527 + (((_uri == null) ? 0 : _uri.GetHashCode()) + ((_tag << 6) + (_tag >> 2)));
            }
         } else {
            return 0;
         }
        }
        public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

        /// <summary>Check structural equality using the provided equality comparer.</summary>
        public bool Equals(McpObjectAddress obj, IEqualityComparer comp) {
          if (this != null) {
            if (obj != null) {
              McpObjectAddress _inst = this;
              var _tagThis = (_inst is PrismPath) ? (1) : (0);
              McpObjectAddress _inst2 = obj;
              var _tagThat = (_inst2 is PrismPath) ? (1) : (0);
              if (_tagThis == _tagThat) {
                if (this is Ref _refRef) {
                  Ref _thatRef = (Ref)obj;
                  // The supplied comparer is passed on for Ref payloads, while PrismPath URIs are
                  // always compared ordinally and case-sensitively.
                  return _refRef._objectRef.Equals(_thatRef._objectRef, comp);
                } else{
                  PrismPath _prismPath = (PrismPath)this;
                  PrismPath _thatPrismPath = (PrismPath)obj;
                  return string.Equals(_prismPath._prismPathUri, _thatPrismPath._prismPathUri);
                }
              } else {
                // Values of different cases are never equal, even if they name the same object.
                return false;
              }
            } else {
              return false;
            }
         } else {
            return obj == null;
         }
        }
        /// <summary>Check structural equality using the provided equality comparer.</summary>
        public bool Equals(object obj, IEqualityComparer comp) {
          // Any argument that is not an address, null included, yields false instead of throwing.
          var _target = obj as McpObjectAddress;
          if(_target is object) {
            return Equals(_target, comp);
          }
          return false;
        }
        /// <inheritdoc/>
        public bool Equals(McpObjectAddress obj) {
          if (this != null) {
            if (obj != null) {
              McpObjectAddress _inst = this;
              var _tagThis = (_inst is PrismPath) ? (1) : (0);
              McpObjectAddress _inst2 = obj;
              var _tagThat = (_inst2 is PrismPath) ? (1) : (0);
              if (_tagThis == _tagThat) {
                if (this is Ref _refRef) {
                  Ref _thatRef = (Ref)obj;
                  // Unlike the comparer overload, this uses the payload's own Equals.
                  return _refRef._objectRef.Equals(_thatRef._objectRef);
                } else{
                  PrismPath _prismPath = (PrismPath)this;
                  PrismPath _thatPrismPath = (PrismPath)obj;
                  return string.Equals(_prismPath._prismPathUri, _thatPrismPath._prismPathUri);
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
         } else {
            return obj == null;
         }
        }
        public sealed override bool Equals(object obj) {
            var _target = obj as McpObjectAddress;
            if(_target is object) {
                return Equals(_target);
            }
            return false;
        }
        /// <inheritdoc/>
        public int CompareTo(object obj) { return CompareTo((McpObjectAddress)obj); }

        /// <summary>Compare values using the provided comparer.</summary>
        public int CompareTo(object obj, IComparer comp) {
          // Same cast rule as the single-argument overload: a non-address argument throws before
          // any comparison is made.
          var _target = (McpObjectAddress)obj;
          if (this != null) {
            if (_target != null) {
              McpObjectAddress _inst = this;
              var _tagThis = (_inst is PrismPath) ? (1) : (0);
              McpObjectAddress _inst2 = _target;
              var _tagThat = (_inst2 is PrismPath) ? (1) : (0);
              if (_tagThis == _tagThat) {
                if (this is Ref _thisRef) {
                  Ref _thatRef = (Ref)_target;
                  // The caller's comparer reaches only Ref payloads; PrismPath URIs below still
                  // use ordinal order.
                  return _thisRef._objectRef.CompareTo(_thatRef._objectRef, comp);
                } else{
                  PrismPath _thisPrismPath = (PrismPath)this;
                  PrismPath _thatPrismPath = (PrismPath)_target;
                  return string.CompareOrdinal(_thisPrismPath._prismPathUri, _thatPrismPath._prismPathUri);
                }
              } else {
                return _tagThis - _tagThat;
              }
            } else {
              return 1;
            }
         } else {
            if (_target != null) {
              return -1;
            } else {
              return 0;
            }
         }
        }

        #endregion

        /// <summary>
        /// Case 0 of the union; Tag reports 0 for every value that is not a PrismPath.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(RefDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Ref : McpObjectAddress
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly McpObjectRef _objectRef;

            /// <summary>
            /// Internal so that NewRef stays the only way to build this case from outside the
            /// assembly.
            /// </summary>
            internal Ref(McpObjectRef _objectRef)
            {
                this._objectRef = _objectRef;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public McpObjectRef objectRef => _objectRef;
        }

        /// <summary>
        /// Case 1 of the union, holding an object-level URI that is stored as given, with no check
        /// that it is well-formed.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(PrismPathDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PrismPath : McpObjectAddress
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _prismPathUri;

            /// <summary>
            /// Internal so that NewPrismPath stays the only way to build this case from outside the
            /// assembly.
            /// </summary>
            internal PrismPath(string _prismPathUri)
            {
                this._prismPathUri = _prismPathUri;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string prismPathUri => _prismPathUri;
        }

        /// <summary>
        /// Debugger proxy for Ref, attached through DebuggerTypeProxy, that shows only the payload
        /// under its public name and hides the wrapped instance.
        /// </summary>
        internal class RefDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Ref _obj;

            public RefDebugView(Ref obj)
            {
                _obj = obj;
            }

            public McpObjectRef objectRef => _obj._objectRef;
        }

        /// <summary>
        /// Debugger proxy for PrismPath that shows only the URI and hides the wrapped instance.
        /// </summary>
        internal class PrismPathDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PrismPath _obj;

            public PrismPathDebugView(PrismPath obj)
            {
                _obj = obj;
            }

            public string prismPathUri => _obj._prismPathUri;
        }
    }
}
