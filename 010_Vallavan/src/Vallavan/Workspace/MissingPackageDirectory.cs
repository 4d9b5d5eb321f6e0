/*
 * Records a package directory that a module's setting points to but that is absent, held as three
 * fields: module directory, setting resolution and path. Equality, hashing and ordering are all
 * built from those three fields only. Comparison and equality check module directory, then
 * setting, then path, and stop at the first difference, while the hash folds the fields in the
 * reverse order. The overloads without a comparer pass the F# generic comparer or equality
 * comparer to the ones that take one.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    /// <summary>
    /// A package directory that a module's settings point to but that does not exist.
    /// </summary>
    [Serializable]
    public sealed class MissingPackageDirectory : IEquatable<MissingPackageDirectory>, IStructuralEquatable, IComparable<MissingPackageDirectory>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These three fields are all that equality, hashing and comparison read.
        /// </summary>
        internal FilePath moduleDir;
        internal PackagePathSettingResolution setting;
        internal FilePath path;

        public MissingPackageDirectory(FilePath moduleDir, PackagePathSettingResolution setting, FilePath path)
        {
            this.moduleDir = moduleDir;
            this.setting = setting;
            this.path = path;
        }

        public FilePath ModuleDir
        {
            get { return moduleDir; }
        }

        public PackagePathSettingResolution Setting
        {
            get { return setting; }
        }

        public FilePath Path
        {
            get { return path; }
        }

        /// <summary>
        /// The resolved setting values, joined with "; ".
        /// </summary>
        public string SettingValue
        {
            get { return string.Join("; ", setting.Result); }
        }

        public override string ToString()
        {
            // Doubled braces print as literal braces in the interpolated string.
            return $"MissingPackageDirectory {{ ModuleDir = {this.ModuleDir}, Setting = {this.Setting}, Path = {this.Path}, SettingValue = {this.SettingValue} }}";
        }

        public int CompareTo(MissingPackageDirectory obj)
        {
            // A null argument sorts before any instance, so this returns 1 rather than throwing.
            if (obj == null)
            {
                return 1;
            }
            return CompareFields(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an object of another type, while null casts
            // to null and takes the null branch in the typed overload.
            return CompareTo((MissingPackageDirectory)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var other = (MissingPackageDirectory)obj;
            if (other == null)
            {
                return 1;
            }
            return CompareFields(other, comp);
        }

        /// <summary>
        /// Lexicographic order: when both module directories compare equal, the settings decide,
        /// and path is compared only when both earlier fields tie.
        /// </summary>
        private int CompareFields(MissingPackageDirectory other, IComparer comp)
        {
            int result = moduleDir.CompareTo((object)other.moduleDir, comp);
            if (result != 0)
            {
                return result;
            }
            result = setting.CompareTo((object)other.setting, comp);
            if (result != 0)
            {
                return result;
            }
            return path.CompareTo((object)other.path, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Each step shifts the running hash left by 6 and right by 2, then adds the field's
            // hash and a fixed constant, so field order changes the result. Starting from 0, this
            // first step gives the constant plus the path's hash.
            hash = -1640531527 + (path.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (setting.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (moduleDir.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(MissingPackageDirectory obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // Each field uses the supplied comparer, and the && chain stops at the first mismatch.
            return moduleDir.Equals((object)obj.moduleDir, comp)
                && setting.Equals(obj.setting, comp)
                && path.Equals((object)obj.path, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // The as operator yields null for null or a different type, so both return false
            // instead of throwing as CompareTo(object) does.
            var other = obj as MissingPackageDirectory;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(MissingPackageDirectory obj)
        {
            if (obj == null)
            {
                return false;
            }
            return moduleDir.Equals(obj.moduleDir)
                && setting.Equals(obj.setting)
                && path.Equals(obj.path);
        }

        public override bool Equals(object obj)
        {
            var other = obj as MissingPackageDirectory;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
