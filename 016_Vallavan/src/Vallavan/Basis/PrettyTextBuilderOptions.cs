/*
 * Holds an immutable indentation width and starting level for the text builder, with record-style
 * value semantics. Equality and hashing use both fields, and ordering compares indentation first
 * and then starting level. The overloads that take an IComparer follow the same field order. The
 * equality and hash overloads take a comparer but do not use it.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
public sealed class PrettyTextBuilderOptions
    : IEquatable<PrettyTextBuilderOptions>,
      System.Collections.IStructuralEquatable,
      System.IComparable<PrettyTextBuilderOptions>,
      System.IComparable,
      System.Collections.IStructuralComparable
{
    /// <summary>
    /// Number of spaces per nesting level, which the builder multiplies by its current level.
    /// </summary>
    internal readonly int indentation;

    /// <summary>
    /// Level the builder starts at before any Start call.
    /// </summary>
    internal readonly int startingLevel;

    public int IndentationLevel
    {
        get { return indentation; }
    }

    public int StartLevel
    {
        get { return startingLevel; }
    }

    public PrettyTextBuilderOptions(int indentationLevel, int startLevel)
    {
        this.indentation = indentationLevel;
        this.startingLevel = startLevel;
    }

    public override string ToString()
    {
        return $"PrettyTextBuilderOptions {{ IndentationLevel = {this.IndentationLevel}, StartLevel = {this.StartLevel} }}";
    }

    public int CompareTo(PrettyTextBuilderOptions obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                // Indentation decides first, and only ties fall through to the starting level, so
                // (2, 9) sorts before (4, 0).
                int comparer =
                    LanguagePrimitives.GenericComparer.Compare(indentation, obj.indentation);
                if (comparer != 0)
                {
                    return comparer;
                }
                else
                {
                    comparer =
                        LanguagePrimitives.GenericComparer.Compare(startingLevel, obj.startingLevel);
                    if (comparer != 0)
                    {
                        return comparer;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else
            {
                // A null argument sorts before any instance.
                return 1;
            }
        }
        else
        {
            return obj == null ? 0 : -1;
        }
    }

    /// <summary>
    /// Casts the argument, so an object of another type throws InvalidCastException, while null is
    /// handled as in the typed overload.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PrettyTextBuilderOptions)obj);

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        var n = (PrettyTextBuilderOptions)obj;
        if (this is { } record1)
        {
            if ((PrettyTextBuilderOptions)obj is { } record2)
            {
                // Applies the supplied comparer to each field in the same order as the typed
                // CompareTo.
                int num =
                    comp.Compare(IndentationLevel, n.IndentationLevel);
                if (num != 0)
                {
                    return num;
                }
                else
                {
                    num =
                        comp.Compare(StartLevel, n.StartLevel);
                    if (num != 0)
                    {
                        return num;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return (PrettyTextBuilderOptions)obj == null ? 0 : -1;
        }
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this is { } record)
        {
            int num = 0;
            /// <summary>
            /// Folds StartLevel and then IndentationLevel into the hash using shifts and an added
            /// constant. The arithmetic is unchecked, so overflow wraps. The comparer is unused, so
            /// both GetHashCode overloads return the same value.
            /// </summary>
            num = -1640531527 + (StartLevel + ((num << 6) + (num >> 2)));
            num = -1640531527 + (IndentationLevel + ((num << 6) + (num >> 2)));
            return num;
        }
        else
        {
            return 0;
        }
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(PrettyTextBuilderOptions obj, System.Collections.IEqualityComparer comp)
    {
        if (this is { } record1)
        {
            if (obj is { } record2)
            {
                // Compares field by field and does not consult comp.
                return IndentationLevel == obj.IndentationLevel && StartLevel == obj.StartLevel;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(obj is { } record3);
        }
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        PrettyTextBuilderOptions that = this;
        if (obj is PrettyTextBuilderOptions v)
        {
            return that.Equals(v, comp);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Creates a new instance on each access, so two results are equal by Equals but are not the
    /// same reference.
    /// </summary>
    public static PrettyTextBuilderOptions Default => new PrettyTextBuilderOptions(4, 0);

    public bool Equals(PrettyTextBuilderOptions obj)
    {
        if (this is { } record1)
        {
            if (obj is { } record2)
            {
                return IndentationLevel == obj.IndentationLevel && StartLevel == obj.StartLevel;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(obj is { } record3);
        }
    }

    public sealed override bool Equals(object obj)
    {
        // Returns false for null or any other type.
        if (obj is PrettyTextBuilderOptions v)
        {
            return Equals(v);
        }
        else
        {
            return false;
        }
    }
}
