/*
 * Turns JSON symbol objects for codeunits, interfaces and tables into AlObject syntax values,
 * using function objects that each hold a JsonSymbolObjectAstParser and the element to parse. Each
 * parse step's Invoke walks the element's properties once. It dispatches on the property name,
 * ignoring case, to the parser's ParseProperties, ParseVariables, ParseMethods, ParseArray or
 * ParseStringArray, and keeps the last value read for each name. Small element and string mappers
 * wrap the parser's per-item methods in the FSharpFunc form that ParseArray and ParseStringArray
 * take. A static constructor sets the parser's trace and ParseCount, and a comparer matches
 * optional access modifiers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace AlJsonParsing
{
  internal static partial class ParserClosures
  {
    /// <summary>
    /// Static and shared by all threads; the attribute keeps it out of debugger variable views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int ParseState;

    /// <summary>
    /// Runs once, before the first use of a static member of ParserClosures itself, such as
    /// ParseState. Nested types have their own type initialisation, so using one of them does not
    /// by itself trigger this constructor.
    /// </summary>
    static ParserClosures()
    {
      // Replaces the parser's static trace with one typed by the parser class and built from
      // PrismActivitySources.activitySource.
      Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser.trace = new Vallavan.Basis.Trace<Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser>(Vallavan.Basis.PrismActivitySources.activitySource);
      // Volatile.Write stores with release semantics, so a thread that reads this 3 through a
      // volatile read also sees the trace assigned on the line before.
      Volatile.Write(ref Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser.ParseCount, 3);
    }

    /// <summary>
    /// Two options are equal when both are None or both are Some with modifiers that the default
    /// comparer finds equal. Some compared with None is always unequal.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalAccessModifierComparer : IEqualityComparer<FSharpOption<Vallavan.Syntax.VariableAccessModifier>>
    {
      bool IEqualityComparer<FSharpOption<Vallavan.Syntax.VariableAccessModifier>>.Equals(FSharpOption<Vallavan.Syntax.VariableAccessModifier> x, FSharpOption<Vallavan.Syntax.VariableAccessModifier> y)
      {
        FSharpOption<Vallavan.Syntax.VariableAccessModifier> fSharpOption = x;
        // An F# None option is null, so these null checks are the None tests.
        if (fSharpOption != null)
        {
          FSharpOption<Vallavan.Syntax.VariableAccessModifier> fSharpOption2 = y;
          if (fSharpOption2 != null)
          {
            // Example: x = Some(m) and y = Some(m) reach this branch, and the default comparer
            // returns true. With x = Some(m) and y = None, the inner test fails and control falls
            // through to return false.
            FSharpOption<Vallavan.Syntax.VariableAccessModifier> value = fSharpOption2;
            Vallavan.Syntax.VariableAccessModifier variableAccessModifier = value.Value;
            FSharpOption<Vallavan.Syntax.VariableAccessModifier> value2 = fSharpOption;
            Vallavan.Syntax.VariableAccessModifier variableAccessModifier2 = value2.Value;

            return EqualityComparer<Vallavan.Syntax.VariableAccessModifier>.Default.Equals(variableAccessModifier2, variableAccessModifier);
          }
        }
        else
        {
          // x is None here, so the pair is equal only when y is also None.
          if (y == null)
          {
            return true;
          }
        }
        return false;
      }
      /// <summary>
      /// The hash only separates None (0) from Some (1), so every Some value lands in one bucket.
      /// It stays consistent with Equals because equal options are either both None or both Some.
      /// </summary>
      int IEqualityComparer<FSharpOption<Vallavan.Syntax.VariableAccessModifier>>.GetHashCode(FSharpOption<Vallavan.Syntax.VariableAccessModifier> x)
      {
        return (x == null) ? 0 : 1;
      }
    }
    /// <summary>
    /// Defers parsing of a codeunit JSON object until Invoke is called. Invoke returns ValueSome or
    /// throws, and never returns ValueNone.
    /// </summary>
    [Serializable]
    internal sealed class CodeunitParseStep : FSharpFunc<Unit, FSharpValueOption<Vallavan.Syntax.AlObject>>
    {
      /// <summary>
      /// The parser whose Parse methods and unhandledProperty build each section of the codeunit.
      /// </summary>
      public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

      /// <summary>
      /// The JSON object to read. Its positions also become the codeunit's positions.
      /// </summary>
      public Vallavan.Basis.JsonPositionedElement element;
      internal CodeunitParseStep(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

      /// <summary>
      /// Builds a Codeunit from the element's Id, Name, ImplementedInterfaces, Properties,
      /// Variables and Methods, in a single pass over its properties.
      /// </summary>
      public override FSharpValueOption<Vallavan.Syntax.AlObject> Invoke(Unit unitVar0)
      {
        // Id and Name start as ValueNone. Every other section starts at its empty value, so a
        // property missing from the JSON leaves that section empty.
        FSharpValueOption<int> valueNone = FSharpValueOption<int>.ValueNone;
        FSharpValueOption<string> valueNone2 = FSharpValueOption<string>.ValueNone;
        FSharpList<Vallavan.Syntax.ObjectReference> empty = FSharpList<Vallavan.Syntax.ObjectReference>.Empty;
        FSharpList<Vallavan.Syntax.VariableDeclarations> empty2 = FSharpList<Vallavan.Syntax.VariableDeclarations>.Empty;
        Vallavan.Syntax.Property propertyEmpty = Vallavan.Syntax.Property.PropertyEmpty;
        Vallavan.Syntax.ProcedureDeclaration proceduerDeclarations = Vallavan.Syntax.ProcedureDeclaration.ProcedureDeclarationEmpty;
        ImmutableArray<Vallavan.Basis.JsonPositionedProperty> immutableArray = element.EnumerateObject();
        ImmutableArray<Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = immutableArray.GetEnumerator();
        // Names are matched ignoring case, and a repeated name overwrites the earlier value. For
        // example, "id": 5 followed by "ID": 7 leaves Id at 7.
        while (enumerator.MoveNext())
        {
          Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
          string name = current.Name;
          if (string.Equals("Id", name, StringComparison.OrdinalIgnoreCase))
          {
            // GetInt32 reads the value as a 32-bit integer. A non-integer or out-of-range value
            // fails here, before any later property is read.
            valueNone = FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
          }
          else
          {
            if (string.Equals("Name", name, StringComparison.OrdinalIgnoreCase))
            {
              valueNone2 = FSharpValueOption<string>.NewValueSome(current.Value.GetString());
            }
            else
            {
              if (string.Equals("ReferenceSourceFileName", name, StringComparison.OrdinalIgnoreCase))
              {
                // This property is skipped without reaching unhandledProperty.
                continue;
              }
              if (string.Equals("Properties", name, StringComparison.OrdinalIgnoreCase))
              {
                propertyEmpty = this.@this.ParseProperties(current.Value);
              }
              else
              {
                if (string.Equals("Variables", name, StringComparison.OrdinalIgnoreCase))
                {
                  empty2 = this.@this.ParseVariables(current.Value);
                }
                else
                {
                  if (string.Equals("Methods", name, StringComparison.OrdinalIgnoreCase))
                  {
                    // Methods are parsed into MethodChoice values. SelectProcedures keeps the
                    // procedure choices, and the result is folded into one ProcedureDeclaration
                    // sequence.
                    FSharpList<Vallavan.SymbolReference.MethodChoice> value = this.@this.ParseMethods(current.Value);
                    IEnumerable<Vallavan.SymbolReference.MethodChoice> enumerable = value;
                    proceduerDeclarations = Vallavan.Syntax.Extensions.ToProcedureDeclarationSequence(Vallavan.SymbolReference.MethodChoice.SelectProcedures(enumerable));
                  }
                  else
                  {
                    if (string.Equals("ImplementedInterfaces", name, StringComparison.OrdinalIgnoreCase))
                    {
                      // Each string in the array becomes an Interface ObjectReference through the
                      // shared mapper. The sequence is then materialised as an F# list.
                      empty = SeqModule.ToList<Vallavan.Syntax.ObjectReference>(this.@this.ParseStringArray<Vallavan.Syntax.ObjectReference>(current.Value, ParserClosures.ImplementedInterfaceReferenceMapper.ImplementedInterfaceInstance));
                    }
                    else
                    {
                      // Any other name is passed on with the "Codeunit" label, so the report can
                      // say which object kind held it.
                      this.@this.unhandledProperty("Codeunit", current);
                    }
                  }
                }
              }
            }
          }
        }


        // Event declarations are always empty and the member position list is empty. Only
        // variables and procedures come from the JSON.
        Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>> tuple = new Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>(empty2, proceduerDeclarations, Vallavan.Syntax.EventDeclaration.EventDeclarationEmpty, ImmutableArray<Vallavan.Syntax.Position>.Empty);
        Tuple<Vallavan.Syntax.Property, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>> tuple2 = new Tuple<Vallavan.Syntax.Property, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>(propertyEmpty, tuple);

        // Reading .Value of a ValueNone option throws InvalidOperationException, so the element
        // must contain both Id and Name for a codeunit to be built.
        return FSharpValueOption<Vallavan.Syntax.AlObject>.NewValueSome(Vallavan.Syntax.AlObject.NewCodeunit(valueNone.Value, valueNone2.Value, empty, tuple2, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
      }
    }
    /// <summary>
    /// Maps a plain interface name from a string array to an Interface ObjectReference, for the
    /// ImplementedInterfaces list of a codeunit.
    /// </summary>
    [Serializable]
    internal sealed class ImplementedInterfaceReferenceMapper : FSharpFunc<string, Vallavan.Syntax.ObjectReference>
    {
      internal ImplementedInterfaceReferenceMapper()
      {
      }

      public override Vallavan.Syntax.ObjectReference Invoke(string name)
      {
        Vallavan.Syntax.ObjectType tag = Vallavan.Syntax.ObjectType.Interface;
        // The name is interned, and the position is fixed at (0,0,0,0) for every reference built
        // here.
        Vallavan.Syntax.Identifier identifier = new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(name), new Vallavan.Syntax.Position(0, 0, 0, 0));
        // The name is not split, so a string such as "A.B" becomes one identifier in a one-part
        // qualified name.
        ImmutableArray<Vallavan.Syntax.Identifier> parts = ImmutableArray.Create<Vallavan.Syntax.Identifier>(identifier);

        return new Vallavan.Syntax.ObjectReference(tag, Vallavan.Syntax.Reference.NewNameReference(new Vallavan.Syntax.QualifiedName(parts)));
      }

      /// <summary>
      /// The mapper keeps no state, so one shared instance serves every call.
      /// </summary>
      internal static readonly ParserClosures.ImplementedInterfaceReferenceMapper ImplementedInterfaceInstance = new ParserClosures.ImplementedInterfaceReferenceMapper();
    }
    /// <summary>
    /// Defers parsing of an interface JSON object until Invoke is called. Like the codeunit step,
    /// Invoke returns ValueSome or throws.
    /// </summary>
    [Serializable]
    internal sealed class InterfaceParseStep : FSharpFunc<Unit, FSharpValueOption<Vallavan.Syntax.AlObject>>
    {
      /// <summary>
      /// The parser used for Methods, Properties, string arrays and unhandled-property reports.
      /// </summary>
      public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

      /// <summary>
      /// The JSON object to read, whose positions are attached to the result.
      /// </summary>
      public Vallavan.Basis.JsonPositionedElement element;
      internal InterfaceParseStep(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

      /// <summary>
      /// Builds an Interface from Name, ExtendedInterfaces, Properties and Methods. There is no
      /// Variables branch here, so a Variables property goes to unhandledProperty.
      /// </summary>
      public override FSharpValueOption<Vallavan.Syntax.AlObject> Invoke(Unit unitVar0)
      {
        // Defaults apply when a property is missing. Names are matched ignoring case, and the last
        // of any repeated name wins.
        FSharpValueOption<int> valueNone = FSharpValueOption<int>.ValueNone;
        FSharpValueOption<string> valueNone2 = FSharpValueOption<string>.ValueNone;
        FSharpList<Vallavan.Syntax.ObjectReference> empty = FSharpList<Vallavan.Syntax.ObjectReference>.Empty;
        Vallavan.Syntax.ProcedureDeclaration empty2 = Vallavan.Syntax.ProcedureDeclaration.ProcedureDeclarationEmpty;
        Vallavan.Syntax.Property propertyEmpty = Vallavan.Syntax.Property.PropertyEmpty;
        ImmutableArray<Vallavan.Basis.JsonPositionedProperty> immutableArray = element.EnumerateObject();
        ImmutableArray<Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = immutableArray.GetEnumerator();
        while (enumerator.MoveNext())
        {
          Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
          string name = current.Name;
          if (string.Equals("Id", name, StringComparison.OrdinalIgnoreCase))
          {
            valueNone = FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
          }
          else
          {
            if (string.Equals("Name", name, StringComparison.OrdinalIgnoreCase))
            {
              valueNone2 = FSharpValueOption<string>.NewValueSome(current.Value.GetString());
            }
            else
            {
              if (string.Equals("ReferenceSourceFileName", name, StringComparison.OrdinalIgnoreCase))
              {
                // Skipped without a report, the same as in the codeunit step.
                continue;
              }
              if (string.Equals("Methods", name, StringComparison.OrdinalIgnoreCase))
              {
                // Method choices are merged into one ProcedureDeclaration by
                // SelectInterfaceProceduresMerge, not through SelectProcedures and
                // ToProcedureDeclarationSequence.
                empty2 = Vallavan.SymbolReference.MethodChoice.SelectInterfaceProceduresMerge(this.@this.ParseMethods(current.Value));
              }
              else
              {
                if (string.Equals("ExtendedInterfaces", name, StringComparison.OrdinalIgnoreCase))
                {
                  // Extended interface names map to Interface references, using the same rules as
                  // implemented interfaces.
                  empty = SeqModule.ToList<Vallavan.Syntax.ObjectReference>(this.@this.ParseStringArray<Vallavan.Syntax.ObjectReference>(current.Value, ParserClosures.ExtendedInterfaceReferenceMapper.ExtendedInterfaceInstance));
                }
                else
                {
                  if (string.Equals("Properties", name, StringComparison.OrdinalIgnoreCase))
                  {
                    propertyEmpty = this.@this.ParseProperties(current.Value);
                  }
                  else
                  {
                    // Reported with the "Interface" label.
                    this.@this.unhandledProperty("Interface", current);
                  }
                }
              }
            }
          }
        }


        // An interface section holds only properties and procedures, with no variables or events.
        Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration> tuple = new Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration>(propertyEmpty, empty2);

        // Name.Value throws when no Name property was read.
        return FSharpValueOption<Vallavan.Syntax.AlObject>.NewValueSome(Vallavan.Syntax.AlObject.NewInterface(valueNone2.Value, empty, tuple, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
      }
    }
    /// <summary>
    /// Maps an extended interface name to an Interface ObjectReference. Its output has the same
    /// shape and zero position as ImplementedInterfaceReferenceMapper.
    /// </summary>
    [Serializable]
    internal sealed class ExtendedInterfaceReferenceMapper : FSharpFunc<string, Vallavan.Syntax.ObjectReference>
    {
      internal ExtendedInterfaceReferenceMapper()
      {
      }

      public override Vallavan.Syntax.ObjectReference Invoke(string name)
      {
        Vallavan.Syntax.ObjectType tag = Vallavan.Syntax.ObjectType.Interface;
        Vallavan.Syntax.Identifier identifier = new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(name), new Vallavan.Syntax.Position(0, 0, 0, 0));
        ImmutableArray<Vallavan.Syntax.Identifier> parts = ImmutableArray.Create<Vallavan.Syntax.Identifier>(identifier);

        return new Vallavan.Syntax.ObjectReference(tag, Vallavan.Syntax.Reference.NewNameReference(new Vallavan.Syntax.QualifiedName(parts)));
      }

      /// <summary>
      /// Stateless and shared by every interface parse.
      /// </summary>
      internal static readonly ParserClosures.ExtendedInterfaceReferenceMapper ExtendedInterfaceInstance = new ParserClosures.ExtendedInterfaceReferenceMapper();
    }
    /// <summary>
    /// Defers parsing of a table JSON object until Invoke is called, and yields a Table once Invoke
    /// runs.
    /// </summary>
    [Serializable]
    internal sealed class TableParseStep : FSharpFunc<Unit, FSharpValueOption<Vallavan.Syntax.AlObject>>
    {
      /// <summary>
      /// The parser used for every table section.
      /// </summary>
      public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

      /// <summary>
      /// The JSON table object, whose positions are attached to the result.
      /// </summary>
      public Vallavan.Basis.JsonPositionedElement element;
      internal TableParseStep(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

      /// <summary>
      /// Builds a Table from Id, Name, Methods, Properties, Variables, Keys, FieldGroups and Fields
      /// in one pass over the properties.
      /// </summary>
      public override FSharpValueOption<Vallavan.Syntax.AlObject> Invoke(Unit unitVar0)
      {
        FSharpValueOption<int> valueNone = FSharpValueOption<int>.ValueNone;
        FSharpValueOption<string> valueNone2 = FSharpValueOption<string>.ValueNone;
        Vallavan.Syntax.ProcedureDeclaration empty = Vallavan.Syntax.ProcedureDeclaration.ProcedureDeclarationEmpty;
        Vallavan.Syntax.Property propertyEmpty = Vallavan.Syntax.Property.PropertyEmpty;
        FSharpList<Vallavan.Syntax.VariableDeclarations> empty2 = FSharpList<Vallavan.Syntax.VariableDeclarations>.Empty;
        Vallavan.Syntax.Key keyEmpty = Vallavan.Syntax.Key.KeyEmpty;
        // FieldGroups starts as ValueNone rather than an empty value, so a table without the
        // property has no field-group section.
        FSharpValueOption<Vallavan.Syntax.FieldGroups> fSharpValueOption = FSharpValueOption<Vallavan.Syntax.FieldGroups>.ValueNone;
        Vallavan.Syntax.Field fieldEmpty = Vallavan.Syntax.Field.FieldEmpty;
        ImmutableArray<Vallavan.Basis.JsonPositionedProperty> immutableArray = element.EnumerateObject();
        ImmutableArray<Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = immutableArray.GetEnumerator();
        while (enumerator.MoveNext())
        {
          Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
          string name = current.Name;
          if (string.Equals("Id", name, StringComparison.OrdinalIgnoreCase))
          {
            valueNone = FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
          }
          else
          {
            if (string.Equals("Name", name, StringComparison.OrdinalIgnoreCase))
            {
              valueNone2 = FSharpValueOption<string>.NewValueSome(current.Value.GetString());
            }
            else
            {
              if (string.Equals("ReferenceSourceFileName", name, StringComparison.OrdinalIgnoreCase))
              {
                continue;
              }
              if (string.Equals("Methods", name, StringComparison.OrdinalIgnoreCase))
              {
                FSharpList<Vallavan.SymbolReference.MethodChoice> value = this.@this.ParseMethods(current.Value);
                IEnumerable<Vallavan.SymbolReference.MethodChoice> enumerable = value;
                empty = Vallavan.Syntax.Extensions.ToProcedureDeclarationSequence(Vallavan.SymbolReference.MethodChoice.SelectProcedures(enumerable));
              }
              else
              {
                if (string.Equals("Properties", name, StringComparison.OrdinalIgnoreCase))
                {
                  propertyEmpty = this.@this.ParseProperties(current.Value);
                }
                else
                {
                  if (string.Equals("Variables", name, StringComparison.OrdinalIgnoreCase))
                  {
                    empty2 = this.@this.ParseVariables(current.Value);
                  }
                  else
                  {
                    if (string.Equals("Keys", name, StringComparison.OrdinalIgnoreCase))
                    {
                      // A new KeyElementParser wraps the parser for each Keys property. ParseArray
                      // applies it to each element, and ToKeySequence folds the keys into one Key
                      // value.
                      keyEmpty = Vallavan.Syntax.Extensions.ToKeySequence(this.@this.ParseArray<Vallavan.Syntax.Key>(current.Value, new ParserClosures.KeyElementParser { @this = this.@this }));
                    }
                    else
                    {
                      if (string.Equals("FieldGroups", name, StringComparison.OrdinalIgnoreCase))
                      {
                        // Field groups are parsed per element and folded into one FieldGroup
                        // sequence.
                        Vallavan.Syntax.FieldGroup fieldGroups = Vallavan.Syntax.Extensions.ToFieldGroupSequence(this.@this.ParseArray<Vallavan.Syntax.FieldGroup>(current.Value, new ParserClosures.FieldGroupElementParser { @this = this.@this }));

                        // Set to ValueSome whenever the property is present, even if the array is
                        // empty. This keeps a present but empty FieldGroups apart from a missing
                        // one.
                        fSharpValueOption = FSharpValueOption<Vallavan.Syntax.FieldGroups>.NewValueSome(Vallavan.Syntax.FieldGroups.NewFieldGroups(new ValueTuple<Vallavan.Syntax.FieldGroup, ImmutableArray<Vallavan.Syntax.Position>>(fieldGroups, ImmutableArray<Vallavan.Syntax.Position>.Empty)));
                      }
                      else
                      {
                        if (string.Equals("Fields", name, StringComparison.OrdinalIgnoreCase))
                        {
                          // Fields are parsed per element through FieldElementParser and folded
                          // into one Field sequence.
                          fieldEmpty = Vallavan.Syntax.Extensions.ToFieldSequence(this.@this.ParseArray<Vallavan.Syntax.Field>(current.Value, new ParserClosures.FieldElementParser { @this = this.@this }));
                        }
                        else
                        {
                          // Reported with the "Table" label.
                          this.@this.unhandledProperty("Table", current);
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }


        // As with codeunits, events are always empty and no member positions are kept.
        Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>> tuple = new Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>(empty2, empty, Vallavan.Syntax.EventDeclaration.EventDeclarationEmpty, ImmutableArray<Vallavan.Syntax.Position>.Empty);

        // Fields and Keys are wrapped with empty position arrays. The value option for FieldGroups
        // becomes an F# option, where ValueNone maps to null, which is None.
        Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, FSharpOption<Vallavan.Syntax.FieldGroups>, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>> tuple2 = new Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, FSharpOption<Vallavan.Syntax.FieldGroups>, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>(propertyEmpty, Vallavan.Syntax.Fields.NewFields(new ValueTuple<Vallavan.Syntax.Field, ImmutableArray<Vallavan.Syntax.Position>>(fieldEmpty, ImmutableArray<Vallavan.Syntax.Position>.Empty)), Vallavan.Syntax.Keys.NewKeys(new ValueTuple<Vallavan.Syntax.Key, ImmutableArray<Vallavan.Syntax.Position>>(keyEmpty, ImmutableArray<Vallavan.Syntax.Position>.Empty)), (fSharpValueOption.IsSome ? FSharpOption<Vallavan.Syntax.FieldGroups>.Some(fSharpValueOption.Item) : null), tuple);

        // Both Id and Name must have been read, since .Value throws on ValueNone.
        return FSharpValueOption<Vallavan.Syntax.AlObject>.NewValueSome(Vallavan.Syntax.AlObject.NewTable(valueNone.Value, valueNone2.Value, tuple2, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
      }
    }
    [Serializable]
    internal sealed class KeyElementParser : FSharpFunc<Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.Key>
    {
      public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

      public override Vallavan.Syntax.Key Invoke(Vallavan.Basis.JsonPositionedElement element)
      {
        // Forwards each array element to ParseKey.
        return this.@this.ParseKey(element);
      }
    }
    [Serializable]
    internal sealed class FieldGroupElementParser : FSharpFunc<Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.FieldGroup>
    {
      public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

      public override Vallavan.Syntax.FieldGroup Invoke(Vallavan.Basis.JsonPositionedElement element)
      {
        return this.@this.ParseFieldGroup(element);
      }
    }
    [Serializable]
    internal sealed class FieldElementParser : FSharpFunc<Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.Field>
    {
      public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

      public override Vallavan.Syntax.Field Invoke(Vallavan.Basis.JsonPositionedElement element)
      {
        return this.@this.ParseField(element);
      }
    }
    [Serializable]
    internal sealed partial class TableExtensionThunk : FSharpFunc<Unit, FSharpValueOption<Vallavan.Syntax.AlObject>>
    {
      /// <summary>
      /// The parser captured for a table extension parse step.
      /// </summary>
      public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

      public Vallavan.Basis.JsonPositionedElement element;
      /// <summary>
      /// Only stores the parser and the element, in the same way as the other parse-step
      /// constructors.
      /// </summary>
      internal TableExtensionThunk(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
    }
  }
}
