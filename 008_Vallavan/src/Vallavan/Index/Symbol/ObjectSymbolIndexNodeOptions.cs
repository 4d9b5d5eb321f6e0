/*
 * Carries the inputs for one object symbol index node: the module id, two optional forms of the
 * namespace, a plain and a qualified reference to the object, its name, an optional numeric id, an
 * optional base object reference, the source file path, and whether parsing failed and with which
 * exception. The constructor stores each argument in an internal field exactly as given, with no
 * checks. Each public property only reads its field back. Code in the same assembly can still
 * assign the fields directly after construction. ToString renders every property for display.
 */
using System;
using Microsoft.FSharp.Core;

using Vallavan.FileSystem;
using Vallavan.Workspace;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol
{
    /// <summary>
    /// Marked serializable, so the fields, including the stored parse exception, are what a
    /// serializer would write for this object.
    /// </summary>
    [Serializable]
    public sealed class ObjectSymbolIndexNodeOptions
    {
        internal Guid moduleId;
        /// <summary>
        /// The namespace is kept in two independent optional forms, and nothing checks that they
        /// agree. Either can be None while the other is Some.
        /// </summary>
        internal FSharpOption<QualifiedName> namespaceOption;
        internal FSharpOption<NamespaceName> namespaceNameOption;
        internal ObjectReference nameRef;
        internal QualifiedObjectReference qualifiedNameRef;
        internal string name;
        /// <summary>
        /// A value option, unlike the reference options around it, so Id itself is never null and
        /// ValueNone means there is no id.
        /// </summary>
        internal FSharpValueOption<int> id;
        internal FSharpOption<ObjectReference> baseObjectRef;
        internal FilePath path;
        /// <summary>
        /// The flag and the exception are stored independently. A true flag with a null exception,
        /// or a false flag with an exception, is kept as given.
        /// </summary>
        internal bool parseError;
        internal Exception parseException;

        /// <summary>The qualified reference as the dump comparers read it.</summary>
        internal QualifiedObjectReference bce => qualifiedNameRef;

        public Guid ModuleId
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return moduleId;
            }
        }

        public FSharpOption<QualifiedName> Namespace
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return namespaceOption;
            }
        }

        public FSharpOption<NamespaceName> NamespaceName
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return namespaceNameOption;
            }
        }

        public ObjectReference NameRef
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return nameRef;
            }
        }

        public QualifiedObjectReference QualifiedNameRef
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return qualifiedNameRef;
            }
        }

        public string Name
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return name;
            }
        }

        public FSharpValueOption<int> Id
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return id;
            }
        }

        public FSharpOption<ObjectReference> BaseObjectRef
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return baseObjectRef;
            }
        }

        public FilePath Path
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return path;
            }
        }

        public bool ParseError
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return parseError;
            }
        }

        public Exception ParseException
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return parseException;
            }
        }

        /// <summary>
        /// Tells the trimmer to keep this type's public and non-public fields and properties
        /// whenever this constructor is kept, so reflection over them still finds them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectSymbolIndexNodeOptions))]
        public ObjectSymbolIndexNodeOptions(Guid moduleId, FSharpOption<QualifiedName> @namespace, FSharpOption<NamespaceName> namespaceName, ObjectReference nameRef, QualifiedObjectReference qualifiedNameRef, string name, FSharpValueOption<int> id, FSharpOption<ObjectReference> baseObjectRef, FilePath path, bool parseError, Exception parseException)
        {
            this.moduleId = moduleId;
            // The parameter is written @namespace because namespace is a C# keyword. Its value
            // lands in namespaceOption and is read back through Namespace.
            namespaceOption = @namespace;
            namespaceNameOption = namespaceName;
            this.nameRef = nameRef;
            this.qualifiedNameRef = qualifiedNameRef;
            this.name = name;
            this.id = id;
            this.baseObjectRef = baseObjectRef;
            this.path = path;
            this.parseError = parseError;
            this.parseException = parseException;
        }

        /// <summary>
        /// Lists this object's members by name. The text is for reading, not for parsing.
        /// </summary>
        public override string ToString()
        {
            // F# None options are represented as null, and interpolating null yields empty text.
            // An absent namespace therefore prints as "Namespace = ," rather than as None.
            return $"ObjectSymbolIndexNodeOptions {{ ModuleId = {this.ModuleId}, Namespace = {this.Namespace}, NamespaceName = {this.NamespaceName}, NameRef = {this.NameRef}, QualifiedNameRef = {this.QualifiedNameRef}, Name = {this.Name}, Id = {this.Id}, BaseObjectRef = {this.BaseObjectRef}, Path = {this.Path}, ParseError = {this.ParseError}, ParseException = {this.ParseException} }}";
        }
    }
}
