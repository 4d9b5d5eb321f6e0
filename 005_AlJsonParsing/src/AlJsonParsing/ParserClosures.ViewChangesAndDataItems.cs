/*
 * Turns positioned JSON objects into syntax nodes for view changes, analysis view changes, request
 * pages and report data items. Each class is an F# function object that keeps the shared
 * JsonSymbolObjectAstParser and the inputs it needs, and does its work in Invoke. Builders read an
 * object's properties by case-insensitive name into option or empty-valued locals, then check
 * required values and assemble the node together with the element's positions. The small parser
 * classes hand each array item to one parse method, so that ParseArray can apply it across a JSON
 * array. Properties are gathered before any is used, so their order in the JSON does not matter,
 * and names not in a builder's list go to unhandledProperty with a label for the kind of node.
 */
namespace AlJsonParsing
{
    internal static partial class ParserClosures
    {
        internal sealed partial class ViewChangeBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.ViewChange>
        {
            /// <summary>
            /// Parser whose helpers (ParseArray, ParseView, newId, unhandledProperty and others)
            /// this builder calls; the keyword supplies the name and start index for the change's
            /// keyword identifier, and element is the JSON object being read.
            /// </summary>
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedName keyword;
            public Vallavan.Basis.JsonPositionedElement element;
            internal ViewChangeBuilder(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedName keyword_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.keyword = keyword_; this.element = element_; }
            /// <summary>
            /// Builds one ViewChange from element. Properties may come in any order; if a name
            /// appears twice, the later value overwrites the earlier one, because each match simply
            /// reassigns its local. ChangeKind is required and decides between the Add and Move
            /// shapes. Anchor is optional, and Views defaults to an empty list.
            /// </summary>
            public override Vallavan.Syntax.ViewChange Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Absent properties keep these starting values: no anchor, no change kind and no
                // views. The check after the loop turns a missing change kind into an exception.
                global::Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>> anchorId = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.ChangeKind> changeKind = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.ChangeKind>.ValueNone;
                global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>> views = Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>.Empty;

