/*
 * Records one failed compilation unit as a source path, a module GUID and a message, and gives it
 * value semantics over those three fields alone. Equality, hashing and ordering all check the path
 * first, then the GUID, then the message. The structural overloads pass the caller's comparer to
 * the path and GUID checks only; messages are always compared as ordinal text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Carries the failing compilation unit's path, its module ID, and the error message reported for that unit.
/// </summary>
[Serializable]
public sealed class CompilationUnitErrorInfo : IEquatable<CompilationUnitErrorInfo>, IStructuralEquatable,
    IComparable<CompilationUnitErrorInfo>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The DynamicDependency keeps every field and property of this type through trimming, for
    /// readers that reach them by reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
        | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(CompilationUnitErrorInfo))]
    public CompilationUnitErrorInfo(FilePath filePath, Guid moduleId, string message) {
        // Nothing in this class writes these fields after construction, so the hash stays stable
        // while an instance is used as a set or dictionary key.
        this.sourcePath = filePath;
        this.moduleGuid = moduleId;
        this.errorMessage = message;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FilePath sourcePath;
    public FilePath FilePath => sourcePath;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Guid moduleGuid;
    public Guid ModuleId => moduleGuid;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string errorMessage;
    public string Message => errorMessage;

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() =>
        $"CompilationUnitErrorInfo {{ FilePath = {this.FilePath}, ModuleId = {this.ModuleId}, Message = {this.Message} }}";

    /// <summary>
    /// A null argument returns 1, so this instance sorts after it. The GUID is compared only when
    /// the paths tie, and the message only when both tie. For example, with equal paths and GUIDs,
    /// the messages "a" and "b" give a negative result from CompareOrdinal.
    /// </summary>
    public int CompareTo(CompilationUnitErrorInfo obj)
        => obj switch {
            null => 1,
            _ => this.sourcePath.CompareTo(obj.sourcePath, GenericComparer) switch {
                < 0 and var lt => lt,
                > 0 and var gt => gt,
                _ => HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, this.moduleGuid, obj.moduleGuid) switch {
                    < 0 and var lt => lt,
                    > 0 and var gt => gt,
                    _ => string.CompareOrdinal(this.errorMessage, obj.errorMessage)
                }
            }
        };

    /// <summary>
    /// The cast throws InvalidCastException for any other type; null passes the cast and reaches
    /// the typed overload, which returns 1.
    /// </summary>
    public int CompareTo(object obj) => this.CompareTo((CompilationUnitErrorInfo)obj);

    /// <summary>
    /// Uses the same three-step order, but the supplied comparer decides the path and GUID results;
    /// it is not used for messages.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) =>
        ((CompilationUnitErrorInfo)obj) switch {
            null => 1,
            var obj2 => this.sourcePath.CompareTo(obj2.sourcePath, comp) switch {
                < 0 and var lt => lt,
                > 0 and var gt => gt,
                _ => HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.moduleGuid, obj2.moduleGuid) switch {
                    < 0 and var lt => lt,
                    > 0 and var gt => gt,
                    _ => string.CompareOrdinal(this.errorMessage, obj2.errorMessage)
                }
            }
        };

    /// <summary>
    /// Folds in the message, then the GUID, then the path, each step adding the field's hash and a
    /// shift-mixed copy of the running value to a fixed constant; a null message adds 0 instead of
    /// throwing.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        int hash = 0;
        hash = -1640531527 + ((this.errorMessage?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this.moduleGuid) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.sourcePath.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Routes through the structural overload with the F# generic equality comparer, so both hashes
    /// agree.
    /// </summary>
    public sealed override int GetHashCode() => this.GetHashCode(GenericEqualityComparer);

    /// <summary>
    /// Messages are compared only after the path and GUID match; string.Equals is ordinal and
    /// counts two null messages as equal.
    /// </summary>
    public bool Equals(CompilationUnitErrorInfo obj, IEqualityComparer comp) =>
        obj switch {
            null => false,
            _ when this.sourcePath.Equals(obj.sourcePath, comp) &&
                   HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.moduleGuid, obj.moduleGuid) =>
                string.Equals(this.errorMessage, obj.errorMessage),
            _ => false
        };

    public bool Equals(object obj, IEqualityComparer comp)
        => obj is CompilationUnitErrorInfo x && this.Equals(x, comp);

    /// <summary>
    /// Same checks as the structural overload, but with the path's own Equals and F# generic
    /// equality for the GUID instead of a supplied comparer.
    /// </summary>
    public bool Equals(CompilationUnitErrorInfo obj) =>
        obj switch {
            null => false,
            _ when this.sourcePath.Equals(obj.sourcePath) &&
                   HashCompare.GenericEqualityERIntrinsic(this.moduleGuid, obj.moduleGuid) =>
                string.Equals(this.errorMessage, obj.errorMessage),
            _ => false
        };

    /// <summary>
    /// Null or another type gives false rather than an exception, unlike CompareTo(object).
    /// </summary>
    public sealed override bool Equals(object obj) => obj is CompilationUnitErrorInfo x && this.Equals(x);
}
