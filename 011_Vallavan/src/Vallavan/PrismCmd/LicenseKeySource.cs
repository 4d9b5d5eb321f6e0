/*
 * Represents the key source as an F# union in class form: an abstract base with an internal
 * constructor and one nested subclass per case. Argument carries the key text, KeyFile carries a
 * path, and Stdin carries nothing. Callers build values through NewArgument, NewKeyFile and Stdin,
 * and tell them apart with Tag or the Is properties.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// Where `license install` reads the key from: the command's argument, a key file, or
    /// standard input.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class LicenseKeySource
    {
        internal LicenseKeySource()
        {
        }

        /// <summary>
        /// Tag follows case order: Argument is 0, KeyFile is 1, and every other subtype, here
        /// _Stdin, is 2.
        /// </summary>
        public int Tag => this switch
        {
            Argument => 0,
            KeyFile => 1,
            _ => 2,
        };

        public static LicenseKeySource NewArgument(string _key) => new Argument(_key);

        public bool IsArgument => this is Argument;

        public static LicenseKeySource NewKeyFile(string _path) => new KeyFile(_path);

        public bool IsKeyFile => this is KeyFile;

        /// <summary>
        /// Stdin has no payload, so one shared instance serves every use; IsStdin still tests the
        /// type rather than comparing references.
        /// </summary>
        internal static readonly LicenseKeySource _unique_Stdin = new _Stdin();

        public static LicenseKeySource Stdin => _unique_Stdin;

        public bool IsStdin => this is _Stdin;

        [Serializable]
        public class Argument : LicenseKeySource
        {
            internal readonly string _key;

            internal Argument(string _key)
            {
                this._key = _key;
            }

            public string key => _key;
        }

        [Serializable]
        public class KeyFile : LicenseKeySource
        {
            internal readonly string _path;

            internal KeyFile(string _path)
            {
                this._path = _path;
            }

            public string path => _path;
        }

        /// <summary>
        /// This class is internal, so code outside the assembly reaches this case only through the
        /// Stdin property.
        /// </summary>
        [Serializable]
        internal class _Stdin : LicenseKeySource
        {
            internal _Stdin()
            {
            }
        }
    }
}
