using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;

namespace Vallavan.Basis
{
    // ============================================================================
    // ColorCode
    // ============================================================================
    public static class ColorCode
    {
        /// <summary>
        /// Helper to remove the given character when the string starts with it.
        /// </summary>
        internal static string RemoveLeadingChar(string str, char c)
        {
            // Only a match at index 0 counts; "A#B" is returned unchanged even though it contains
            // the character.
            bool startsWithHash = str.IndexOf(c) == 0;
            if (startsWithHash)
            {
                // Exactly one leading character is removed, so "##ABC" becomes "#ABC", which then
                // fails the hex parse.
                return str.Remove(0, 1);
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// Normalize a colour code to "#RRGGBB" format (uppercase hex).
        /// A three-digit code has each digit doubled; shorter codes are padded with '0'.
        /// Returns Some(normalized) if parsed, or None if the input is invalid.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpOption<string> normalize(string code)
        {
            string input;
            // A null code is treated as empty, which pads to "000000" and so yields "#000000"
            // rather than None.
            if (string.Equals(code, null))
            {
                input = "";
            }
            else
            {
                input = code;
            }

            string expanded;
            string hex = RemoveLeadingChar(input, '#');
            // A three-digit code is doubled digit by digit, so "#1a3" becomes "11aa33" and then
            // "#11AA33".
            if (hex.Length == 3)
            {
                expanded = Microsoft.FSharp.Collections.SeqModule.Fold<char, string>(CharAppender.Instance, "", hex);
            }
            else
            {
                // Codes of other lengths are padded on the right, so "12" becomes "120000"; codes
                // longer than six digits are kept whole.
                expanded = hex.PadRight(6, '0');
            }

            // The parse only checks the text is hex that fits in 32 bits; a longer value such as
            // "1234567" still passes and keeps all seven digits.
            if (uint.TryParse(expanded, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out uint num))
            {
                // Only the hex digits are upper-cased; the leading '#' is added back here.
                return Microsoft.FSharp.Core.FSharpOption<string>.Some("#" + expanded.ToUpper());
            }

            return null;
        }

        /// <summary>
        /// Parse a colour code of exactly seven characters, such as "#RRGGBB".
        /// Returns Some(normalized) or None.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpOption<string> parseExact(string code)
        {
            string input;
            if (string.Equals(code, null))
            {
                input = "";
            }
            else
            {
                input = code;
            }

            // The length check counts the '#', so "#ABCDEF" passes and "ABCDEF" (six characters)
            // returns None.
            if (input.Length == 7)
            {
                // The original argument is passed on; it is not null here because a null input has
                // length 0.
                return normalize(code);
            }

            return null;
        }

        /// <summary>
        /// Appends the character twice to the accumulated string.
        /// </summary>
        [Serializable]
        internal sealed class CharAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<string, char, string>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CharAppender()
            {
            }

            public override string Invoke(string accumulated, char ch)
            {
                // Each character is appended twice, which turns "abc" into "aabbcc" when used as a
                // fold.
                return accumulated + ch.ToString() + ch.ToString();
            }

            internal static readonly CharAppender Instance = new CharAppender();
        }
    }

    // ============================================================================
    // UnicodeConverter
    // ============================================================================
    public static class UnicodeConverter
    {
        /// <summary>
        /// Convert a Unicode glyph code string (e.g., "&#x2665;") to its code point.
        /// Returns null if the input is invalid or cannot be parsed.
        /// </summary>
        public static int? glyphCodeToCodePoint(ReadOnlySpan<char> hex)
        {
            int? result = null;
            // Surrounding whitespace is ignored, so "  &#x2665;  " parses the same as "&#x2665;".
            ReadOnlySpan<char> span = hex.Trim();
            if (span.IsEmpty)
            {
            }
            else
            {
                // Any text before "&#x" is skipped, so "x&#x41;" still yields 0x41.
                int idx1 = span.IndexOf("&#x");
                if (idx1 != -1)
                {
                    span = span.Slice(idx1 + 3);
                    // The trailing ';' is required; "&#x41" without it returns null.
                    if (span.EndsWith(";"))
                    {
                        span = span.Slice(0, span.Length - 1);
                        int num = 0;
                        // Hex parsing of the digits between "&#x" and ";" gives, for example,
                        // "2665" as 9829.
                        bool ok = int.TryParse(span, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out num);
                        if (ok)
                        {
                            result = num;
                        }
                        else
                        {
                            // result remains null
                        }
                    }
                    else
                    {
                        // result remains null
                    }
                }
                else
                {
                    // result remains null
                }
            }

            return result;
        }