                // Every property of the object is visited once. Anchor keeps its position so the
                // identifier can point back into the source, and ChangeKind is read as an integer
                // and mapped through Typex_ChangeKind.FromNumber.
                var properties = element.EnumerateObject();
                foreach (var property in properties)
                {
                    var propertyName = property.Name;
                    // OrdinalIgnoreCase makes "anchor", "Anchor" and "ANCHOR" all match. Each
                    // branch is tried in turn, and only names matched by none of them reach
                    // unhandledProperty.
                    if (global::System.String.Equals("Anchor", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        anchorId = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                    else if (global::System.String.Equals("ChangeKind", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        changeKind = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.ChangeKind>.NewValueSome(Vallavan.SymbolReference.Typex_ChangeKind.FromNumber(property.Value.GetInt32()));
                    else if (global::System.String.Equals("Views", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                    {
                        // ViewTupleParser forwards each array item to ParseView. ParseArray yields
                        // a sequence, which SeqModule.ToList turns into the F# list stored in
                        // views; a second Views property replaces the first list rather than
                        // adding to it.
                        global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::System.Tuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>> arg = new ViewTupleParser(@this);
                        views = Microsoft.FSharp.Collections.SeqModule.ToList<global::System.Tuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>(@this.ParseArray(property.Value, arg));
                    }
                    else
                        @this.unhandledProperty("ViewChange", property);
                }

                // The change kind must be known before any node can be chosen, so a missing
                // ChangeKind fails here even when Anchor and Views were given.
                global::Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.ChangeKind> unboxedNonNullToValueOption = changeKind;
                if (unboxedNonNullToValueOption.IsNone)
                    throw new global::System.Exception("Unexpected empty ChangeKind for ViewChange.");

                global::Vallavan.SymbolReference.ChangeKind ckind = unboxedNonNullToValueOption.Value;
                // An F# option is None when it is null, so an object with no Anchor gives a change
                // with no anchor identifier. Otherwise newId builds the identifier from the
                // positioned anchor string.
                global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> id = anchorId.IsNone ? null : Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>.Some(@this.newId(anchorId));

                // The keyword identifier is built lazily. It is created only when an Add or Move
                // branch reads Value; the Modify path throws first and never creates it.
                global::System.Lazy<Vallavan.Syntax.Identifier> getKeywordIdentifier = Microsoft.FSharp.Control.LazyExtensions.Create<Vallavan.Syntax.Identifier>(new LazyKeywordIdentifier(@this, keyword));

                Vallavan.Syntax.ConcreteViewChange @in;
                // MetakindOf groups the concrete change kinds into Add, Modify and Move. For Add
                // and Move, PositioningOf(ckind).Value requires that the kind carries a
                // positioning.
                switch (Vallavan.SymbolReference.Typex_ChangeKind.MetakindOf(ckind))
                {
                    case Vallavan.SymbolReference.ChangeMetakind.Add:
                        @in = Vallavan.Syntax.ConcreteViewChange.NewAdd(Vallavan.SymbolReference.Typex_ChangeKind.PositioningOf(ckind).Value, id, views, getKeywordIdentifier.Value);
                        break;
                    case Vallavan.SymbolReference.ChangeMetakind.Modify:
                        // A view change with a Modify kind is rejected outright and no node is
                        // built.
                        throw new global::System.Exception("Unexpected change kind 'modify'");
                    case Vallavan.SymbolReference.ChangeMetakind.Move:
                        // A Move node always gets an empty identifier list. Any views read from a
                        // Views property are not passed to it, only the positioning, anchor and
                        // keyword identifier.
                        @in = Vallavan.Syntax.ConcreteViewChange.NewMove(Vallavan.SymbolReference.Typex_ChangeKind.PositioningOf(ckind).Value, id, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>.Empty, getKeywordIdentifier.Value);
                        break;
                    default:
                        // Reached only if MetakindOf returns a value outside the three cases
                        // above.
                        throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\SymbolReference\\JsonSymbolObjectAstParser.fs", 2195, 22);
                }
                // The ViewChange pairs the chosen concrete change with the positions of the whole
                // JSON object, taken from ElementPositions(element).
                return Vallavan.Syntax.ViewChange.NewViewChange(new global::System.ValueTuple<Vallavan.Syntax.ConcreteViewChange, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(item1: @in, item2: Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
            }
        }

        /// <summary>
        /// Adapts ParseView to the function shape that ParseArray expects, so every item of a Views
        /// array becomes an identifier, property, optional layout and positions tuple.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ViewTupleParser : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal ViewTupleParser(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override System.Tuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>> Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                var arg = element;
                return @this.ParseView(arg);
            }
        }

        /// <summary>
        /// Deferred factory for a view change's keyword identifier, run at most once through the
        /// Lazy wrapper in ViewChangeBuilder.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LazyKeywordIdentifier : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.Identifier>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedName keyword;
            internal LazyKeywordIdentifier(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedName keyword_) { this.@this = this_; this.keyword = keyword_; }
            public override Vallavan.Syntax.Identifier Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // The identifier takes the keyword's name and the index where it starts. For
                // example, a keyword named "addafter" starting at index 57 gives
                // newIdByNameAndIndex("addafter", 57).
                return @this.newIdByNameAndIndex(keyword.Name, keyword.Position.StartIndex);
            }
        }

        /// <summary>
        /// Reads a JSON array of analysis view changes into an F# list. Every item is parsed with
        /// the same keyword, so all changes in the list share one keyword name and start index for
        /// their keyword identifiers.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewChangeListBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisViewChange>>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedElement element;
            public Vallavan.Basis.JsonPositionedName keyword;
            internal AnalysisViewChangeListBuilder(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_, Vallavan.Basis.JsonPositionedName keyword_) { this.@this = this_; this.element = element_; this.keyword = keyword_; }
            public override Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisViewChange> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.AnalysisViewChange> arg = new AnalysisViewChangeParser(@this, keyword);
                // ParseArray applies the AnalysisViewChangeParser to each array item, and
                // SeqModule.ToList keeps the items in array order.
                return Microsoft.FSharp.Collections.SeqModule.ToList(@this.ParseArray(element, arg));
            }
        }

