/*
 * Adds option-returning readers to System.Text.Json's JsonElement as extension members, for use
 * with F# option types. Property readers look up the member with GetProperty, then hand the child
 * element to a ToXxx converter. The converters return ValueNone when the JSON kind or text does
 * not fit. Array readers apply a caller-supplied parse function to each element and yield results
 * lazily. The last five members are alternate names that forward to the others.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Vallavan.Basis.Json;

[AutoOpen]
public static class Typex_Json
{
    extension(JsonElement @this)
    {
        // Succeeds only for a JSON string that is not blank and that Uri.TryCreate accepts;
        // because relative URIs are allowed, a plain value such as "docs/a" also yields a Uri.
        public FSharpValueOption<Uri> ToUri()
        {
            var obj = @this.ToStringValue();

            if (obj.IsSome)
            {
                var s = obj.Value;

                // Blank strings are rejected here, before TryCreate gets a chance to accept them
                // as an empty relative URI.
                if (string.IsNullOrWhiteSpace(s))
                {
                    return FSharpValueOption<Uri>.ValueNone;
                }
                else
                {
                    Uri uri = null!;
                    return Uri.TryCreate(s, UriKind.RelativeOrAbsolute, out uri) ? FSharpValueOption<Uri>.NewValueSome(uri) : FSharpValueOption<Uri>.ValueNone;
                }
            }
            else
            {
                return FSharpValueOption<Uri>.ValueNone;
            }
        }

        // Only a JSON string kind gives a value; null, numbers and booleans give ValueNone, so 5
        // is not turned into "5".
        public FSharpValueOption<string> ToStringValue()
        {
            switch (@this.ValueKind)
            {
                case JsonValueKind.String:
                {
                    return FSharpValueOption<string>.NewValueSome(@this.GetString());
                }

                default:
                {
                    return FSharpValueOption<string>.ValueNone;
                }
            }
        }

        // Only the literals true and false count; the string "true" gives ValueNone.
        public FSharpValueOption<bool> ToBoolValue()
        {
            switch (@this.ValueKind)
            {
                case JsonValueKind.True:
                {
                    return FSharpValueOption<bool>.NewValueSome(true);
                }

                case JsonValueKind.False:
                {
                    return FSharpValueOption<bool>.NewValueSome(false);
                }

                default:
                {
                    return FSharpValueOption<bool>.ValueNone;
                }
            }
        }

        // Gives ValueNone for numbers that don't fit an int, such as 1.5 or 3000000000;
        // TryGetInt32 itself expects a Number element, which GetInt32Property checks before
        // calling.
        public FSharpValueOption<int> ToInt32Value()
        {
            int @int = 0;
            bool flag = @this.TryGetInt32(out @int);
            FSharpValueOption<int> result;
            if (flag)
            {
                int num = @int;
                result = FSharpValueOption<int>.NewValueSome(num);
            }
            else
            {
                result = FSharpValueOption<int>.ValueNone;
            }

            return result;
        }

        // Parses the element's string text as a Guid; text that is not a valid Guid gives
        // ValueNone.
        public FSharpValueOption<Guid> ToGuidValue()
        {
            Guid empty = Guid.Empty;
            FSharpValueOption<Guid> result = @this.TryGetGuid(out empty) ? FSharpValueOption<Guid>.NewValueSome(empty) : FSharpValueOption<Guid>.ValueNone;
            return result;
        }

        /// <summary>
        /// エラーは含まれない！！
        /// </summary>
        public FSharpValueOption<JsonElement> GetProperty(string name)
        {
            // TryGetProperty needs the receiver to be a JSON object; a missing name gives
            // ValueNone.
            JsonElement empty = new JsonElement();
            FSharpValueOption<JsonElement> result = @this.TryGetProperty(name, out empty) ? FSharpValueOption<JsonElement>.NewValueSome(empty) : FSharpValueOption<JsonElement>.ValueNone;
            return result;
        }

        public FSharpValueOption<string> GetStringProperty(string name)
        {
            var obj = Typex_Json.GetProperty(@this, name);

            if (obj.IsSome)
            {
                return obj.Value.ToStringValue();
            }
            else
            {
                return FSharpValueOption<string>.ValueNone;
            }
        }

        public FSharpValueOption<int> GetInt32Property(string name)
        {
            var obj = Typex_Json.GetProperty(@this, name);

            if (obj.IsSome)
            {
                var a = obj.Value;

                // Accepts the integer both as a number and as quoted text, so 42 and "42" both
                // give 42; other kinds give ValueNone.
                switch (a.ValueKind)
                {
                    // Quoted text goes through int.TryParse, so "abc" or "1e3" give ValueNone
                    // instead of throwing.
                    case JsonValueKind.String:
                    {
                        int num = 0;
                        bool flag = int.TryParse(a.GetString(), out num);
                        FSharpValueOption<int> fSharpValueOption;
                        if (flag)
                        {
                            int i = num;
                            fSharpValueOption = FSharpValueOption<int>.NewValueSome(i);
                        }
                        else
                        {
                            fSharpValueOption = FSharpValueOption<int>.ValueNone;
                        }

                        return fSharpValueOption;
                    }

                    // Number kind is checked here, which meets ToInt32Value's need for a Number
                    // element.
                    case JsonValueKind.Number:
                    {
                        return a.ToInt32Value();
                    }

                    default:
                    {
                        return FSharpValueOption<int>.ValueNone;
                    }
                }
            }
            else
            {
                return FSharpValueOption<int>.ValueNone;
            }
        }

        public FSharpValueOption<bool> GetBoolProperty(string name)
        {
            var obj = Typex_Json.GetProperty(@this, name);

            if (obj.IsSome)
            {
                return obj.Value.ToBoolValue();
            }
            else
            {
                return FSharpValueOption<bool>.ValueNone;
            }
        }

        public FSharpValueOption<Guid> GetGuidProperty(string name)
        {
            var obj = Typex_Json.GetProperty(@this, name);

            if (obj.IsSome)
            {
                return obj.Value.ToGuidValue();
            }
            else
            {
                return FSharpValueOption<Guid>.ValueNone;
            }
        }

        /// <summary>
        /// エラーは含まれない！！
        /// </summary>
        public FSharpValueOption<Uri> GetUriProperty(string name)
        {
            var obj = Typex_Json.GetProperty(@this, name);

            if (obj.IsSome)
            {
                return obj.Value.ToUri();
            }
            else
            {
                return FSharpValueOption<Uri>.ValueNone;
            }
        }

        // A missing property gives an empty sequence; a present property is assumed to be an array
        // and is walked only when the result is enumerated.
        public IEnumerable<TValue> GetArrayProperty<TValue>(string name,
            FSharpFunc<JsonElement, TValue> parse)
        {
            var obj = Typex_Json.GetProperty(@this, name);

            if (obj.IsSome)
            {
                var v = obj.Value;

                return Typex_Json.EnumerateArray(v, parse);
            }
            else
            {
                // Empty rather than ValueNone, so callers can iterate without checking for
                // absence.
                return SeqModule.Empty<TValue>();
            }
        }

        // Lazy iterator: parse runs once per element as the caller enumerates, and each new
        // enumeration walks the array and calls parse again.
        public IEnumerable<TValue> EnumerateArray<TValue>(FSharpFunc<JsonElement, TValue> parse)
        {
            // Disposes the array enumerator when iteration ends or the consumer stops early.
            using var e = @this.EnumerateArray().GetEnumerator();

            while (e.MoveNext())
            {
                var a = e.Current;

                yield return parse.Invoke(a);
            }
        }
    
        /// <summary><see cref="GetProperty"/> under the name the workspace parsers use.</summary>
        public FSharpValueOption<JsonElement> TryGetField(string name) => Typex_Json.GetProperty(@this, name);

        /// <summary><see cref="GetStringProperty"/> under the name the workspace parsers use.</summary>
        public FSharpValueOption<string> TryGetStringField(string name) => Typex_Json.GetStringProperty(@this, name);

        /// <summary><see cref="ToStringValue"/> under the name the workspace parsers use.</summary>
        public FSharpValueOption<string> TryGetStringValue() => @this.ToStringValue();

        /// <summary><see cref="EnumerateArray"/> under the name the workspace parsers use.</summary>
        public IEnumerable<TValue> MapArray<TValue>(FSharpFunc<JsonElement, TValue> parse) => Typex_Json.EnumerateArray(@this, parse);

        /// <summary><see cref="GetArrayProperty"/> under the name the workspace parsers use.</summary>
        public IEnumerable<TValue> MapArrayField<TValue>(string name, FSharpFunc<JsonElement, TValue> parse) => Typex_Json.GetArrayProperty(@this, name, parse);
    }
}