        /// <summary>
        /// Convert a Unicode glyph code string to a char.
        /// Returns null if the glyph code cannot be parsed.
        /// </summary>
        public static char? glyphCodeChar(ReadOnlySpan<char> hex)
        {
            char? result = null;
            int? codePointResult = glyphCodeToCodePoint(hex);
            if (codePointResult.HasValue && codePointResult.Value >= char.MinValue && codePointResult.Value <= char.MaxValue)
            {
                // Code points outside the char range, such as those above 0xFFFF, return null.
                result = Convert.ToChar(codePointResult.Value);
            }

            return result;
        }
    }

    // ============================================================================
    // FnvHash
    // ============================================================================
    public static partial class FnvHash
    {
        /// <summary>
        /// Text encoding (UTF-16).
        /// </summary>
        internal static Encoding encoding
        {
            get
            {
                return global::AgentRuntime.EncodingHolder.TextEncoding;
            }
        }

        /// <summary>
        /// Hash a string using the FNV hash function.
        /// </summary>
        public static int ofString(string str)
        {
            // The string is hashed as a span of chars without being copied.
            return ofCharSpan(str.AsSpan());
        }
    }
}

namespace AgentRuntime
{
    internal static class EncodingHolder
    {
        internal static readonly System.Text.Encoding TextEncoding;
        internal static int EncodingCounter;

        static EncodingHolder()
        {
            // The encoding is fixed to UTF-16 little endian once, when the holder type is first
            // used.
            TextEncoding = System.Text.Encoding.Unicode;
        }
    }
}

namespace Vallavan.Basis
{
    // ============================================================================
    // LanguageTag
    // ============================================================================
    public static class LanguageTagModule
    {
        /// <summary>
        /// Default XLIFF source language (en-US).
        /// </summary>
        public static LanguageTag DefaultXliffSourceLanguage
        {
            get
            {
                return global::AgentRuntime.DefaultLanguages.DefaultLanguageTag;
            }
        }

        /// <summary>
        /// Return the supplied languageTag unless its name is null, empty or whitespace,
        /// in which case return the defaultLanguageTag.
        /// </summary>
        public static LanguageTag withDefault(LanguageTag defaultLanguageTag, LanguageTag languageTag)
        {
            // Both a null name and a blank name fall back to the default tag.
            if (string.IsNullOrWhiteSpace(languageTag.tagName))
            {
                return defaultLanguageTag;
            }
            else
            {
                return languageTag;
            }
        }

        /// <summary>
        /// Validate a language tag using System.Globalization.CultureInfo.
        /// Throws an exception if the tag is invalid.
        /// </summary>
        public static void validate(string tag)
        {
            // This is called only for its exception; the culture it returns is discarded.
            var culture = System.Globalization.CultureInfo.GetCultureInfo(tag);
        }
    }
}

namespace AgentRuntime
{
    internal static class DefaultLanguages
    {
        internal static readonly Vallavan.Basis.LanguageTag DefaultLanguageTag;
        internal static int LanguageCounter;

        static DefaultLanguages()
        {
            // Created once on first access, so every caller shares the same "en-US" tag instance.
            DefaultLanguageTag = new Vallavan.Basis.LanguageTag("en-US");
        }
    }
}

namespace Vallavan.Basis
{
    // ============================================================================
    // Extension methods on IAccessControlToken
    // ============================================================================
    [Microsoft.FSharp.Core.AutoOpenAttribute]
    public static class Typex_IAccessControlToken
    {
        /// <summary>
        /// Verify that this token allows the requested access type(s).
        /// Throws AccessControlException if the check fails.
        /// </summary>
        public static void RequireAccess(IAccessControlToken @this, AccessControl access)
        {
            // When the token allows the access, the method returns without creating an exception.
            if (@this.Allows(access))
            {
                return;
            }

            // No detail is passed, so the exception carries None for it.
            throw new AccessControlException(access, @this.Name, null);
        }

        /// <summary>
        /// Verify that this token allows the requested access type(s).
        /// Throws AccessControlException if the check fails, including detail.
        /// </summary>
        public static void RequireAccess(IAccessControlToken @this, AccessControl access, string detail)
        {
            if (@this.Allows(access))
            {
                return;
            }

            throw new AccessControlException(access, @this.Name, Microsoft.FSharp.Core.FSharpOption<string>.Some(detail));
        }
    }

    // ============================================================================
    // Extension methods on IAccessControlTokenSource
    // ============================================================================
    [Microsoft.FSharp.Core.AutoOpenAttribute]
    public static class Typex_AccessControlTokenSource
    {
        /// <summary>
        /// Revoke all access.
        /// </summary>
        public static void RevokeAll(IAccessControlTokenSource a)
        {
            // Revoking All takes away every access type in one call.
            a.Revoke(AccessControl.All);
        }