        /// <summary>
        /// Passes the stored keyword plus one array item to ParseAnalysisViewChange, so that
        /// ParseArray can call it with the element alone.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewChangeParser : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.AnalysisViewChange>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedName keyword;
            internal AnalysisViewChangeParser(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedName keyword_) { this.@this = this_; this.keyword = keyword_; }
            public override Vallavan.Syntax.AnalysisViewChange Invoke(Vallavan.Basis.JsonPositionedElement element)
            {
                var arg = element;
                return @this.ParseAnalysisViewChange(keyword, arg);
            }
        }

        /// <summary>
        /// Builds one AnalysisViewChange. It follows the same steps as ViewChangeBuilder, but reads
        /// an AnalysisViews array instead of Views, accepts the Modify kind, and returns each node
        /// straight from the switch.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewChangeBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, Vallavan.Syntax.AnalysisViewChange>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedName keyword;
            public Vallavan.Basis.JsonPositionedElement element;
            internal AnalysisViewChangeBuilder(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedName keyword_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.keyword = keyword_; this.element = element_; }
            public override Vallavan.Syntax.AnalysisViewChange Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Missing properties leave no anchor, no change kind and an empty analysis view
                // list. A missing change kind causes the exception after the loop.
                global::Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>> anchorId = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.ChangeKind> changeKind = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.ChangeKind>.ValueNone;
                global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisView> views = Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisView>.Empty;

