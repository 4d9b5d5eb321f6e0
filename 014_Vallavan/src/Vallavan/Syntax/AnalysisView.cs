/*
 * Holds one analysis result as a record: a name, its properties and the positions where it
 * applies, set once by the constructor and read back through three get-only properties. The
 * CompilationMapping attributes expose it to F# code as a record whose fields are ordered name,
 * properties, positions. ToString renders it with F#'s structured %+A formatter.
 */
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    [System.Serializable()]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class AnalysisView
    {
        /// <summary>
        /// Stores the three values as given, with no null or default checks. A default
        /// ImmutableArray passed for positions stays default, and enumerating a default
        /// ImmutableArray throws. DynamicDependency keeps this type's fields and properties when
        /// the assembly is trimmed, since the %A formatter reads them by reflection.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
                                                         | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
                                                         | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
                                                         | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                                                           typeof(AnalysisView))]
        public AnalysisView(Identifier name, Property properties, ImmutableArray<Position> positions)
        {
            this.name = name;
            this.properties = properties;
            this.positions = positions;
        }
        
        /// <summary>
        /// The backing fields are internal and not readonly, so code inside this assembly can
        /// reassign them after construction; only the public properties are read-only.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Identifier name;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Property properties;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal System.Collections.Immutable.ImmutableArray<Position> positions;
        
        /// <summary>
        /// The second CompilationMapping argument is the field's position in the record: 0 here, 1
        /// for Properties and 2 for Positions. F# construction and pattern matching follow this
        /// order.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public Identifier Name
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.name;
            }
        }
        
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public Property Properties
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.properties;
            }
        }
        
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public System.Collections.Immutable.ImmutableArray<Position> Positions
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.positions;
            }
        }
        
        public override string ToString()
        {
            // %+A prints the record with its field names, in the form { Name = ...; Properties =
            // ...; Positions = ... }.
            string format = "%+A";
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<AnalysisView, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<AnalysisView, string>, Microsoft.FSharp.Core.Unit, string, string, AnalysisView>(format)).Invoke(this);
        }
    }
}