        /// <summary>
        /// Set the token's access state to be read-only.
        /// </summary>
        public static void SetReadOnlyState(IAccessControlTokenSource a)
        {
            // The desired state is a one-item list holding only Read, so any other access is
            // dropped.
            a.SetDesiredState(Microsoft.FSharp.Collections.FSharpList<AccessControl>.Cons(AccessControl.Read, Microsoft.FSharp.Collections.FSharpList<AccessControl>.Empty));
        }

        /// <summary>
        /// Set the token's access state to be "full".
        /// </summary>
        public static void GrantAll(IAccessControlTokenSource a)
        {
            a.SetDesiredState(AccessControl.All);
        }
    }
}

namespace AgentRuntime
{
    internal static partial class AccessControlPredicates
    {
        [Serializable]
        internal sealed class DestructiveUpdateFilter : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.AccessControl, bool>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DestructiveUpdateFilter()
            {
            }

            public override bool Invoke(Vallavan.Basis.AccessControl access)
            {
                // Passes only access types that count as destructive updates.
                return access.IsDestructiveUpdate;
            }

            internal static readonly DestructiveUpdateFilter Instance = new DestructiveUpdateFilter();
        }

        [Serializable]
        internal sealed class DestructiveUpdateTest : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.AccessControl, bool>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DestructiveUpdateTest()
            {
            }

            public override bool Invoke(Vallavan.Basis.AccessControl access)
            {
                // Same test as the filter above; kept as a separate closure instance.
                return access.IsDestructiveUpdate;
            }

            internal static readonly DestructiveUpdateTest Instance = new DestructiveUpdateTest();
        }

        [Serializable]
        internal sealed class AccessChangeLogger : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.ILogCommitter, Microsoft.FSharp.Core.Unit>
        {
            internal Vallavan.Basis.AccessControlTokenSource @this;

            internal Microsoft.FSharp.Collections.FSharpSet<Vallavan.Basis.AccessControl> currentAccess;

            internal Microsoft.FSharp.Collections.FSharpSet<Vallavan.Basis.AccessControl> granted;

            internal Microsoft.FSharp.Collections.FSharpSet<Vallavan.Basis.AccessControl> revoked;

            internal AccessChangeLogger(Vallavan.Basis.AccessControlTokenSource @this, Microsoft.FSharp.Collections.FSharpSet<Vallavan.Basis.AccessControl> currentAccess, Microsoft.FSharp.Collections.FSharpSet<Vallavan.Basis.AccessControl> granted, Microsoft.FSharp.Collections.FSharpSet<Vallavan.Basis.AccessControl> revoked)
            {
                this.@this = @this;
                this.currentAccess = currentAccess;
                this.granted = granted;
                this.revoked = revoked;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Vallavan.Basis.ILogCommitter writer)
            {
                // The committer is cast to a writer, which throws if the object passed in does not
                // implement ILogWriter.
                var log = (Vallavan.Basis.ILogWriter)writer;
                var tokenName = this.@this.name;

                log.Write(new Vallavan.Basis.LogInstr[]
                {
                    Vallavan.Basis.LogInstr.NewText("Changed access to token "),
                    Vallavan.Basis.LogVar.Eq("token", tokenName)
                });
                log.Newline();
                // The granted, revoked and current lines that follow are indented under the token
                // line.
                log.Indent();

                log.Write(new Vallavan.Basis.LogInstr[]
                {
                    Vallavan.Basis.LogInstr.NewText("Granted "),
                    Vallavan.Basis.LogVar.Eq("granted:l", Vallavan.Basis.AccessControlToken.Format(this.granted, false, true, tokenName)),
                    Vallavan.Basis.LogInstr.NewText(" access.")
                });
                log.Newline();

                log.Write(new Vallavan.Basis.LogInstr[]
                {
                    Vallavan.Basis.LogInstr.NewText("Revoked "),
                    Vallavan.Basis.LogVar.Eq("revoked:l", Vallavan.Basis.AccessControlToken.Format(this.revoked, false, true, tokenName)),
                    Vallavan.Basis.LogInstr.NewText(" access.")
                });
                log.Newline();

                log.Write(new Vallavan.Basis.LogInstr[]
                {
                    Vallavan.Basis.LogInstr.NewText("Now has "),
                    Vallavan.Basis.LogVar.Eq("currentAccess:l", Vallavan.Basis.AccessControlToken.Format(this.currentAccess, false, true, tokenName)),
                    Vallavan.Basis.LogInstr.NewText(" access.")
                });
                log.Newline();
                // Returning null stands for F# unit.
                return null;
            }
        }

        [Serializable]
        internal sealed partial class AccessControlSourceThunk : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            internal Vallavan.Basis.AccessControlTokenSource Source;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AccessControlSourceThunk(Vallavan.Basis.AccessControlTokenSource source)
            {
                this.Source = source;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // On disposal every access is taken away, past the tracker that is being disposed.
                Source.revokeUnguarded(Vallavan.Basis.AccessControl.All);
                return null;
            }
        }
    }
}
