/*
 * Records where one object declaration sits in a source file: an optional id reference, a name
 * reference, the stamp of the file it came from, and a start and a stop position. The constructor
 * sets all five values once, and get-only properties read them back. The backing fields are
 * internal, so only code in the same assembly can change them after construction. ToString and the
 * debugger display both render from these same fields, and the type holds no other state.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

using Vallavan.Syntax;

namespace Vallavan.Workspace{
    [Serializable]
    [DebuggerDisplay("{NameReference} at {Filestamp}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed partial class AlObjectInfo{
        /// <summary>
        /// Optional, unlike nameReference, which is a plain value. None stands for a declaration
        /// that has no id reference.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<Vallavan.Syntax.ObjectReference> idReference;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Vallavan.Syntax.ObjectReference nameReference;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Vallavan.Workspace.FileStamp fileStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Vallavan.Syntax.Position startPosition;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Vallavan.Syntax.Position stopPosition;

        /// <summary>
        /// Values are stored exactly as passed, with nothing checked. A null nameReference or a
        /// start position after the stop position is kept unchanged. The Field indexes 0 to 4 on
        /// the properties give F# the record's field order, and that order matches these
        /// parameters.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.AlObjectInfo))]
        public AlObjectInfo(FSharpOption<Vallavan.Syntax.ObjectReference> idReference, Vallavan.Syntax.ObjectReference nameReference, global::Vallavan.Workspace.FileStamp filestamp, global::Vallavan.Syntax.Position startPosition, global::Vallavan.Syntax.Position stopPosition){
            this.idReference = idReference;
            this.nameReference = nameReference;
            this.fileStamp = filestamp;
            this.startPosition = startPosition;
            this.stopPosition = stopPosition;
        }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public FSharpOption<Vallavan.Syntax.ObjectReference> IdReference{
            [DebuggerNonUserCode]
            get{
                return idReference;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public Vallavan.Syntax.ObjectReference NameReference{
            [DebuggerNonUserCode]
            get{
                return nameReference;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public global::Vallavan.Workspace.FileStamp Filestamp{
            [DebuggerNonUserCode]
            get{
                return fileStamp;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::Vallavan.Syntax.Position StartPosition{
            [DebuggerNonUserCode]
            get{
                return startPosition;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public global::Vallavan.Syntax.Position StopPosition{
            [DebuggerNonUserCode]
            get{
                return stopPosition;
            }
        }

        public override string ToString(){
            // The F# %+A format prints the record with its field names and walks into nested
            // values such as the option and the positions, so the text can run long for deep
            // references.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.AlObjectInfo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.AlObjectInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Workspace.AlObjectInfo>("%+A")).Invoke(this);
        }
    }
}
