using System;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// One row of the name resolution report, in the column order of SortedNameResolutionRow.columns:
    /// where the name is written (source module, object, identifier and its position) and what it
    /// resolved to (target module and object, the kind of declaration, its identifier and
    /// position), or why it did not resolve.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class NameResolutionData
    {
        public string SourceModule { get; }
        public string SourceObjectType { get; }
        public string SourceObjectName { get; }
        public string SourceId { get; }
        public int? SourceIdKey { get; }
        public string TargetModule { get; }
        public string TargetObjectType { get; }
        public string TargetObjectName { get; }
        public string TargetDeclRefType { get; }
        public string TargetId { get; }
        public int? TargetIdKey { get; }
        public string TargetDataType { get; }
        public string TargetEvent { get; }
        public string UnresolvedReasonName { get; }
        public string UnresolvedReasonMessage { get; }

        public NameResolutionData(string sourceModule, string sourceObjectType, string sourceObjectName, string sourceId, int? sourceIdKey, string targetModule, string targetObjectType, string targetObjectName, string targetDeclRefType, string targetId, int? targetIdKey, string targetDataType, string targetEvent, string unresolvedReasonName, string unresolvedReasonMessage)
        {
            SourceModule = sourceModule;
            SourceObjectType = sourceObjectType;
            SourceObjectName = sourceObjectName;
            SourceId = sourceId;
            SourceIdKey = sourceIdKey;
            TargetModule = targetModule;
            TargetObjectType = targetObjectType;
            TargetObjectName = targetObjectName;
            TargetDeclRefType = targetDeclRefType;
            TargetId = targetId;
            TargetIdKey = targetIdKey;
            TargetDataType = targetDataType;
            TargetEvent = targetEvent;
            UnresolvedReasonName = unresolvedReasonName;
            UnresolvedReasonMessage = unresolvedReasonMessage;
        }

        internal static string moduleName(WorkspaceSymbolIndex index, Guid moduleId)
        {
            FSharpOption<Module> module = index.TryGetModule(moduleId);
            return module != null ? module.Value.Name : moduleId.ToString();
        }

        internal static string objectName(ObjectReference oref)
        {
            FSharpValueOption<string> name = Typex_Reference.TryGetName(oref.Reference);
            if (name.IsSome)
                return name.Item;
            FSharpValueOption<int> id = Typex_Reference.TryGetId(oref.Reference);
            return id.IsSome ? id.Item.ToString(System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// The row of one result. A reference into another object (ExternalReference) names that
        /// object as the target and describes the declaration it holds; a reference to a whole
        /// object names that object; any other declaration is in the source object itself.
        /// </summary>
        public static NameResolutionData ofResult(WorkspaceSymbolIndex index, NameResolutionReport.NameResolutionResult result)
        {
            int symbol = result.ObjectSymbol;
            string sourceModule = moduleName(index, index.ModuleId(symbol));
            string sourceType = index.Type(symbol).ToString();
            string sourceName = index.UnqualifiedNameString(symbol);
            DeclarationReference declaration = result.Declaration;
            string targetModule = sourceModule, targetType = sourceType, targetName = sourceName;
            if (declaration is DeclarationReference.ExternalReference external)
            {
                (targetModule, targetType, targetName) = (moduleName(index, external.Item1.Module), Typex_ObjectReference.GetTypeName(external.Item1.Object), objectName(external.Item1.Object));
                declaration = external.Item2;
            }
            QualifiedObjectReference wholeObject = declaration switch
            {
                DeclarationReference.ObjectReference o => o.Item,
                DeclarationReference.InterfaceTypeReference i => i.Item,
                DeclarationReference.ReportTypeReference r => r.Item,
                DeclarationReference.PageDataReference p => p.Item,
                _ => null,
            };
            if (wholeObject != null)
                (targetModule, targetType, targetName) = (moduleName(index, wholeObject.Module), Typex_ObjectReference.GetTypeName(wholeObject.Object), objectName(wholeObject.Object));
            (Identifier targetId, string dataType, string eventName) = declarationTarget(declaration);
            string reasonName = null, reasonMessage = null;
            if (declaration is DeclarationReference.ErrorReference error)
            {
                (targetModule, targetType, targetName) = (null, null, null);
                (reasonName, reasonMessage) = (error.Item.Name, reasonText(error.Item));
            }
            string declRefType = declaration.GetType().Name;
            return new NameResolutionData(sourceModule, sourceType, sourceName, result.Identifier.Name, result.Identifier.Position.StartIndex,
                targetModule, targetType, targetName, declRefType, targetId?.Name, targetId?.Position.StartIndex, dataType, eventName, reasonName, reasonMessage);
        }

        /// <summary>
        /// The reason as its case name followed by its values (objects by name, texts quoted), as
        /// a union case prints: IdentifierNotFound, FieldNotFoundInIndex (Customer, "Foo").
        /// </summary>
        internal static string reasonText(UnresolvedReason reason)
        {
            var values = new System.Collections.Generic.List<string>();
            if (reason.GetType() != typeof(UnresolvedReason))
                foreach (System.Reflection.PropertyInfo p in reason.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
                    values.Add(p.GetValue(reason) switch
                    {
                        ObjectReference o => objectName(o),
                        string text => "\"" + text + "\"",
                        object value => value.ToString(),
                        null => "null",
                    });
            return values.Count == 0 ? reason.Name : reason.Name + " (" + string.Join(", ", values) + ")";
        }

        /// <summary>
        /// The identifier a declaration is named by, with its data type (variables, parameters,
        /// return values, fields; as source text: Record Customer, Code[20]) or event name
        /// (events); all null for whole objects and errors.
        /// </summary>
        internal static (Identifier, string, string) declarationTarget(DeclarationReference declaration) => declaration switch
        {
            DeclarationReference.VariableDeclarationReference v => (v.Item1.Identifier, Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(v.Item1.Type), null),
            DeclarationReference.ParameterDeclarationReference p => (p.Item1.Identifier, Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(p.Item1.Type), null),
            DeclarationReference.ReturnDeclarationReference r => (r.Item1.Identifier, Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(r.Item1.Type), null),
            DeclarationReference.FieldDeclarationReference f => (f.Item.Identifier, Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(f.Item.Type), null),
            DeclarationReference.ProcedureDeclarationReference procedure => (procedure.Item.Item3, null, null),
            DeclarationReference.TriggerDeclarationReference trigger => (trigger.Item2, null, null),
            DeclarationReference.EventDeclarationReference e => (e.Item, null, e.Item.Name),
            DeclarationReference.ConstantReference c => (c.Item, null, null),
            DeclarationReference.KeyDeclarationReference k => (k.Item, null, null),
            DeclarationReference.EnumValueDeclarationReference ev => (ev.Item, null, null),
            _ => (null, null, null),
        };
    }

    public static partial class SortedNameResolutionRow
    {
        /// <summary>
        /// The row's values in column order; keys are written in the invariant culture.
        /// </summary>
        public static string[] fields(NameResolutionData data) => new string[15]
        {
            data.SourceModule, data.SourceObjectType, data.SourceObjectName, data.SourceId, localKey(data.SourceIdKey),
            data.TargetModule, data.TargetObjectType, data.TargetObjectName, data.TargetDeclRefType, data.TargetId, localKey(data.TargetIdKey),
            data.TargetDataType, data.TargetEvent, data.UnresolvedReasonName, data.UnresolvedReasonMessage,
        };
    }
}
