/*
 * Holds what was read from one compilation unit: the objects it declares, its namespace in two
 * forms, its usings, its module id, its compiler directives and its skipped code. The constructor
 * stores each list and option as passed, and the properties return those same references. Both
 * lookups scan alObjects in list order with F# List.tryFind and a predicate object. When several
 * objects match, the one listed first is returned, and an empty list gives None.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using NamespaceName = Vallavan.Syntax.NamespaceName;
using QualifiedName = Vallavan.Syntax.QualifiedName;
using CompilerDirective = Vallavan.Syntax.CompilerDirective;
using SkippedCode = Vallavan.Syntax.SkippedCode;
using ObjectType = Vallavan.Syntax.ObjectType;


namespace Vallavan.Workspace{
    [Serializable]
    [DebuggerDisplay("{Filestamp}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class CompilationUnitInfo{
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FileStamp fileStamp;
        /// <summary>
        /// Order matters here: both lookups return the first object that matches, so an earlier
        /// entry hides any later entry that also matches.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<AlObjectInfo> alObjects;
        /// <summary>
        /// Holds the namespace as a qualified name, while namespaceName holds a separate
        /// NamespaceName value. The constructor sets each one independently, so either can be None
        /// while the other is Some.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<QualifiedName> qualifiedNamespace;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<NamespaceName> namespaceName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<QualifiedName> usings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Guid moduleId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<CompilerDirective> compilerDirectives;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<SkippedCode> skippedCode;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.CompilationUnitInfo))]
        public CompilationUnitInfo(FileStamp filestamp, FSharpList<AlObjectInfo> alObjects, FSharpOption<QualifiedName> @namespace, FSharpOption<NamespaceName> namespaceName, FSharpList<QualifiedName> usings, Guid moduleId, FSharpList<CompilerDirective> compilerDirectives, FSharpList<SkippedCode> skippedCode){
            this.fileStamp = filestamp;
            this.alObjects = alObjects;
            this.qualifiedNamespace = @namespace;
            this.namespaceName = namespaceName;
            this.usings = usings;
            this.moduleId =  moduleId;
            this.compilerDirectives = compilerDirectives;
            this.skippedCode = skippedCode;
        }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public FileStamp Filestamp{
            [DebuggerNonUserCode]
            get{
                return fileStamp;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public FSharpList<AlObjectInfo> AlObjects{
            [DebuggerNonUserCode]
            get{
                return alObjects;
            }
        }

        /// <summary>
        /// Reads qualifiedNamespace, and the Field index 2 places it third in the record order.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public FSharpOption<QualifiedName> Namespace{
            [DebuggerNonUserCode]
            get{
                return qualifiedNamespace;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public FSharpOption<NamespaceName> NamespaceName{
            [DebuggerNonUserCode]
            get{
                return namespaceName;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public FSharpList<QualifiedName> Usings{
            [DebuggerNonUserCode]
            get{
                return usings;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public System.Guid ModuleId{
            [DebuggerNonUserCode]
            get{
                return moduleId;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public FSharpList<CompilerDirective> CompilerDirectives{
            [DebuggerNonUserCode]
            get{
                return compilerDirectives;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        public FSharpList<SkippedCode> SkippedCode{
            [DebuggerNonUserCode]
            get{
                return skippedCode;
            }
        }

        public override string ToString(){
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.CompilationUnitInfo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.CompilationUnitInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Workspace.CompilationUnitInfo>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Returns Some with the first object in alObjects for which the OffsetContainsPredicate
        /// built from offset holds, or None if no object matches. The scan is linear in the number
        /// of objects and stops at the first match. The offset reaches the predicate unchanged, so
        /// a negative or out-of-range offset is handled only by the predicate.
        /// </summary>
        public FSharpOption<global::Vallavan.Workspace.AlObjectInfo> ObjectInfoByOffset(int offset){
            return global::Microsoft.FSharp.Collections.ListModule.TryFind<global::Vallavan.Workspace.AlObjectInfo>(new global::PackageCacheAsync.ObjectPredicates.OffsetContainsPredicate(offset), alObjects);
        }
        /// <summary>
        /// Uses the same linear first-match scan, this time with a predicate built from both the
        /// object type and the name. The name is handed over unchanged, so how null, empty or
        /// differently cased names are treated depends on ObjectTypeNamePredicate. If two objects
        /// share a type and name, the one earlier in the list is returned.
        /// </summary>
        public FSharpOption<global::Vallavan.Workspace.AlObjectInfo> ObjectInfoByName(global::Vallavan.Syntax.ObjectType objType, string name){
            return global::Microsoft.FSharp.Collections.ListModule.TryFind<global::Vallavan.Workspace.AlObjectInfo>(new global::PackageCacheAsync.ObjectPredicates.ObjectTypeNamePredicate(objType, name), alObjects);
        }
    }
}