                var properties = element.EnumerateObject();
                foreach (var property in properties)
                {
                    var propertyName = property.Name;
                    if (System.String.Equals("Anchor", propertyName, System.StringComparison.OrdinalIgnoreCase))
                        anchorId = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                    else if (System.String.Equals("ChangeKind", propertyName, System.StringComparison.OrdinalIgnoreCase))
                        changeKind = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.ChangeKind>.NewValueSome(Vallavan.SymbolReference.Typex_ChangeKind.FromNumber(property.Value.GetInt32()));
                    else if (System.String.Equals("AnalysisViews", propertyName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // AnalysisViewParser3 forwards each item to ParseAnalysisView. A repeated
                        // AnalysisViews property replaces the earlier list.
                        Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.AnalysisView> func1 = new AnalysisViewParser3(@this);
                        views = Microsoft.FSharp.Collections.SeqModule.ToList(@this.ParseArray(property.Value, func1));
                    }
                    else
                        @this.unhandledProperty("AnalysisViewChange", property);
                }

                // ChangeKind is required; without it the builder throws before choosing a branch.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.ChangeKind> unboxedNonNullToValueOption = changeKind;
                if (unboxedNonNullToValueOption.IsNone)
                    throw new System.Exception("Unexpected empty ChangeKind for AnalysisViewChange.");

                Vallavan.SymbolReference.ChangeKind ckind = unboxedNonNullToValueOption.Value;
                // When no Anchor is present, id is null, which is F# None.
                Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> id = anchorId.IsNone ? null : Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>.Some(@this.newId(anchorId));

                // The keyword identifier is created only if the Add or Move branch reads Value,
                // and at most once.
                global::System.Lazy<Vallavan.Syntax.Identifier> getKeywordIdentifier = Microsoft.FSharp.Control.LazyExtensions.Create<Vallavan.Syntax.Identifier>(new LazyAnalysisKeywordIdentifier(@this, keyword));

                // Each metakind maps to its own constructor. Add and Move need
                // PositioningOf(ckind) to be Some, and only Add receives the parsed analysis
                // views.
                switch (Vallavan.SymbolReference.Typex_ChangeKind.MetakindOf(ckind))
                {
                    case Vallavan.SymbolReference.ChangeMetakind.Add:
                        return Vallavan.Syntax.AnalysisViewChange.NewAdd(Vallavan.SymbolReference.Typex_ChangeKind.PositioningOf(ckind).Value, id, views, getKeywordIdentifier.Value);
                    case Vallavan.SymbolReference.ChangeMetakind.Modify:
                        // Modify unwraps id.Value, so a Modify change needs an Anchor property. It
                        // carries an empty property set and the whole element's positions, and
                        // never uses the keyword identifier.
                        return Vallavan.Syntax.AnalysisViewChange.NewModify(id.Value, Vallavan.Syntax.Property.PropertyEmpty, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element));
                    case Vallavan.SymbolReference.ChangeMetakind.Move:
                        // Move always gets an empty identifier list, whatever AnalysisViews held.
                        return Vallavan.Syntax.AnalysisViewChange.NewMove(Vallavan.SymbolReference.Typex_ChangeKind.PositioningOf(ckind).Value, id, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>.Empty, getKeywordIdentifier.Value);
                    default:
                        // Thrown only for a metakind outside Add, Modify and Move.
                        throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\SymbolReference\\JsonSymbolObjectAstParser.fs", 2235, 18);
                }
            }
        }

        /// <summary>
        /// Adapts ParseAnalysisView to the function shape ParseArray expects, for each item of an
        /// AnalysisViews array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewParser3 : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.AnalysisView>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal AnalysisViewParser3(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override Vallavan.Syntax.AnalysisView Invoke(Vallavan.Basis.JsonPositionedElement element)
            {
                var arg = element;
                return @this.ParseAnalysisView(arg);
            }
        }

        /// <summary>
        /// Deferred factory for an analysis view change's keyword identifier, built from the
        /// keyword's name and start index like LazyKeywordIdentifier.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LazyAnalysisKeywordIdentifier : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, Vallavan.Syntax.Identifier>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedName keyword;
            internal LazyAnalysisKeywordIdentifier(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedName keyword_) { this.@this = this_; this.keyword = keyword_; }
            public override Vallavan.Syntax.Identifier Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                return @this.newIdByNameAndIndex(keyword.Name, keyword.Position.StartIndex);
            }
        }

        /// <summary>
        /// Builds the parts of a request page as one tuple wrapped in ValueSome. The parts are
        /// properties, an optional layout, optional actions, a code tuple, the keyword identifier
        /// and the element's positions.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RequestPageBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Tuple<Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedElement element;
            public Vallavan.Basis.JsonPositionedName keyword;
            internal RequestPageBuilder(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_, Vallavan.Basis.JsonPositionedName keyword_) { this.@this = this_; this.element = element_; this.keyword = keyword_; }
            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Tuple<Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                global::Microsoft.FSharp.Core.FSharpValueOption<int> portId = Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<string> sourceTable = Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
                // Sections start as their Empty markers. These markers later decide whether the
                // layout and actions come out as None, so an absent Controls or Actions property
                // yields no layout or no actions.
                global::Vallavan.Syntax.Property properties = Vallavan.Syntax.Property.PropertyEmpty;
                global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations> variables = Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>.Empty;
                global::Vallavan.Syntax.ProcedureDeclaration ptr = Vallavan.Syntax.ProcedureDeclaration.ProcedureDeclarationEmpty;
                global::Vallavan.Syntax.PageControlArea controlArea = Vallavan.Syntax.PageControlArea.PageControlAreaEmpty;
                global::Vallavan.Syntax.PageActionArea actionArea = Vallavan.Syntax.PageActionArea.PageActionAreaEmpty;
                var properties_1 = element.EnumerateObject();
                // Each known name fills one local, and a repeated name overwrites the earlier
                // value. Names not listed are passed to unhandledProperty labelled "RequestPage".
                foreach (var property in properties_1)
                {
                    var propertyName = property.Name;
                    if (global::System.String.Equals("Id", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        portId = Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
                    else if (global::System.String.Equals("Name", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        sourceTable = Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                    else if (global::System.String.Equals("Properties", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        properties = @this.ParseProperties(property.Value);
                    else if (global::System.String.Equals("Controls", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        controlArea = @this.ParseControlAreas(property.Value);
                    else if (global::System.String.Equals("Actions", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        actionArea = @this.ParseActionAreas(property.Value);
                    else if (global::System.String.Equals("Variables", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        variables = @this.ParseVariables(property.Value);
                    else if (global::System.String.Equals("Methods", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                    {
                        // ParseMethods reads every method. SelectProcedures keeps only the
                        // procedures, and unpackList turns that sequence into a
                        // ProcedureDeclaration, which replaces the empty default.
                        ptr = (Vallavan.Syntax.Extensions.unpackList<Vallavan.Syntax.ProcedureDeclaration>(Vallavan.SymbolReference.MethodChoice.SelectProcedures(@this.ParseMethods(property.Value))));
                    }
                    else
                        @this.unhandledProperty("RequestPage", property);
                }

                global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations> item1 = variables;
                Vallavan.Syntax.ProcedureDeclaration item2 =
                (ptr);

                // The code tuple always carries an empty event declaration and an empty position
                // array. Only the variables and procedures come from the JSON.
                Vallavan.Syntax.EventDeclaration item3 = Vallavan.Syntax.EventDeclaration.EventDeclarationEmpty;
                global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item4 = global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty;
                System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>> args =
                (new System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(item1, item2, item3, item4));

                global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout> layout;
                // An empty control area gives no layout (null is F# None). Otherwise the area is
                // wrapped in a PageLayout with an empty position array.
                if (controlArea.IsPageControlAreaEmpty)
                {
                    layout = null;
                }
                else
                {
                    System.ValueTuple<Vallavan.Syntax.PageControlArea, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>> args_1 =
                    (new System.ValueTuple<Vallavan.Syntax.PageControlArea, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(item1: controlArea, item2: System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty));
                    layout = Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>.Some(Vallavan.Syntax.PageLayout.NewPageLayout(args_1));
                }

                global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions> actions;
                // The same rule holds for actions: an empty action area gives None, and any other
                // area becomes PageActions with no positions.
                if (actionArea.IsPageActionAreaEmpty)
                {
                    actions = null;
                }
                else
                {
                    System.ValueTuple<Vallavan.Syntax.PageActionArea, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>> args_2 =
                    (new System.ValueTuple<Vallavan.Syntax.PageActionArea, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(item1: actionArea, item2: System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty));
                    actions = Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>.Some(Vallavan.Syntax.PageActions.NewPageActions(args_2));
                }
                string item = keyword.Name;
                // The request page identifier comes from the keyword's name and start index, not
                // from the object's Id or Name properties.
                Vallavan.Syntax.Identifier id = @this.newIdByNameAndIndex(item, keyword.Position.StartIndex);

                // The tuple order is properties, layout, actions, code tuple, identifier and
                // positions. Callers read the items by this position.
                return Microsoft.FSharp.Core.FSharpValueOption<global::System.Tuple<Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>.NewValueSome(new System.Tuple<Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(item1: properties, item2: layout, item3: actions, item4: args, item5: id, item6: Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
            }
        }

        /// <summary>
        /// Reads a JSON array of report data items into a ReportDataItems value by running
        /// ParseReportDataItem on each item.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportDataItemsBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, Vallavan.Syntax.ReportDataItems>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedElement element;
            internal ReportDataItemsBuilder(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
            public override Vallavan.Syntax.ReportDataItems Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.ReportDataItem> arg = new ReportDataItemParser(@this);
                // ParseArray yields one ReportDataItem per array item in order, and unpackList
                // gathers them into the ReportDataItems result.
                return Vallavan.Syntax.Extensions.unpackList(@this.ParseArray(element, arg));
            }
        }

        [global::System.Serializable]
        internal sealed class ReportDataItemParser : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.ReportDataItem>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal ReportDataItemParser(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override Vallavan.Syntax.ReportDataItem Invoke(Vallavan.Basis.JsonPositionedElement element)
            {
                var arg = element;
                return @this.ParseReportDataItem(arg);
            }
        }

        /// <summary>
        /// Builds one ReportDataItem. Its child elements are the item's columns followed by its
        /// nested data items. It points to its related table by name, and its identifier comes from
        /// the positioned Name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportDataItemBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, Vallavan.Syntax.ReportDataItem>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedElement element;
            internal ReportDataItemBuilder(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
            public override Vallavan.Syntax.ReportDataItem Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Missing properties leave these defaults: no id, no name, no related table, empty
                // properties, and empty column and child item sections.
                global::Microsoft.FSharp.Core.FSharpValueOption<int> id = Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>> Name = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                global::Vallavan.Syntax.Property properties = Vallavan.Syntax.Property.PropertyEmpty;
                global::Microsoft.FSharp.Core.FSharpValueOption<string> relatedTable = Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
                global::Vallavan.Syntax.ReportColumns columnSection = Vallavan.Syntax.ReportColumns.ReportColumnsEmpty;
                global::Vallavan.Syntax.ReportDataItems childDataItems = Vallavan.Syntax.ReportDataItems.ReportDataItemsEmpty;
                System.Collections.Immutable.ImmutableArray<Vallavan.Basis.JsonPositionedProperty> properties_1 = element.EnumerateObject();

                System.Collections.Immutable.ImmutableArray<Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = properties_1.GetEnumerator();
                // The loop walks the property array with its enumerator. OwningDataItemName,
                // Indentation and FilterControlId are skipped silently through continue, so they
                // never reach unhandledProperty. DataItems recurses through ParseReportDataItems
                // for nested items.
                while (enumerator.MoveNext())
                {
                    Vallavan.Basis.JsonPositionedProperty property = enumerator.Current;
                    string propertyName = property.Name;
                    if (string.Equals("Id", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        id = Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
                    else if (string.Equals("Name", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        Name = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                    else if (string.Equals("Properties", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        properties = @this.ParseProperties(property.Value);
                    else if (string.Equals("RelatedTable", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        relatedTable = Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                    else if (string.Equals("Columns", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        columnSection = @this.ParseReportColumns(property.Value);
                    else if (string.Equals("DataItems", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        childDataItems = @this.ParseReportDataItems(property.Value);
                    else if (string.Equals("OwningDataItemName", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        continue;
                    else if (string.Equals("Indentation", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        continue;
                    else if (string.Equals("FilterControlId", propertyName, global::System.StringComparison.OrdinalIgnoreCase))
                        continue;
                    else
                        @this.unhandledProperty("ReportDataItem", property);
                }

                // Columns come first and child data items after them, each wrapped as a
                // ReportDataItemElement. For example, two columns and one nested item give three
                // elements: the columns at positions 0 and 1 and the nested item at 2.
                var mergedColumns = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Syntax.ReportDataItemElement>(Microsoft.FSharp.Collections.SeqModule.Map<Vallavan.Syntax.ReportColumn, Vallavan.Syntax.ReportDataItemElement>(ColumnElementWrapper.Instance, Vallavan.Syntax.Extensions.unpackList(columnSection)), Microsoft.FSharp.Collections.SeqModule.Map<Vallavan.Syntax.ReportDataItem, Vallavan.Syntax.ReportDataItemElement>(DataItemElementWrapper.Instance, Vallavan.Syntax.Extensions.unpackList(childDataItems)));

                // unpackList gathers the merged sequence into the container that the data item
                // holds.
                var container = (Vallavan.Syntax.Extensions.unpackList<Vallavan.Syntax.ReportDataItemElement>(mergedColumns));

                // newId receives the Name value option as it stands, with its position when Name
                // was present.
                var dataItemId = @this.newId(Name);
                var kind = Vallavan.Syntax.ObjectType.Table;
                // RelatedTable is read with .Value, so the item needs that property. The table
                // name is interned and wrapped in a single-part qualified name of kind Table, with
                // an all-zero Position because no location is taken from the JSON for it.
                var contents = new Vallavan.Syntax.ObjectReference(kind, Vallavan.Syntax.Reference.NewNameReference(new Vallavan.Syntax.QualifiedName(System.Collections.Immutable.ImmutableArray.Create<Vallavan.Syntax.Identifier>(new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(relatedTable.Value), new Vallavan.Syntax.Position(0, 0, 0, 0))))));
                // The node combines the identifier, the table reference, the merged children, the
                // parsed properties and the positions of the whole object.
                return new Vallavan.Syntax.ReportDataItem(dataItemId, contents, container, properties, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element));
            }
        }

        [global::System.Serializable]
        internal sealed partial class ColumnElementWrapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.ReportColumn, Vallavan.Syntax.ReportDataItemElement>
        {
            /// <summary>
            /// Parameterless constructor for the mapper that wraps each ReportColumn as a
            /// ReportDataItemElement. Its Instance is passed to SeqModule.Map when the columns are
            /// merged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ColumnElementWrapper()
            {

            }
        }
    }
}
