/*
 * Describes one file held in the workspace: its stamp, the module it belongs to, what kind of unit
 * it is, and the result of reading it. The result is an F# Result, so a failure travels as an
 * Exception value in the Error case rather than being thrown. Callers must check which case they
 * have before they use the CompilationUnitInfo. The constructor fixes every value, and read-only
 * properties expose them.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

using Vallavan.Syntax;

namespace Vallavan.Workspace{
    /// <summary>
    /// F# treats this as a record whose fields are ordered 0 to 3 by the Field indexes below,
    /// matching the constructor's parameter order.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{Filestamp} : {Type}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class CompilationUnitFile{
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Vallavan.Workspace.FileStamp fileStamp;
        /// <summary>
        /// CompilationUnitInfo carries its own moduleId as well, and nothing here makes the two
        /// values agree.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Guid moduleId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Vallavan.Workspace.CompilationUnitType unitType;
        /// <summary>
        /// Ok holds the parsed unit info. Error holds an Exception instead, and in that case no
        /// unit info is available from this file.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpResult<global::Vallavan.Workspace.CompilationUnitInfo, Exception> compilationUnit;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.CompilationUnitFile))]
        public CompilationUnitFile(	global::Vallavan.Workspace.FileStamp filestamp, System.Guid moduleId, global::Vallavan.Workspace.CompilationUnitType type, FSharpResult<global::Vallavan.Workspace.CompilationUnitInfo, Exception> compilationUnit){
            this.fileStamp = filestamp;
            this.moduleId =  moduleId;
            this.unitType = type;
            this.compilationUnit = compilationUnit;
        }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::Vallavan.Workspace.FileStamp Filestamp{
            [DebuggerNonUserCode]
            get{
                return fileStamp;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public System.Guid ModuleId{
            [DebuggerNonUserCode]
            get{
                return moduleId;
            }
        }

        /// <summary>
        /// Exposed as Type and backed by unitType. The DebuggerDisplay above reads this property,
        /// not the field.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public global::Vallavan.Workspace.CompilationUnitType Type{
            [DebuggerNonUserCode]
            get{
                return unitType;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public FSharpResult<global::Vallavan.Workspace.CompilationUnitInfo, Exception> CompilationUnit{
            [DebuggerNonUserCode]
            get{
                return compilationUnit;
            }
        }

        public override string ToString(){
            // %+A also prints which Result case is held, so an Error value shows its exception in
            // the text.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.CompilationUnitFile, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.CompilationUnitFile, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Workspace.CompilationUnitFile>("%+A")).Invoke(this);
        }
    }
}
