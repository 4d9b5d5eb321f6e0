/*
 * Converts a parsed object into a file-listing entry holding an abbreviated object type, a display
 * name and an optional numeric id.
 */
namespace Vallavan.Services.ModelContextProtocol.Resources;

using System;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

internal static class ModuleFilesHelpers {

    internal static FileObjectEntry toObjectEntry(AlObjectInfo obj) {
        FSharpValueOption<string> text = Typex_Reference.__tryGetText(obj.NameReference.Reference);
        string objectName;
        if (text.IsSome) {
            objectName = text.Value;
        } else {
            ObjectReference nameReference = obj.NameReference;
            objectName = $"{Typex_ObjectReference.__typeName(ref nameReference)} {Typex_Reference.__toText(nameReference.Reference)}";
        }

        // IdReference is nullable. Without it, the id is null, which FSharpOption treats as None.
        FSharpOption<int> objectId =
            obj.IdReference != null
                ? Typex_Reference.__tryGetId(obj.IdReference.Value.Reference)
                : null;

        return new FileObjectEntry(Typex_ObjectType.__toAbbrev(obj.NameReference.Type), objectName, objectId);
    }
}
