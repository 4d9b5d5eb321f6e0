/*
 * Builds the six shared system field descriptors and the lists derived from them, and holds them
 * in static readonly fields that the public SystemFields accessors read. A static constructor
 * creates each SystemField with its kind, index and type. It then builds three lists: all fields,
 * taken from those same instances, all kinds in tag order, and an empty list. Every field here is
 * written once during type initialization and is not reassigned afterwards.
 */
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Support;

/// <summary>
/// The static constructor runs before the first read of any field, so every reader gets the same
/// instances.
/// </summary>
internal static class SystemFieldStore
{
    
    /// <summary>
    /// RowVersion is the only descriptor with index 0, and the only one typed as a big integer.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Syntax.SystemField RowVersionField;
    
    /// <summary>
    /// Id, CreatedBy and ModifiedBy are typed as GUIDs, and CreatedAt and ModifiedAt as date-times.
    /// Their indexes run from 2000000000 to 2000000004 in the order Id, CreatedAt, CreatedBy,
    /// ModifiedAt, ModifiedBy.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Syntax.SystemField IdField;
    
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Syntax.SystemField CreatedAtField;
    
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Syntax.SystemField CreatedByField;
    
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Syntax.SystemField ModifiedAtField;
    
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Syntax.SystemField ModifiedByField;
    
    /// <summary>
    /// Holds six entries in the order RowVersion, Id, CreatedAt, CreatedBy, ModifiedAt, ModifiedBy.
    /// They are the same references as the fields above, obtained back through SystemFields.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField> AllFields;
    
    /// <summary>
    /// Lists the kinds by tag, 0 through 5, matching the order of AllFields entry for entry.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemFieldKind> AllKindsList;
    
    /// <summary>
    /// The empty list that SystemFields.None returns to every caller.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField> NoFields;
    
    static SystemFieldStore()
    {
        // All six descriptors must be assigned before the lists below are built. Each type
        // definition gets an empty position array.
        RowVersionField = new global::Vallavan.Syntax.SystemField(global::Vallavan.Syntax.SystemFieldKind.RowVersion, 0, global::Vallavan.Syntax.TypeDefinition.NewTypeBigInteger(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
        IdField = new global::Vallavan.Syntax.SystemField(global::Vallavan.Syntax.SystemFieldKind.Id, 2000000000, global::Vallavan.Syntax.TypeDefinition.NewTypeGUID(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
        CreatedAtField = new global::Vallavan.Syntax.SystemField(global::Vallavan.Syntax.SystemFieldKind.CreatedAt, 2000000001, global::Vallavan.Syntax.TypeDefinition.NewTypeDateTime(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
        CreatedByField = new global::Vallavan.Syntax.SystemField(global::Vallavan.Syntax.SystemFieldKind.CreatedBy, 2000000002, global::Vallavan.Syntax.TypeDefinition.NewTypeGUID(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
        ModifiedAtField = new global::Vallavan.Syntax.SystemField(global::Vallavan.Syntax.SystemFieldKind.ModifiedAt, 2000000003, global::Vallavan.Syntax.TypeDefinition.NewTypeDateTime(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
        ModifiedByField = new global::Vallavan.Syntax.SystemField(global::Vallavan.Syntax.SystemFieldKind.ModifiedBy, 2000000004, global::Vallavan.Syntax.TypeDefinition.NewTypeGUID(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
        // Each SystemFields property read here returns the store field assigned above. This works
        // only because those assignments have already run inside this constructor. If this line
        // moved above them, the reads would see the fields still null, and the list would hold
        // nulls.
        AllFields = FSharpList<global::Vallavan.Syntax.SystemField>.Cons(global::Vallavan.Syntax.SystemFields.RowVersion, FSharpList<global::Vallavan.Syntax.SystemField>.Cons(global::Vallavan.Syntax.SystemFields.Id, FSharpList<global::Vallavan.Syntax.SystemField>.Cons(global::Vallavan.Syntax.SystemFields.CreatedAt, FSharpList<global::Vallavan.Syntax.SystemField>.Cons(global::Vallavan.Syntax.SystemFields.CreatedBy, FSharpList<global::Vallavan.Syntax.SystemField>.Cons(global::Vallavan.Syntax.SystemFields.ModifiedAt, FSharpList<global::Vallavan.Syntax.SystemField>.Cons(global::Vallavan.Syntax.SystemFields.ModifiedBy, FSharpList<global::Vallavan.Syntax.SystemField>.Empty))))));
        // Built straight from the kind values, so unlike AllFields it does not depend on the
        // assignment order above.
        AllKindsList = FSharpList<global::Vallavan.Syntax.SystemFieldKind>.Cons(global::Vallavan.Syntax.SystemFieldKind.RowVersion, FSharpList<global::Vallavan.Syntax.SystemFieldKind>.Cons(global::Vallavan.Syntax.SystemFieldKind.Id, FSharpList<global::Vallavan.Syntax.SystemFieldKind>.Cons(global::Vallavan.Syntax.SystemFieldKind.CreatedAt, FSharpList<global::Vallavan.Syntax.SystemFieldKind>.Cons(global::Vallavan.Syntax.SystemFieldKind.CreatedBy, FSharpList<global::Vallavan.Syntax.SystemFieldKind>.Cons(global::Vallavan.Syntax.SystemFieldKind.ModifiedAt, FSharpList<global::Vallavan.Syntax.SystemFieldKind>.Cons(global::Vallavan.Syntax.SystemFieldKind.ModifiedBy, FSharpList<global::Vallavan.Syntax.SystemFieldKind>.Empty))))));
        // An empty list, so its length is 0.
        NoFields = FSharpList<global::Vallavan.Syntax.SystemField>.Empty;
    }
}
