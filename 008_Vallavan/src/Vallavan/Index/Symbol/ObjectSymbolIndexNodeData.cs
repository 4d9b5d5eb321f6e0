/*
 * Holds the indexed symbol data of one declared object as a single read-only record. The
 * constructor takes every value, stores each one in a readonly field, and a getter-only property
 * hands that same reference back. Most values are frozen dictionaries that map a name, or for
 * fields also an integer, to a symbol node; the rest are a flag, F# options and immutable arrays.
 * Nothing here builds, checks or searches the data: callers supply it complete and afterwards only
 * read it. The record's fields are never reassigned, so instances need no call order. ToString
 * lists every property for debugging output.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Index.Symbol
{
    /// <summary>
    /// Formatters that honour this attribute write the fields, not the properties, by field name,
    /// and refill the readonly fields without running the constructor. Renaming or reordering a
    /// field therefore changes the serialized shape even though the public properties look the
    /// same.
    /// </summary>
    [Serializable]
    public sealed class ObjectSymbolIndexNodeData
    {
        /// <summary>
        /// The field names differ from both the property and the parameter names; here
        /// propertySymbols, PropertyMap and propertyMap are one value. Adding a value means adding
        /// a field, a property, a constructor parameter, an assignment and a ToString entry.
        /// Whether name lookups in any of these maps ignore case depends on the comparer the caller
        /// built the frozen dictionary with; this class sets none.
        /// </summary>
        internal readonly FrozenDictionary<string, PropertySymbolNode<SymbolContext>> propertySymbols;
        /// <summary>
        /// A plain flag taken straight from the constructor argument; nothing here derives it from
        /// the other maps.
        /// </summary>
        internal readonly bool isTableTemporary;
        /// <summary>
        /// In F#, an FSharpOption None is represented as null. Readers must test for null or use
        /// IsSome before touching Value, because Value on a None option throws a
        /// NullReferenceException.
        /// </summary>
        internal readonly FSharpOption<ObsoleteState> obsoleteStatus;
        internal readonly FSharpOption<CodeunitSubtype> codeunitKind;
        internal readonly FrozenDictionary<string, TriggerSymbolNode<SymbolContext>> triggerSymbols;
        internal readonly FrozenDictionary<string, FieldSymbolNode<SymbolContext>> fieldSymbols;
        internal readonly FrozenDictionary<string, ModifyFieldSymbolNode<SymbolContext>> modifyFieldSymbols;
        /// <summary>
        /// A second field map keyed by an integer instead of a name. Both maps hold FieldSymbolNode
        /// values, but nothing here ties them together, so a field present in one and missing from
        /// the other rests entirely on the caller.
        /// </summary>
        internal readonly FrozenDictionary<int, FieldSymbolNode<SymbolContext>> fieldSymbolsByIndex;
        internal readonly FrozenDictionary<string, KeySymbolNode<SymbolContext>> keySymbols;
        /// <summary>
        /// ImmutableArray is a struct. A default instance reports IsDefault as true and throws on
        /// Length or enumeration, and the constructor stores what it is given without turning a
        /// default into an empty array. The order of names is kept exactly as supplied.
        /// </summary>
        internal readonly global::System.Collections.Immutable.ImmutableArray<string> primaryKeyFieldNames;
        internal readonly FrozenDictionary<string, FieldGroupSymbolNode<SymbolContext>> fieldGroupSymbols;
        internal readonly FrozenDictionary<string, EnumValueSymbolNode<SymbolContext>> enumValueSymbols;
        internal readonly FrozenDictionary<string, DotNetTypeSymbolNode<SymbolContext>> dotNetTypeSymbols;
        /// <summary>
        /// The only map whose value is an array, so a single name key can carry several procedure
        /// nodes. Every other map holds exactly one node per key.
        /// </summary>
        internal readonly FrozenDictionary<string, global::System.Collections.Immutable.ImmutableArray<ProcedureSymbolNode<SymbolContext>>> procedureSymbols;
        internal readonly FrozenDictionary<string, EventSymbolNode<SymbolContext>> eventSymbols;
        /// <summary>
        /// Values are typed by interface, so any implementing node can be stored. Code that needs
        /// the concrete node type has to test or cast each value.
        /// </summary>
        internal readonly FrozenDictionary<string, IPageControlSymbolNode<SymbolContext>> pageControlSymbols;
        internal readonly FrozenDictionary<string, ModifyControlSymbolNode<SymbolContext>> modifyControlSymbols;
        internal readonly FrozenDictionary<string, IPageActionSymbolNode<SymbolContext>> pageActionSymbols;
        internal readonly FrozenDictionary<string, ModifyActionSymbolNode<SymbolContext>> modifyActionSymbols;
        internal readonly FrozenDictionary<string, PageViewSymbolNode<SymbolContext>> pageViewSymbols;
        internal readonly FrozenDictionary<string, ModifyPageViewSymbolNode<SymbolContext>> modifyPageViewSymbols;
        internal readonly FrozenDictionary<string, AnalysisViewSymbolNode<SymbolContext>> analysisViewSymbols;
        internal readonly FrozenDictionary<string, ModifyAnalysisViewSymbolNode<SymbolContext>> modifyAnalysisViewSymbols;
        internal readonly FrozenDictionary<string, ReportDataItemSymbolNode<SymbolContext>> reportDataItemSymbols;
        internal readonly FrozenDictionary<string, ModifyReportDataItemSymbolNode<SymbolContext>> modifyReportDataItemSymbols;
        internal readonly FrozenDictionary<string, ReportColumnSymbolNode<SymbolContext>> reportColumnSymbols;
        internal readonly FrozenDictionary<string, QueryDataItemSymbolNode<SymbolContext>> queryDataItemSymbols;
        internal readonly FrozenDictionary<string, QueryColumnSymbolNode<SymbolContext>> queryColumnSymbols;
        internal readonly FrozenDictionary<string, QueryFilterSymbolNode<SymbolContext>> queryFilterSymbols;
        internal readonly FrozenDictionary<string, XmlPortTableElementSymbolNode<SymbolContext>> xmlPortTableElementSymbols;
        internal readonly FrozenDictionary<string, XmlPortTextElementSymbolNode<SymbolContext>> xmlPortTextElementSymbols;
        internal readonly FrozenDictionary<string, XmlPortTextAttributeSymbolNode<SymbolContext>> xmlPortTextAttributeSymbols;
        internal readonly FrozenDictionary<string, XmlPortFieldElementSymbolNode<SymbolContext>> xmlPortFieldElementSymbols;
        internal readonly FrozenDictionary<string, XmlPortFieldAttributeSymbolNode<SymbolContext>> xmlPortFieldAttributeSymbols;
        internal readonly FrozenDictionary<string, VariableSymbolNode<SymbolContext>> protectedVariableSymbols;
        /// <summary>
        /// When present, this holds a reference Tuple whose Item1 is the request page node and
        /// whose Item2 is an (int, int) value pair. None is null here too, as with every
        /// FSharpOption field.
        /// </summary>
        internal readonly FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, (int, int)>> requestPageInfo;
        /// <summary>
        /// A list of integer pairs kept in the order supplied. The same default-array caution as
        /// the primary key names applies.
        /// </summary>
        internal readonly global::System.Collections.Immutable.ImmutableArray<(int, int)> declarationRanges;
        /// <summary>
        /// An integer-to-integer map; its public property calls the keys local keys. Lookups for an
        /// absent key fail through TryGetValue or throw through the indexer, as with any
        /// dictionary.
        /// </summary>
        internal readonly FrozenDictionary<int, int> declarationSymbolIds;

        /// <summary>
        /// Each property returns the stored reference directly, with no copy. Because the maps are
        /// frozen, a caller cannot change the record's contents through them.
        /// </summary>
        public FrozenDictionary<string, PropertySymbolNode<SymbolContext>> PropertyMap
        {
            // With Just My Code enabled, the debugger steps over getters marked this way instead
            // of stopping inside them.
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.propertySymbols;
            }
        }

        public bool IsTableTypeTemporary
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.isTableTemporary;
            }
        }

        /// <summary>
        /// Vallavan.Syntax.ObsoleteState names the type from the syntax namespace, while the
        /// property itself shares that name; inside this class, ObsoleteState alone in an
        /// expression refers to the property.
        /// </summary>
        public FSharpOption<Vallavan.Syntax.ObsoleteState> ObsoleteState
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.obsoleteStatus;
            }
        }

        /// <summary>
        /// The same naming holds here: the qualified name is the option's type, and the bare name
        /// is this property.
        /// </summary>
        public FSharpOption<Vallavan.Syntax.CodeunitSubtype> CodeunitSubtype
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.codeunitKind;
            }
        }

        public FrozenDictionary<string, TriggerSymbolNode<SymbolContext>> TriggerMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.triggerSymbols;
            }
        }

        public FrozenDictionary<string, FieldSymbolNode<SymbolContext>> FieldMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.fieldSymbols;
            }
        }

        public FrozenDictionary<string, ModifyFieldSymbolNode<SymbolContext>> ModifyFieldMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.modifyFieldSymbols;
            }
        }

        /// <summary>
        /// Returns the integer-keyed view of fields. FieldMap is the name-keyed one, and the two
        /// are independent dictionaries.
        /// </summary>
        public FrozenDictionary<int, FieldSymbolNode<SymbolContext>> FieldsByIndex
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.fieldSymbolsByIndex;
            }
        }

        public FrozenDictionary<string, KeySymbolNode<SymbolContext>> KeyMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.keySymbols;
            }
        }

        /// <summary>
        /// Callers enumerating this should check IsDefault first if the creator might have passed a
        /// default array.
        /// </summary>
        public global::System.Collections.Immutable.ImmutableArray<string> PrimaryKeyFields
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.primaryKeyFieldNames;
            }
        }

        public FrozenDictionary<string, FieldGroupSymbolNode<SymbolContext>> FieldGroupMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.fieldGroupSymbols;
            }
        }

        public FrozenDictionary<string, EnumValueSymbolNode<SymbolContext>> EnumValueMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.enumValueSymbols;
            }
        }

        public FrozenDictionary<string, DotNetTypeSymbolNode<SymbolContext>> DotNetTypeMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.dotNetTypeSymbols;
            }
        }

        /// <summary>
        /// A missing name makes TryGetValue return false. A present name yields an array, and
        /// nothing here guarantees that the array is non-empty.
        /// </summary>
        public FrozenDictionary<string, global::System.Collections.Immutable.ImmutableArray<ProcedureSymbolNode<SymbolContext>>> ProcedureMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.procedureSymbols;
            }
        }

        public FrozenDictionary<string, EventSymbolNode<SymbolContext>> EventMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.eventSymbols;
            }
        }

        /// <summary>
        /// Values come back as IPageControlSymbolNode, so the concrete control kind is only known
        /// after a type test.
        /// </summary>
        public FrozenDictionary<string, IPageControlSymbolNode<SymbolContext>> PageControlMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.pageControlSymbols;
            }
        }

        public FrozenDictionary<string, ModifyControlSymbolNode<SymbolContext>> ModifyControlMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.modifyControlSymbols;
            }
        }

        public FrozenDictionary<string, IPageActionSymbolNode<SymbolContext>> PageActionMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.pageActionSymbols;
            }
        }

        public FrozenDictionary<string, ModifyActionSymbolNode<SymbolContext>> ModifyActionMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.modifyActionSymbols;
            }
        }

        public FrozenDictionary<string, PageViewSymbolNode<SymbolContext>> PageViewMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.pageViewSymbols;
            }
        }

        public FrozenDictionary<string, ModifyPageViewSymbolNode<SymbolContext>> ModifyPageViewMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.modifyPageViewSymbols;
            }
        }

        public FrozenDictionary<string, AnalysisViewSymbolNode<SymbolContext>> AnalysisViewMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.analysisViewSymbols;
            }
        }

        public FrozenDictionary<string, ModifyAnalysisViewSymbolNode<SymbolContext>> ModifyAnalysisViewMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.modifyAnalysisViewSymbols;
            }
        }

        public FrozenDictionary<string, ReportDataItemSymbolNode<SymbolContext>> ReportDataItemMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.reportDataItemSymbols;
            }
        }

        public FrozenDictionary<string, ModifyReportDataItemSymbolNode<SymbolContext>> ModifyReportDataItemMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.modifyReportDataItemSymbols;
            }
        }

        public FrozenDictionary<string, ReportColumnSymbolNode<SymbolContext>> ReportColumnMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.reportColumnSymbols;
            }
        }

        public FrozenDictionary<string, QueryDataItemSymbolNode<SymbolContext>> QueryDataItemMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.queryDataItemSymbols;
            }
        }

        public FrozenDictionary<string, QueryColumnSymbolNode<SymbolContext>> QueryColumnMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.queryColumnSymbols;
            }
        }

        public FrozenDictionary<string, QueryFilterSymbolNode<SymbolContext>> QueryFilterMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.queryFilterSymbols;
            }
        }

        public FrozenDictionary<string, XmlPortTableElementSymbolNode<SymbolContext>> XmlPortTableElementMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.xmlPortTableElementSymbols;
            }
        }

        public FrozenDictionary<string, XmlPortTextElementSymbolNode<SymbolContext>> XmlPortTextElementMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.xmlPortTextElementSymbols;
            }
        }

        public FrozenDictionary<string, XmlPortTextAttributeSymbolNode<SymbolContext>> XmlPortTextAttributeMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.xmlPortTextAttributeSymbols;
            }
        }

        public FrozenDictionary<string, XmlPortFieldElementSymbolNode<SymbolContext>> XmlPortFieldElementMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.xmlPortFieldElementSymbols;
            }
        }

        public FrozenDictionary<string, XmlPortFieldAttributeSymbolNode<SymbolContext>> XmlPortFieldAttributeMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.xmlPortFieldAttributeSymbols;
            }
        }

        public FrozenDictionary<string, VariableSymbolNode<SymbolContext>> ProtectedVariableMap
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.protectedVariableSymbols;
            }
        }

        /// <summary>
        /// Returns null for None. When Some, the request page node and its integer pair travel
        /// together in one Tuple.
        /// </summary>
        public FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, (int, int)>> RequestPage
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.requestPageInfo;
            }
        }

        /// <summary>
        /// Same struct semantics as PrimaryKeyFields: this is a copy of the struct that shares the
        /// same underlying storage.
        /// </summary>
        public global::System.Collections.Immutable.ImmutableArray<(int, int)> DeclarationRanges
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.declarationRanges;
            }
        }

        /// <summary>
        /// The property name adds "ByLocalKey" to what the field calls declarationSymbolIds; both
        /// refer to the same map.
        /// </summary>
        public FrozenDictionary<int, int> DeclarationSymbolIdsByLocalKey
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.declarationSymbolIds;
            }
        }

        /// <summary>
        /// DynamicDependency keeps all public and non-public fields and properties of this type
        /// when the assembly is trimmed. Serializers reach these
        /// members by reflection, so without the attribute trimming could strip them and leave
        /// records empty or failing at run time.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectSymbolIndexNodeData))]
        public ObjectSymbolIndexNodeData(FrozenDictionary<string, PropertySymbolNode<SymbolContext>> propertyMap, bool isTableTypeTemporary, FSharpOption<Vallavan.Syntax.ObsoleteState> obsoleteState, FSharpOption<Vallavan.Syntax.CodeunitSubtype> codeunitSubtype, FrozenDictionary<string, TriggerSymbolNode<SymbolContext>> triggerMap, FrozenDictionary<string, FieldSymbolNode<SymbolContext>> fieldMap, FrozenDictionary<string, ModifyFieldSymbolNode<SymbolContext>> modifyFieldMap, FrozenDictionary<int, FieldSymbolNode<SymbolContext>> fieldsByIndex, FrozenDictionary<string, KeySymbolNode<SymbolContext>> keyMap, global::System.Collections.Immutable.ImmutableArray<string> primaryKeyFields, FrozenDictionary<string, FieldGroupSymbolNode<SymbolContext>> fieldGroupMap, FrozenDictionary<string, EnumValueSymbolNode<SymbolContext>> enumValueMap, FrozenDictionary<string, DotNetTypeSymbolNode<SymbolContext>> dotNetTypeMap, FrozenDictionary<string, global::System.Collections.Immutable.ImmutableArray<ProcedureSymbolNode<SymbolContext>>> procedureMap, FrozenDictionary<string, EventSymbolNode<SymbolContext>> eventMap, FrozenDictionary<string, IPageControlSymbolNode<SymbolContext>> pageControlMap, FrozenDictionary<string, ModifyControlSymbolNode<SymbolContext>> modifyControlMap, FrozenDictionary<string, IPageActionSymbolNode<SymbolContext>> pageActionMap, FrozenDictionary<string, ModifyActionSymbolNode<SymbolContext>> modifyActionMap, FrozenDictionary<string, PageViewSymbolNode<SymbolContext>> pageViewMap, FrozenDictionary<string, ModifyPageViewSymbolNode<SymbolContext>> modifyPageViewMap, FrozenDictionary<string, AnalysisViewSymbolNode<SymbolContext>> analysisViewMap, FrozenDictionary<string, ModifyAnalysisViewSymbolNode<SymbolContext>> modifyAnalysisViewMap, FrozenDictionary<string, ReportDataItemSymbolNode<SymbolContext>> reportDataItemMap, FrozenDictionary<string, ModifyReportDataItemSymbolNode<SymbolContext>> modifyReportDataItemMap, FrozenDictionary<string, ReportColumnSymbolNode<SymbolContext>> reportColumnMap, FrozenDictionary<string, QueryDataItemSymbolNode<SymbolContext>> queryDataItemMap, FrozenDictionary<string, QueryColumnSymbolNode<SymbolContext>> queryColumnMap, FrozenDictionary<string, QueryFilterSymbolNode<SymbolContext>> queryFilterMap, FrozenDictionary<string, XmlPortTableElementSymbolNode<SymbolContext>> xmlPortTableElementMap, FrozenDictionary<string, XmlPortTextElementSymbolNode<SymbolContext>> xmlPortTextElementMap, FrozenDictionary<string, XmlPortTextAttributeSymbolNode<SymbolContext>> xmlPortTextAttributeMap, FrozenDictionary<string, XmlPortFieldElementSymbolNode<SymbolContext>> xmlPortFieldElementMap, FrozenDictionary<string, XmlPortFieldAttributeSymbolNode<SymbolContext>> xmlPortFieldAttributeMap, FrozenDictionary<string, VariableSymbolNode<SymbolContext>> protectedVariableMap, FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, (int, int)>> requestPage, global::System.Collections.Immutable.ImmutableArray<(int, int)> declarationRanges, FrozenDictionary<int, int> declarationSymbolIdsByLocalKey)
        {
            // Each assignment stores the argument as given, with no null test and no copy, so a
            // null map passed in comes back as null from its property. Every constructor parameter
            // has a distinct type, so passing two arguments in swapped positions fails to compile
            // instead of silently storing one map under another's name.
            this.propertySymbols = propertyMap;
            // The flag is copied by value; later changes to the caller's variable do not reach the
            // record.
            this.isTableTemporary = isTableTypeTemporary;
            this.obsoleteStatus = obsoleteState;
            this.codeunitKind = codeunitSubtype;
            this.triggerSymbols = triggerMap;
            // fieldMap and fieldsByIndex arrive as separate arguments and are stored separately;
            // nothing here checks that they describe the same fields.
            this.fieldSymbols = fieldMap;
            this.modifyFieldSymbols = modifyFieldMap;
            this.fieldSymbolsByIndex = fieldsByIndex;
            this.keySymbols = keyMap;
            // Stored as passed, including a default ImmutableArray if that is what the caller
            // supplied.
            this.primaryKeyFieldNames = primaryKeyFields;
            this.fieldGroupSymbols = fieldGroupMap;
            this.enumValueSymbols = enumValueMap;
            this.dotNetTypeSymbols = dotNetTypeMap;
            // The per-name arrays are kept as supplied; the constructor neither merges nor sorts
            // them.
            this.procedureSymbols = procedureMap;
            this.eventSymbols = eventMap;
            this.pageControlSymbols = pageControlMap;
            this.modifyControlSymbols = modifyControlMap;
            this.pageActionSymbols = pageActionMap;
            this.modifyActionSymbols = modifyActionMap;
            this.pageViewSymbols = pageViewMap;
            this.modifyPageViewSymbols = modifyPageViewMap;
            this.analysisViewSymbols = analysisViewMap;
            this.modifyAnalysisViewSymbols = modifyAnalysisViewMap;
            this.reportDataItemSymbols = reportDataItemMap;
            this.modifyReportDataItemSymbols = modifyReportDataItemMap;
            this.reportColumnSymbols = reportColumnMap;
            this.queryDataItemSymbols = queryDataItemMap;
            this.queryColumnSymbols = queryColumnMap;
            this.queryFilterSymbols = queryFilterMap;
            this.xmlPortTableElementSymbols = xmlPortTableElementMap;
            this.xmlPortTextElementSymbols = xmlPortTextElementMap;
            this.xmlPortTextAttributeSymbols = xmlPortTextAttributeMap;
            this.xmlPortFieldElementSymbols = xmlPortFieldElementMap;
            this.xmlPortFieldAttributeSymbols = xmlPortFieldAttributeMap;
            this.protectedVariableSymbols = protectedVariableMap;
            // A None argument arrives as null and is stored as null.
            this.requestPageInfo = requestPage;
            // The parameter has the same name as the field, so the this. prefix is required.
            // Without it, the line would assign the parameter to itself and leave the field at its
            // default, an ImmutableArray whose IsDefault is true.
            this.declarationRanges = declarationRanges;
            // The last assignment closes the one-to-one mapping. Each field now holds the argument
            // whose position matches its declaration order, and none is written again.
            this.declarationSymbolIds = declarationSymbolIdsByLocalKey;
        }

        /// <summary>
        /// Builds the text from the public properties, not the fields, so it shows what callers
        /// see. A None option is null and prints as nothing. For example, with IsTableTypeTemporary
        /// false and ObsoleteState None, the output contains "IsTableTypeTemporary = False,
        /// ObsoleteState = , CodeunitSubtype =". A Some option prints in the Some(value) form.
        /// </summary>
        public override string ToString()
        {
            // The doubled braces after the type name and at the end produce literal { and } in the
            // interpolated string. The single braces mark the property values.
            return $"ObjectSymbolIndexNodeData {{ PropertyMap = {this.PropertyMap}, IsTableTypeTemporary = {this.IsTableTypeTemporary}, ObsoleteState = {this.ObsoleteState}, CodeunitSubtype = {this.CodeunitSubtype}, TriggerMap = {this.TriggerMap}, FieldMap = {this.FieldMap}, ModifyFieldMap = {this.ModifyFieldMap}, FieldsByIndex = {this.FieldsByIndex}, KeyMap = {this.KeyMap}, PrimaryKeyFields = {this.PrimaryKeyFields}, FieldGroupMap = {this.FieldGroupMap}, EnumValueMap = {this.EnumValueMap}, DotNetTypeMap = {this.DotNetTypeMap}, ProcedureMap = {this.ProcedureMap}, EventMap = {this.EventMap}, PageControlMap = {this.PageControlMap}, ModifyControlMap = {this.ModifyControlMap}, PageActionMap = {this.PageActionMap}, ModifyActionMap = {this.ModifyActionMap}, PageViewMap = {this.PageViewMap}, ModifyPageViewMap = {this.ModifyPageViewMap}, AnalysisViewMap = {this.AnalysisViewMap}, ModifyAnalysisViewMap = {this.ModifyAnalysisViewMap}, ReportDataItemMap = {this.ReportDataItemMap}, ModifyReportDataItemMap = {this.ModifyReportDataItemMap}, ReportColumnMap = {this.ReportColumnMap}, QueryDataItemMap = {this.QueryDataItemMap}, QueryColumnMap = {this.QueryColumnMap}, QueryFilterMap = {this.QueryFilterMap}, XmlPortTableElementMap = {this.XmlPortTableElementMap}, XmlPortTextElementMap = {this.XmlPortTextElementMap}, XmlPortTextAttributeMap = {this.XmlPortTextAttributeMap}, XmlPortFieldElementMap = {this.XmlPortFieldElementMap}, XmlPortFieldAttributeMap = {this.XmlPortFieldAttributeMap}, ProtectedVariableMap = {this.ProtectedVariableMap}, RequestPage = {this.RequestPage}, DeclarationRanges = {this.DeclarationRanges}, DeclarationSymbolIdsByLocalKey = {this.DeclarationSymbolIdsByLocalKey} }}";
        }
    }
}
