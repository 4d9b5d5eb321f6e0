using System;

namespace Vallavan.Services.Dump.Canonical
{
    public static partial class Normalization
    {
        /// <summary>
        /// Backslashes become forward slashes, so Windows and Unix spellings of a path compare
        /// equal.
        /// </summary>
        internal static string toForwardSlashes(string raw) => raw.Replace('\\', '/');

        /// <summary>
        /// One spelling per module id: a parsable GUID in lowercase "D" form (the form
        /// Runner.moduleIdString writes); any other text trimmed and lowercased.
        /// </summary>
        public static string canonicalModuleGuid(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                return "";
            }
            return Guid.TryParse(raw.Trim(), out var guid)
                ? guid.ToString("D").ToLowerInvariant()
                : raw.Trim().ToLowerInvariant();
        }

        /// <summary>
        /// An AL identifier as the dump writes it: surrounding blanks trimmed and the double quotes
        /// of a quoted identifier removed, so "Sales Header" and Sales Header name the same thing.
        /// Case is kept.
        /// </summary>
        public static string canonicalAlIdentifier(string raw)
        {
            if (string.IsNullOrEmpty(raw))
            {
                return "";
            }
            string trimmed = raw.Trim();
            if (trimmed.Length >= 2 && trimmed[0] == '"' && trimmed[trimmed.Length - 1] == '"')
            {
                return trimmed.Substring(1, trimmed.Length - 2);
            }
            return trimmed;
        }
    }
}
