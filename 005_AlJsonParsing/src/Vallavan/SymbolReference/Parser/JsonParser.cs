using System;
using System.Text.Json;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using Vallavan.Syntax;
using System.Collections.Immutable;
using Vallavan.Basis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System.Collections.Generic;


namespace Vallavan.SymbolReference.Parser;

    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class  JsonSymbolStructureParser
    {
        /// <summary>
        /// Shared tracer for this parser; Parse opens an "Parse" activity on it for each
        /// enumeration of its result.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static ATrace trace {
          get {
            return Vallavan.SymbolReference.Parser.JsonSymbolStructureParser.traceValue;
          }
        }
        /// <summary>
        /// Object type names are read from this list in ParseObjects, so its order sets the order
        /// in which groups of objects appear in the output, whatever their order in the JSON.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static FSharpList<string> ObjectTypeNames {
          get {
            return Vallavan.SymbolReference.Parser.JsonSymbolStructureParser.objectTypeNamesValue;
          }
        }

        /// <summary>
        /// Lazily yields the symbol structures of a symbol document in a fixed order: all
        /// namespaces depth-first, then root-level objects, then AppId, Name, Publisher and Version
        /// metadata, then any InternalsVisibleTo entries. Nothing runs until the result is
        /// enumerated, and every JsonElement kept in the output still points into the document, so
        /// the JsonDocument must not be disposed while the sequence or its items are in use.
        /// </summary>
        public static IEnumerable<SymbolStructure> Parse(JsonDocument document,
                                                         JsonSymbolStructureParserOptions options)
        {
          // The activity lives as long as the enumeration; it is disposed when the sequence is
          // exhausted or its enumerator is disposed early.
          using (Activity matchValue = JsonSymbolStructureParser.trace.Info("Parse"))
          {


              // Because this is an iterator, a non-object root throws on the first MoveNext, not
              // when Parse is called.
              if (document.RootElement.ValueKind != JsonValueKind.Object)
              {


                throw new Exception("Root element must be an object.");
              }

              JsonElement root = document.RootElement;

              // Seq.Delay defers the root-object and metadata chain, so the required root
              // properties (AppId, Name, Publisher, Version) are read, and can throw if missing,
              // only after all namespace results have been consumed.
              IEnumerable<SymbolStructure> @enum = SeqModule.Append<SymbolStructure>(JsonSymbolStructureParser.ParseNamespaces(options, root, FSharpValueOption<NamespaceName>.ValueNone), SeqModule.Delay<SymbolStructure>(new RootObjectsFunc(options, root)));
                foreach (var item in @enum)
                {
                  yield return item;
                }
          }

        }

        /// <summary>
        /// Scans a full parse for the first object whose reference equals nameRef, passing true so
        /// parsed objects carry a name reference to compare against. TryFind stops at the first
        /// match, so later structures, including the required metadata, are never read in that
        /// case.
        /// </summary>
        public static FSharpValueOption<SymbolStructure> TryFindObjectSymbol(JsonDocument document, ObjectReference nameRef)
        {
            FSharpOption<SymbolStructure> c = SeqModule.TryFind<SymbolStructure>(new ObjectReferenceMatcher(nameRef), JsonSymbolStructureParser.Parse(document, new JsonSymbolStructureParserOptions(true)));
            // An F# None option is a null reference, so the null test turns the FSharpOption into
            // the struct value option this method returns.
            return (object)c != null ? FSharpValueOption<SymbolStructure>.NewValueSome(c.Value) : FSharpValueOption<SymbolStructure>.ValueNone;
        }

  private static readonly ATrace traceValue =
    Tracers.atrace(nameof(JsonSymbolStructureParser));

  private static readonly FSharpList<string> objectTypeNamesValue =
    SeqModule.ToList<string>(JsonSymbolStructureParser.objectTypes);

  internal static IEnumerable<SymbolStructure> ParseNamespace(JsonSymbolStructureParserOptions options,
                                                              JsonElement elem,
                                                              FSharpValueOption<NamespaceName> ns)
  {
    // GetProperty throws KeyNotFoundException if a namespace lacks "Name"; the name may be null if
    // the value is JSON null.
    string name = elem.GetProperty("Name").GetString();

    NamespaceName newNs;

    // A nested namespace extends its parent's path with its own name, while a top-level one starts
    // a new single-part path.
    if (ns.IsValueSome) {
      newNs = ns.Item.Append(name);
    } else {
      newNs = NamespaceName.Of(new string[] { name });
    }

    // Nested namespaces are yielded before this namespace's own objects, giving a depth-first,
    // pre-order walk.
    foreach (var item in JsonSymbolStructureParser.ParseNamespaces(options, elem, FSharpValueOption<NamespaceName>.NewValueSome(newNs)))
    {
      yield return item;
    }

    foreach (var item in JsonSymbolStructureParser.ParseObjects(options, elem, FSharpValueOption<NamespaceName>.NewValueSome(newNs)))
    {
      yield return item;
    }
  }

  internal static IEnumerable<SymbolStructure> ParseNamespaces(JsonSymbolStructureParserOptions options,
                                                               JsonElement elem,
                                                               FSharpValueOption<NamespaceName> ns)
  {
    JsonElement jsonElement;

    // A missing "Namespaces" property yields nothing; a present one must be an array, or
    // EnumerateArray throws InvalidOperationException.
    if (elem.TryGetProperty("Namespaces", out jsonElement)) {
      foreach (JsonElement namespace_ in jsonElement.EnumerateArray()) {
        foreach (var item in ParseNamespace(options, namespace_, ns)) {
          yield return item;
        }
      }
    }
  }

  internal static IEnumerable<SymbolStructure> ParseObject(JsonSymbolStructureParserOptions options,
                                                           JsonElement elem,
                                                           ObjectType objectType,
                                                           FSharpValueOption<NamespaceName> ns)
  {
    FSharpValueOption<Reference> c;
    JsonElement jsonElement;

    // The reference is set only when the option is on and "Name" is a JSON string; otherwise the
    // object is still produced, with no reference.
    if (elem.TryGetProperty("Name", out jsonElement)) {
      if (options.UseLowercaseKeyNames && jsonElement.ValueKind == JsonValueKind.String) {
        // The identifier comes from JSON rather than source text, so it gets a zero position.
        var identifier =
          new Identifier(jsonElement.GetString(), new Position(0, 0, 0, 0));

        c = FSharpValueOption<Reference>.NewValueSome(
                                                      Reference.NewNameReference(
                                                                                 new QualifiedName(
                                                                                     ImmutableArray.Create<Identifier>(
                                                                                         identifier))));
      } else
        c = FSharpValueOption<Reference>.ValueNone;
    } else
      c = FSharpValueOption<Reference>.ValueNone;

    FSharpValueOption<Reference> matchValue = c;
    // Exactly one structure is yielded per object element, carrying its namespace, type and the
    // raw element for later reading.
    yield return SymbolStructure.NewObject(new SymbolReferenceObject(ns, objectType, matchValue, elem));
  }

  internal static IEnumerable<SymbolStructure> ParseObjects(JsonSymbolStructureParserOptions options,
                                                            JsonElement elem,
                                                            FSharpValueOption<NamespaceName> ns)
  {
    // Each known type name is tried as a property of the element; absent ones are skipped, present
    // ones must hold arrays.
    foreach (string c in ObjectTypeNames) {

      JsonElement pc;

      if (elem.TryGetProperty(c, out pc)) {

        // The name is known to be in ObjectTypeNames, so its parsed option is unwrapped directly
        // with Value.
        ObjectType otype = Typex_Json_Al.ParseObjectType(c.AsSpan()).Value;

        foreach (JsonElement jsonElement in pc.EnumerateArray()) {
          foreach (var item in JsonSymbolStructureParser.ParseObject(options, jsonElement, otype, ns)) {
            yield return item;
          }
        }
      }
    }
  }

  /// <summary>
  /// Deferred producer for root objects; it holds the options and root and, when invoked, starts
  /// the metadata chain after those objects.
  /// </summary>
  [Serializable]
  internal sealed class RootObjectsFunc : FSharpFunc<Unit, IEnumerable<SymbolStructure>>
  {
    public JsonSymbolStructureParserOptions options;
    public JsonElement root;

    [DebuggerNonUserCode]
    internal RootObjectsFunc(JsonSymbolStructureParserOptions options, JsonElement root)
    {
      this.options = options;
      this.root = root;
    }

    public override IEnumerable<SymbolStructure> Invoke(Unit unitVar)
    {
      // The root's objects get no namespace, unlike objects found inside a namespace.
      return SeqModule.Append<SymbolStructure>(JsonSymbolStructureParser.ParseObjects(this.options, this.root, FSharpValueOption<NamespaceName>.ValueNone), SeqModule.Delay<SymbolStructure>(new AppIdMetadataFunc(this.root)));
    }
  }

  [Serializable]
  internal sealed class AppIdMetadataFunc : FSharpFunc<Unit, IEnumerable<SymbolStructure>>
  {
    public JsonElement root;

    [DebuggerNonUserCode]
    internal AppIdMetadataFunc(JsonElement root)
    {
      this.root = root;
    }

    public override IEnumerable<SymbolStructure> Invoke(Unit unitVar)
    {
      // AppId is required and must be a GUID string; GetProperty or GetGuid throws otherwise.
      JsonElement jsonElement = this.root.GetProperty("AppId");
      return SeqModule.Append<SymbolStructure>(SeqModule.Singleton<SymbolStructure>(SymbolStructure.NewMetadata(SymbolMetadata.NewAppId(jsonElement.GetGuid()))), SeqModule.Delay<SymbolStructure>(new NameMetadataFunc(this.root)));
    }
  }

  [Serializable]
  internal sealed class NameMetadataFunc : FSharpFunc<Unit, IEnumerable<SymbolStructure>>
  {
    public JsonElement root;


    [DebuggerNonUserCode]
    internal NameMetadataFunc(JsonElement root)
    {
      this.root = root;
    }

    public override IEnumerable<SymbolStructure> Invoke(Unit unitVar)
    {
      // The root "Name" property is required here, unlike in ParseObject where it is optional.
      JsonElement jsonElement = this.root.GetProperty("Name");
      return SeqModule.Append<SymbolStructure>(SeqModule.Singleton<SymbolStructure>(SymbolStructure.NewMetadata(SymbolMetadata.NewName(jsonElement.GetString()))), SeqModule.Delay<SymbolStructure>(new PublisherMetadataFunc(this.root)));
    }
  }

  [Serializable]
  internal sealed class PublisherMetadataFunc : FSharpFunc<Unit, IEnumerable<SymbolStructure>>
  {
    public JsonElement root;


    [DebuggerNonUserCode]
    internal PublisherMetadataFunc(JsonElement root)
    {
      this.root = root;
    }

    public override IEnumerable<SymbolStructure> Invoke(Unit unitVar)
    {
      // Publisher is required; GetProperty throws KeyNotFoundException if it is absent.
      JsonElement jsonElement = this.root.GetProperty("Publisher");
      return SeqModule.Append<SymbolStructure>(SeqModule.Singleton<SymbolStructure>(SymbolStructure.NewMetadata(SymbolMetadata.NewPublisher(jsonElement.GetString()))), SeqModule.Delay<SymbolStructure>(new VersionMetadataFunc(this.root)));
    }
  }

  [Serializable]
  internal sealed class VersionMetadataFunc : FSharpFunc<Unit, IEnumerable<SymbolStructure>>
  {
    public JsonElement root;


    [DebuggerNonUserCode]
    internal VersionMetadataFunc(JsonElement root)
    {
      this.root = root;
    }

    public override IEnumerable<SymbolStructure> Invoke(Unit unitVar)
    {
      // Version is kept as a string and handed on unchanged.
      JsonElement jsonElement = this.root.GetProperty("Version");
      return SeqModule.Append<SymbolStructure>(SeqModule.Singleton<SymbolStructure>(SymbolStructure.NewMetadata(SymbolMetadata.NewVersion(jsonElement.GetString()))), SeqModule.Delay<SymbolStructure>(new InternalsVisibleToFunc(this.root)));
    }
  }

  [Serializable]
  internal sealed class InternalsVisibleToFunc : FSharpFunc<Unit, IEnumerable<SymbolStructure>>
  {
    public JsonElement root;


    [DebuggerNonUserCode]
    internal InternalsVisibleToFunc(JsonElement root)
    {
      this.root = root;
    }

    public override IEnumerable<SymbolStructure> Invoke(Unit unitVar)
    {
      JsonElement jsonElement;

      // InternalsVisibleTo is the only optional root entry in the chain; when present, each array
      // item becomes one structure holding the raw element.
      if (this.root.TryGetProperty("InternalsVisibleTo", out jsonElement)) {
        return SeqModule.Map<JsonElement, SymbolStructure>(InternalsVisibleToMapper.Instance, ((IEnumerable<JsonElement>) jsonElement.EnumerateArray()));
      } else {
        return SeqModule.Empty<SymbolStructure>();
      }
    }
  }

  [Serializable]
  internal sealed class InternalsVisibleToMapper : FSharpFunc<JsonElement, SymbolStructure>
  {
    [DebuggerNonUserCode]
    internal InternalsVisibleToMapper() {}

    public override SymbolStructure Invoke(JsonElement element)
    {
      return SymbolStructure.NewInternalsVisibleTo(element);
    }

    /// <summary>
    /// The mapper keeps no state, so one shared instance serves every call.
    /// </summary>
    internal static readonly InternalsVisibleToMapper Instance = new InternalsVisibleToMapper();
  }

  [Serializable]
  internal sealed class ObjectReferenceMatcher : FSharpFunc<SymbolStructure, bool>
  {
    public ObjectReference nameRef;

    [DebuggerNonUserCode]
    internal ObjectReferenceMatcher(ObjectReference nameRef)
    {
      this.nameRef = nameRef;
    }

    /// <summary>
    /// Only structures that expose an object reference can match; any other kind returns false, and
    /// references are compared with ObjectReferenceEqualityComparer rather than default equality.
    /// </summary>
    public override bool Invoke(SymbolStructure result)
    {
      FSharpValueOption<ObjectReference> c = result.TryObjectReference;

      if (c.IsValueSome) {
        ObjectReference d = c.Item;

        return ObjectReferenceEqualityComparer.Instance.Equals(nameRef, d);
      } else {
        return false;
      }
    }
  }

}
