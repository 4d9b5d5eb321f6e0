/*
 * Holds the outcome of looking up an object in a module: the module's Guid and the object's info,
 * plus the object's body and source file, each held as an F# value option. The constructor stores
 * all four values as given, and ToString prints them in a record-like form.
 */
using System;

using Microsoft.FSharp.Core;

using Vallavan.Syntax;

namespace Vallavan.Workspace
{
    /// <summary>
    /// The result of looking up an object in a module.
    /// </summary>
    public sealed class ObjectLookupResult
    {
        internal Guid moduleIdentity;
        internal AlObjectInfo objectInfoData;
        /// <summary>
        /// ValueNone means no body was supplied, so callers test IsSome before reading Item; the
        /// same holds for the source-code field below.
        /// </summary>
        internal FSharpValueOption<AlObject> bodyValue;
        internal FSharpValueOption<SourceFileInfo> sourceCodeValue;

        public Guid ModuleId => moduleIdentity;

        public AlObjectInfo ObjectInfo => objectInfoData;

        public FSharpValueOption<AlObject> Body => bodyValue;

        public FSharpValueOption<SourceFileInfo> SourceCode => sourceCodeValue;

        public ObjectLookupResult(Guid moduleId, AlObjectInfo objectInfo, FSharpValueOption<AlObject> body, FSharpValueOption<SourceFileInfo> sourceCode)
        {
            moduleIdentity = moduleId;
            objectInfoData = objectInfo;
            bodyValue = body;
            sourceCodeValue = sourceCode;
        }

        public override string ToString()
        {
            return $"ObjectLookupResult {{ ModuleId = {this.ModuleId}, ObjectInfo = {this.ObjectInfo}, Body = {this.Body}, SourceCode = {this.SourceCode} }}";
        }
    }
}
