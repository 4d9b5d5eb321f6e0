/*
 * Holds one error recorded against a compilation unit file as three immutable strings (file path,
 * module ID and message), serialized to JSON as file, moduleId and error in that order. Equality,
 * ordering and hashing all work on those three strings. Equals and CompareTo both go field by
 * field in file, module, error order and compare ordinally, so two entries compare as 0 exactly
 * when Equals is true.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Vallavan.Services.ModelContextProtocol.Resources;

[Serializable]
[Description("Error recorded for a compilation unit file: a parse failure, or an object the index left out.")]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DiagnosticEntry : IEquatable<DiagnosticEntry>, IComparable<DiagnosticEntry>, IComparable, IStructuralEquatable, IStructuralComparable
{
    /// <summary>
    /// Set once in the constructor and only read afterwards. Nothing validates them, so any of the
    /// three may be null; null is handled by the comparison, equality and hash code below.
    /// </summary>
    internal string filePath;

    internal string moduleId;

    internal string errorMessage;

    [Description("File path of the compilation unit.")]
    [JsonPropertyName("file")]
    [JsonPropertyOrder(0)]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string File
    {
        [DebuggerNonUserCode]
        get
        {
            return filePath;
        }
    }

    [Description("Module ID containing the file.")]
    [JsonPropertyName("moduleId")]
    [JsonPropertyOrder(1)]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string ModuleId
    {
        [DebuggerNonUserCode]
        get
        {
            return moduleId;
        }
    }

    [Description("Error message.")]
    [JsonPropertyName("error")]
    [JsonPropertyOrder(2)]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Error
    {
        [DebuggerNonUserCode]
        get
        {
            return errorMessage;
        }
    }

    /// <summary>
    /// Keeps every field and property of this type from being trimmed, so reflection-based JSON
    /// serialization can still find the getters.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DiagnosticEntry))]
    public DiagnosticEntry(string file, string moduleId, string error)
    {
        filePath = file;
        this.moduleId = moduleId;
        errorMessage = error;
    }

    public override string ToString()
    {
        // Uses the structured "%+A" format, which prints the record with each field named, for
        // logs and debugging.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DiagnosticEntry, string>, Unit, string, string, DiagnosticEntry>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by file path, then module ID, then message, stopping at the first field that differs.
    /// String.CompareOrdinal compares by code unit, so "B.cs" sorts before "a.cs" and the result
    /// does not depend on the current culture.
    /// </summary>
    public int CompareTo(DiagnosticEntry obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                // Example: ("a.cs","m1","z") against ("a.cs","m2","a") ties on the file, then "m1"
                // < "m2" gives a negative result, and the message is never looked at.
                var num = string.CompareOrdinal(filePath, obj.filePath);
                if (num == 0)
                {
                    num = string.CompareOrdinal(moduleId, obj.moduleId);
                    if (num == 0)
                    {
                        return string.CompareOrdinal(errorMessage, obj.errorMessage);
                    }
                    return num;
                }
                return num;
            }
            // A non-null entry sorts after a null one, and two nulls compare as equal.
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    public int CompareTo(object obj)
    {
        // The cast throws InvalidCastException for any other type, while null casts cleanly and
        // takes the null branch.
        return CompareTo((DiagnosticEntry)obj);
    }

    /// <summary>
    /// Produces the same ordering as CompareTo(DiagnosticEntry). The comp argument is not
    /// consulted, so the order stays ordinal whatever comparer the caller passes.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var diagnosticEntry = (DiagnosticEntry)obj;
        if (this != null)
        {
            if ((DiagnosticEntry)obj != null)
            {
                var num = string.CompareOrdinal(filePath, diagnosticEntry.filePath);
                if (num == 0)
                {
                    num = string.CompareOrdinal(moduleId, diagnosticEntry.moduleId);
                    if (num == 0)
                    {
                        return string.CompareOrdinal(errorMessage, diagnosticEntry.errorMessage);
                    }
                    return num;
                }
                return num;
            }
            return 1;
        }
        if ((DiagnosticEntry)obj != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Folds the three field hashes in the order message, module ID, file path, each through the
    /// same mixing step. Because it uses string's own GetHashCode, the values are only consistent
    /// within one process run and should not be stored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            var num = 0;
            // Each step sets num = seed + hash + (num << 6) + (num >> 2), so the position of a
            // field matters. Example: a null message gives a first num of -1640531527 + 0 + 0 + 0.
            var num2 = -1640531527;
            var obj = errorMessage;
            int hashCode;
            if (obj == null)
            {
                // A null field contributes 0 instead of throwing, matching Equals, which treats
                // two nulls as equal.
                hashCode = 0;
            }
            else
            {
                var s = obj;
                hashCode = ((object)s).GetHashCode();
            }
            num = num2 + (hashCode + ((num << 6) + (num >> 2)));
            var num3 = -1640531527;
            obj = moduleId;
            int hashCode2;
            if (obj == null)
            {
                hashCode2 = 0;
            }
            else
            {
                var s = obj;
                hashCode2 = ((object)s).GetHashCode();
            }
            num = num3 + (hashCode2 + ((num << 6) + (num >> 2)));
            var num4 = -1640531527;
            obj = filePath;
            int hashCode3;
            if (obj == null)
            {
                hashCode3 = 0;
            }
            else
            {
                var s = obj;
                hashCode3 = ((object)s).GetHashCode();
            }
            num = num4 + (hashCode3 + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }

    /// <summary>
    /// Routes through the comparer overload so both hash paths give the same value, as dictionaries
    /// and sets need.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Uses ordinal, case-sensitive string.Equals on all three fields, the same equality that
    /// CompareTo returning 0 implies; comp is not used.
    /// </summary>
    public bool Equals(DiagnosticEntry obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (string.Equals(filePath, obj.filePath))
                {
                    if (string.Equals(moduleId, obj.moduleId))
                    {
                        return string.Equals(errorMessage, obj.errorMessage);
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return obj == null;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        var diagnosticEntry = this;
        // "as" yields null both for null and for any other type, so either case returns false
        // rather than throwing.
        var diagnosticEntry2 = obj as DiagnosticEntry;
        if (diagnosticEntry2 != null)
        {
            return diagnosticEntry.Equals(diagnosticEntry2, comp);
        }
        return false;
    }

    public bool Equals(DiagnosticEntry obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (string.Equals(filePath, obj.filePath))
                {
                    if (string.Equals(moduleId, obj.moduleId))
                    {
                        return string.Equals(errorMessage, obj.errorMessage);
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return obj == null;
    }

    /// <summary>
    /// Returns false for null or for an object that is not a DiagnosticEntry; otherwise applies the
    /// field-by-field ordinal check.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        var diagnosticEntry = obj as DiagnosticEntry;
        if (diagnosticEntry != null)
        {
            return Equals(diagnosticEntry);
        }
        return false;
    }
}
