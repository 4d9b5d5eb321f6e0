/*
 * Pairs a file description with the list of syntax objects parsed from it. The constructor sets
 * both values, and File and Bodies read them back. cwi and compilationUnit are internal read-only
 * aliases that read the same file field, so every name returns the same object at any moment.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Vallavan.Syntax;

namespace Vallavan.Workspace{
    /// <summary>
    /// The debugger display reaches through File, so it shows the stamp and type of the wrapped
    /// file.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{File.Filestamp} : {File.Type}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ParsedCompilationUnitFile{
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Vallavan.Workspace.CompilationUnitFile file;
        /// <summary>
        /// Stored as given. Nothing here links these bodies to the file or to the AlObjects list of
        /// its unit info.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Vallavan.Syntax.AlObject> bodies;
        /// <summary>
        /// An expression-bodied alias, so it reads the field on each access and keeps no copy of
        /// its own.
        /// </summary>
        internal global::Vallavan.Workspace.CompilationUnitFile cwi => file;
        internal global::Vallavan.Workspace.CompilationUnitFile compilationUnit => file;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ParsedCompilationUnitFile))]
        public ParsedCompilationUnitFile(global::Vallavan.Workspace.CompilationUnitFile @file, FSharpList<Vallavan.Syntax.AlObject> bodies){
            this.file = @file;
            this.bodies = bodies;
        }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::Vallavan.Workspace.CompilationUnitFile File{
            [DebuggerNonUserCode]
            get{
                return file;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public FSharpList<Vallavan.Syntax.AlObject> Bodies{
            [DebuggerNonUserCode]
            get{
                return bodies;
            }
        }

        public override string ToString(){
            // %+A prints the nested CompilationUnitFile and every body, so the text grows with the
            // size of the list.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.ParsedCompilationUnitFile, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.ParsedCompilationUnitFile, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Workspace.ParsedCompilationUnitFile>("%+A")).Invoke(this);
        }
    }
}
