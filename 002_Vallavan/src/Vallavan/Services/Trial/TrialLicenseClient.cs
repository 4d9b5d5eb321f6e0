/*
 * Sends a trial-license creation request to the site's trial-create endpoint and turns the
 * server's JSON reply into one of three outcomes: Ok, LicenseExists or Failed with a message.
 * requestAsync returns a delayed F# async workflow that does nothing until it runs. When run, it
 * opens a trace span, reads the workflow's cancellation token, builds a Request from the options
 * plus a pseudonymized machine value, and posts it as JSON. It then reads the body and scans it
 * for a numeric rejectReason. Each stage is a small function object that carries the logger, span
 * and token on to the next. Any exception that reaches the guard around the whole body is recorded
 * on the span, logged and returned as Failed rather than rethrown.
 */
using System;
using System.Collections;
using System.Text.Json;
using System.Net.Http;
using System.Threading;
using System.Text;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Serilog;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using static Vallavan.Basis.Typex_OTel;
using static Vallavan.Basis.Typex_ILogger;
using Vallavan.Basis.Crypto;

namespace Vallavan.Services.Trial
{
    /// <summary>
    /// Module that holds the Request and Response types, their equality, ordering and hashing
    /// helpers, and the chain of function objects that requestAsync runs. The chain runs in this
    /// order: RequestWorkflow, RequestSpanBody, ErrorGuardedAsync, CancellationTokenProvider,
    /// CancellationTokenBinder, RequestBuilder, HttpPostAction, HttpResponseBinder,
    /// ResponseContentReader, ContentBinder, ResponseParser and ResultSuccess.
    /// </summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class TrialLicenseClient
    {
        /// <summary>
        /// Passed as the {Descriptor:l} argument in every log message here, so log entries from
        /// this client can be told apart; the :l specifier writes it without quotes.
        /// </summary>
        [Literal]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal const string descriptor = "TrialLicenseClient";
        /// <summary>
        /// Source of the span that RequestWorkflow opens for each run. The getter returns
        /// Telemetry.LicenseClientLog.Log on each access.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static ATrace trace { get { return global::Telemetry.LicenseClientLog.Log; } }

        /// <summary>
        /// Second half of the Request ordering, continuing after userPhone with howDidYouLearn,
        /// productType, version, machineCode and machineCode2. Each step returns at its first
        /// nonzero result, so an earlier field always outweighs a later one. The strings are
        /// compared ordinally, by UTF-16 code unit and with no culture rules, and a null string
        /// sorts before any non-null one. For example "a" against "B" is positive, because 'a' is
        /// 97 and 'B' is 66.
        /// </summary>
        internal static int CompareLaterFields(Request @this, Request obj, Unit unitVar)
        {
            int result = string.CompareOrdinal(@this.howDidYouLearn, obj.howDidYouLearn);
            if (result != 0)
            {
                return result;
            }

            // Integer CompareTo gives -1, 0 or 1. It compares values directly, so it cannot
            // overflow the way a subtraction could.
            result = @this.productType.CompareTo(obj.productType);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.version, obj.version);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.machineCode, obj.machineCode);
            if (result != 0)
            {
                return result;
            }

            return string.CompareOrdinal(@this.machineCode2, obj.machineCode2);
        }

        /// <summary>
        /// Lexicographic order over all nine Request fields in declaration order: userName,
        /// userEmail, userCompany and userPhone, then CompareLaterFields for the rest. For example,
        /// two requests with the same name and emails "a@x" and "b@x" return a negative value at
        /// the email step, and the later fields are never read. A null obj returns 1, so any
        /// instance sorts after null.
        /// </summary>
        internal static int CompareRequests(Request @this, Request obj, Unit unitVar)
        {
            // obj is dereferenced field by field below, so a null has to be answered before any
            // comparison.
            if (obj == null)
            {
                return 1;
            }

            int result = string.CompareOrdinal(@this.userName, obj.userName);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.userEmail, obj.userEmail);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.userCompany, obj.userCompany);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.userPhone, obj.userPhone);
            if (result != 0)
            {
                return result;
            }

            return CompareLaterFields(@this, obj, null);
        }

        /// <summary>
        /// Same five comparisons as CompareLaterFields, in the same order. CompareRequestsBoxed
        /// calls it with the Request it has already cast from the boxed argument.
        /// </summary>
        internal static int CompareLaterFieldsChecked(Request @this, Request objTemp, Unit unitVar)
        {
            int result = string.CompareOrdinal(@this.howDidYouLearn, objTemp.howDidYouLearn);
            if (result != 0)
            {
                return result;
            }

            result = @this.productType.CompareTo(objTemp.productType);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.version, objTemp.version);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.machineCode, objTemp.machineCode);
            if (result != 0)
            {
                return result;
            }

            return string.CompareOrdinal(@this.machineCode2, objTemp.machineCode2);
        }

        /// <summary>
        /// Ordering used by the IStructuralComparable overload. obj and objTemp are the same
        /// reference: obj is the boxed argument and objTemp is it already cast to Request. The null
        /// test goes through obj, and the fields are read through objTemp. The result is the same
        /// lexicographic order as CompareRequests.
        /// </summary>
        internal static int CompareRequestsBoxed(Request @this, object obj, Request objTemp, Unit unitVar)
        {
            if ((Request)obj == null)
            {
                return 1;
            }

            int result = string.CompareOrdinal(@this.userName, objTemp.userName);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.userEmail, objTemp.userEmail);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.userCompany, objTemp.userCompany);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(@this.userPhone, objTemp.userPhone);
            if (result != 0)
            {
                return result;
            }

            return CompareLaterFieldsChecked(@this, objTemp, null);
        }

        /// <summary>
        /// Folds the nine field hashes into one int, starting from the last field (machineCode2)
        /// and ending with userName. Because each step mixes in the previous hash with shifts,
        /// swapping two field values usually changes the result. A null string adds 0. Arithmetic
        /// wraps silently in int. string.GetHashCode is randomized per process on .NET, so these
        /// hashes must not be stored or compared across runs.
        /// </summary>
        internal static int HashRequest(Request @this, Unit unitVar)
        {
            // Mixes one value into the running hash: a fixed constant plus the value plus hash
            // shifted left by 6 plus hash shifted right by 2. For example, with hash 0 and value 0
            // the result is just the constant -1640531527.
            static int Combine(int hash, int value)
            {
                return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
            }

            static int HashOf(string value)
            {
                // Null-tolerant string hash; a null field counts as 0 instead of throwing.
                return value == null ? 0 : value.GetHashCode();
            }

            int hash = 0;
            hash = Combine(hash, HashOf(@this.machineCode2));
            hash = Combine(hash, HashOf(@this.machineCode));
            hash = Combine(hash, HashOf(@this.version));
            // productType is already an int, so it is combined directly with no hashing step.
            hash = Combine(hash, @this.productType);
            hash = Combine(hash, HashOf(@this.howDidYouLearn));
            hash = Combine(hash, HashOf(@this.userPhone));
            hash = Combine(hash, HashOf(@this.userCompany));
            hash = Combine(hash, HashOf(@this.userEmail));
            hash = Combine(hash, HashOf(@this.userName));
            return hash;
        }

        /// <summary>
        /// Field-by-field equality over all nine fields, with ordinal string equality where two
        /// nulls are equal. It reads obj's fields at once, so callers must rule out a null obj
        /// first.
        /// </summary>
        internal static bool AreRequestsEqual(Request @this, Request obj, Unit unitVar)
        {
            return string.Equals(@this.userName, obj.userName)
                && string.Equals(@this.userEmail, obj.userEmail)
                && string.Equals(@this.userCompany, obj.userCompany)
                && string.Equals(@this.userPhone, obj.userPhone)
                && string.Equals(@this.howDidYouLearn, obj.howDidYouLearn)
                && @this.productType == obj.productType
                && string.Equals(@this.version, obj.version)
                && string.Equals(@this.machineCode, obj.machineCode)
                && string.Equals(@this.machineCode2, obj.machineCode2);
        }

        /// <summary>
        /// Null-checked entry used by Equals(Request): a null obj is unequal, and anything else
        /// goes to the full field comparison.
        /// </summary>
        internal static bool AreRequestsEqualChecked(Request @this, Request obj, Unit unitVar)
        {
            if (obj == null)
            {
                return false;
            }

            return AreRequestsEqual(@this, obj, null);
        }
        
        /// <summary>
        /// Immutable request payload. Its fields are set only in the constructor. The JSON
        /// serializer reads the public getters, and each getter's JsonPropertyName fixes the key:
        /// Name, Email, Company, Phone, HowDidYouLearn, ProductType, Version, MachineCode and
        /// MachineCode2. Equality, ordering and hashing are by value over all nine fields, through
        /// the module-level helpers above.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing fields are internal so that the module's compare, hash and equality helpers
            /// and RequestBuilder's span attributes can read them directly. They are hidden from
            /// the debugger's member list.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string userName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string userEmail;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string userCompany;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string userPhone;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string howDidYouLearn;
            /// <summary>
            /// RequestBuilder in this module always passes 1 here. It is serialized as a JSON
            /// number, not a string.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int productType;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string version;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string machineCode;
            /// <summary>
            /// RequestBuilder fills this with Pseudonymizer.transformFull of the user domain, user
            /// name and device id joined by underscores.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string machineCode2;
            /// <summary>
            /// Each public getter carries an explicit JSON name. That name outranks the camel-case
            /// naming policy of the Web defaults RequestBuilder uses, so keys keep their leading
            /// capital letter.
            /// </summary>
            [System.Text.Json.Serialization.JsonPropertyName("Name")]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Name { [DebuggerNonUserCode] get { return userName; } }
            [System.Text.Json.Serialization.JsonPropertyName("Email")]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Email { [DebuggerNonUserCode] get { return userEmail; } }
            [System.Text.Json.Serialization.JsonPropertyName("Company")]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Company { [DebuggerNonUserCode] get { return userCompany; } }
            [System.Text.Json.Serialization.JsonPropertyName("Phone")]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string Phone { [DebuggerNonUserCode] get { return userPhone; } }
            [System.Text.Json.Serialization.JsonPropertyName("HowDidYouLearn")]
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public string HowDidYouLearn { [DebuggerNonUserCode] get { return howDidYouLearn; } }
            [System.Text.Json.Serialization.JsonPropertyName("ProductType")]
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public int ProductType { [DebuggerNonUserCode] get { return productType; } }
            [System.Text.Json.Serialization.JsonPropertyName("Version")]
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public string Version { [DebuggerNonUserCode] get { return version; } }
            [System.Text.Json.Serialization.JsonPropertyName("MachineCode")]
            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public string MachineCode { [DebuggerNonUserCode] get { return machineCode; } }
            [System.Text.Json.Serialization.JsonPropertyName("MachineCode2")]
            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public string MachineCode2 { [DebuggerNonUserCode] get { return machineCode2; } }
            /// <summary>
            /// DynamicDependency keeps this type's fields and properties from being trimmed away.
            /// Without it, reflection-based JSON serialization could find no properties to write.
            /// Parameters map in order to the nine backing fields.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields , typeof(TrialLicenseClient.Request))]
            public Request(string name, string email, string company, string phone, string howDidYouLearn, int productType, string version, string machineCode, string machineCode2)
            {
                userName = name;
                userEmail = email;
                userCompany = company;
                userPhone = phone;
                this.howDidYouLearn = howDidYouLearn;
                this.productType = productType;
                this.version = version;
                this.machineCode = machineCode;
                this.machineCode2 = machineCode2;
            }

            /// <summary>
            /// Formats the record with F#'s %+A structured printer, which prints field names with
            /// their values.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString< FSharpFunc< Request, string > >(new PrintfFormat< FSharpFunc< Request, string >, Unit, string, string, Request >("%+A")).Invoke(this);
            }

            /// <summary>
            /// The this-null branch cannot be reached through an instance call, so in practice
            /// every call goes to CompareRequests, which returns 1 for a null obj.
            /// </summary>
            public int CompareTo(Request obj)
            {
                if (this != null)
                {
                    return global::Vallavan.Services.Trial.TrialLicenseClient.CompareRequests(this, obj, null);
                }
                
                if (obj != null)
                {
                    return -1;
                }
                
                return 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException when obj is not a Request. A null obj casts to
            /// null and compares as 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Request)obj);
            }

            /// <summary>
            /// comp is not used; the order is the same ordinal order as CompareTo(Request). The
            /// cast here throws for a non-Request argument before any comparison runs.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Request objTemp = (Request)obj;
                if (this != null)
                {
                    return global::Vallavan.Services.Trial.TrialLicenseClient.CompareRequestsBoxed(this, obj, objTemp, null);
                }
                
                if ((Request)obj != null)
                {
                    return -1;
                }
                
                return 0;
            }

            /// <summary>
            /// comp is not used; the hash always comes from HashRequest, so both GetHashCode
            /// overloads agree.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return global::Vallavan.Services.Trial.TrialLicenseClient.HashRequest(this, null);
                }
                
                return 0;
            }

            /// <summary>
            /// Goes through the comparer overload, so this hash matches the one structural
            /// collections see, and it stays consistent with Equals over the same nine fields.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality ignores comp and uses the same ordinal field test as
            /// Equals(Request). A null obj is unequal.
            /// </summary>
            public bool Equals(Request obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return global::Vallavan.Services.Trial.TrialLicenseClient.AreRequestsEqual(this, obj, null);
                    }
                    
                    return false;
                }
                
                return !(obj != null);
            }

            /// <summary>
            /// Any argument that is not a Request, including null, gives false without reaching the
            /// field comparison.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Request request = obj as Request;
                if (request != null)
                {
                    return this.Equals(request, comp);
                }
                
                return false;
            }

            /// <summary>
            /// Typed equality used by IEquatable collections; null handling happens in
            /// AreRequestsEqualChecked.
            /// </summary>
            public bool Equals(Request obj)
            {
                if (this != null)
                {
                    return global::Vallavan.Services.Trial.TrialLicenseClient.AreRequestsEqualChecked(this, obj, null);
                }
                
                return !(obj != null);
            }

            /// <summary>
            /// Object-level equality. Any non-Request argument, including null, is unequal, so a
            /// Request never equals another type's instance.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Request request = obj as Request;
                if (request != null)
                {
                    return this.Equals(request);
                }
                
                return false;
            }
        }

        /// <summary>
        /// Returns a cold workflow. Delay defers RequestWorkflow.Invoke until the async is started,
        /// so the span, token, request body and HTTP client are all created fresh on each run, and
        /// calling requestAsync alone sends nothing. input and logger are captured and handed down
        /// the whole chain.
        /// </summary>
        public static FSharpAsync< Response > requestAsync(TrialLicenseOptions input, ILogger logger)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay< Response >(new RequestWorkflow(input, logger));
        }

        /// <summary>
        /// Outcome of a trial request, with three cases: Ok, LicenseExists, and Failed carrying a
        /// message. Tag numbers them 0, 1 and 2, and both ordering and equality are defined by that
        /// number first. Ok and LicenseExists have no data and are each served from one shared
        /// instance.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [RequireQualifiedAccess]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class Response : IEquatable< Response >, IStructuralEquatable, IComparable< Response >, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Shared instance behind the Ok property; every Ok the module hands out is this
            /// object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Response _unique_Ok = (Response)(new _Ok());
            /// <summary>
            /// Shared instance behind the LicenseExists property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Response _unique_LicenseExists = (Response)(new _LicenseExists());
            /// <summary>
            /// Internal constructor, so the only instances are the three case classes nested below.
            /// DynamicDependency keeps members and nested types through trimming.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields , typeof(TrialLicenseClient.Response))]
            [DebuggerNonUserCode]
            internal Response()
            {
            }

            /// <summary>
            /// Returns the shared Ok instance rather than allocating a new one.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Response Ok { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] [DebuggerNonUserCode] get { return _unique_Ok; } }
            
            /// <summary>
            /// Case test by runtime type; it is true only for the _Ok class.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsOk { [DebuggerNonUserCode] get { return (object)this is _Ok; } }
            
            /// <summary>
            /// Data-free case class for Ok; it is only instantiated once, in _unique_Ok.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(OkDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            internal class _Ok : Response
            {
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields , typeof(TrialLicenseClient.Response))]
                [DebuggerNonUserCode]
                internal _Ok()
                {
                }
            }

            /// <summary>
            /// Returns the shared LicenseExists instance.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Response LicenseExists { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] [DebuggerNonUserCode] get { return _unique_LicenseExists; } }
            
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsLicenseExists { [DebuggerNonUserCode] get { return (object)this is _LicenseExists; } }
            
            /// <summary>
            /// Data-free case class for LicenseExists; it is only instantiated once, in
            /// _unique_LicenseExists.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(LicenseExistsDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            internal class _LicenseExists : Response
            {
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields , typeof(TrialLicenseClient.Response))]
                [DebuggerNonUserCode]
                internal _LicenseExists()
                {
                }
            }

            /// <summary>
            /// Failed case carrying a message. In this module the message is either "exception: "
            /// plus an exception's message, or one of the reason texts that ResponseParser chooses.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(FailedDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Failed : Response
            {
                /// <summary>
                /// Stored once in the constructor and never changed. It is the only data compared,
                /// hashed or shown for this case.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string _msg;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields , typeof(TrialLicenseClient.Response))]
                [DebuggerNonUserCode]
                internal Failed(string _msg)
                {
                    this._msg = _msg;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public string msg { [DebuggerNonUserCode] get { return _msg; } }
            }

            /// <summary>
            /// Debugger proxy for Ok; there is no case data to show.
            /// </summary>
            [SpecialName]
            internal class OkDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal _Ok _obj;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields , typeof(TrialLicenseClient.Response))]
                [DebuggerNonUserCode]
                public OkDebugView(_Ok obj)
                {
                    _obj = obj;
                }
            }

            [SpecialName]
            internal class LicenseExistsDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal _LicenseExists _obj;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields , typeof(TrialLicenseClient.Response))]
                [DebuggerNonUserCode]
                public LicenseExistsDebugView(_LicenseExists obj)
                {
                    _obj = obj;
                }
            }

            /// <summary>
            /// Debugger proxy for Failed; it exposes msg so the message shows when the value is
            /// inspected.
            /// </summary>
            [SpecialName]
            internal class FailedDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Failed _obj;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields , typeof(TrialLicenseClient.Response))]
                [DebuggerNonUserCode]
                public FailedDebugView(Failed obj)
                {
                    _obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public string msg { [DebuggerNonUserCode] get { return _obj._msg; } }
            }

            /// <summary>
            /// Allocates a new Failed on each call, unlike the two shared cases. A null message is
            /// accepted and then compares and hashes as a null string.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            public static Response NewFailed(string _msg)
            {
                return (Response)(new Failed(_msg));
            }
            
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsFailed { [DebuggerNonUserCode] get { return (object)this is Failed; } }
            
            /// <summary>
            /// Case number found by type tests: Failed gives 2, _LicenseExists gives 1, and
            /// anything else gives 0. The 0 fallback is what makes Ok tag 0.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag { [DebuggerNonUserCode] get { int tag; if ((object)this is Failed) { tag = 2; } else if ((object)this is _LicenseExists) { tag = 1; } else { tag = 0; } return tag; } }
            
            /// <summary>
            /// Text for the DebuggerDisplay attribute, using F#'s %A printer.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString< FSharpFunc< Response, string > >(new PrintfFormat< FSharpFunc< Response, string >, Unit, string, string, string >("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// F#'s structured %+A rendering of the case and, for Failed, its message.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString< FSharpFunc< Response, string > >(new PrintfFormat< FSharpFunc< Response, string >, Unit, string, string, Response >("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by case first, then by message for two Failed values, using ordinal
            /// comparison. For example, Ok against Failed gives 0 - 2 = -2. LicenseExists against
            /// Ok gives 1. Failed("a") against Failed("b") is negative. Any instance sorts after
            /// null.
            /// </summary>
            public int CompareTo(Response obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int thisTag = this.Tag;
                        int objTag = obj.Tag;
                        if (thisTag == objTag)
                        {
                            if ((object)this is Failed)
                            {
                                Failed thisFailed = (Failed)(object)this;
                                Failed objFailed = (Failed)(object)obj;
                                return string.CompareOrdinal(thisFailed._msg, objFailed._msg);
                            }

                            return 0;
                        }
                        
                        // Tags lie in 0..2, so the difference stays within -2..2 and cannot
                        // overflow.
                        return thisTag - objTag;
                    }
                    
                    return 1;
                }
                else if (obj != null)
                {
                    return -1;
                }
                
                return 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-Response argument; a null argument
            /// compares as 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Response)obj);
            }

            /// <summary>
            /// Same ordering as CompareTo(Response). comp is not used, and the cast throws for a
            /// non-Response argument.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Response response = (Response)obj;
                if (this != null)
                {
                    if (response != null)
                    {
                        int thisTag = this.Tag;
                        int objTag = response.Tag;
                        if (thisTag == objTag)
                        {
                            if ((object)this is Failed)
                            {
                                Failed thisFailed = (Failed)(object)this;
                                Failed objFailed = (Failed)(object)response;
                                return string.CompareOrdinal(thisFailed._msg, objFailed._msg);
                            }

                            return 0;
                        }
                        
                        return thisTag - objTag;
                    }
                    
                    return 1;
                }
                else if (response != null)
                {
                    return -1;
                }
                
                return 0;
            }

            /// <summary>
            /// Ok hashes to 0 and LicenseExists to 1, which are their tags. Failed mixes its tag 2
            /// with the message hash: 2 shifted left by 6 is 128 and 2 shifted right by 2 is 0, so
            /// the result is -1640531527 + msgHash + 128. A null message adds 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    if ((object)this is Failed)
                    {
                        Failed failed = (Failed)(object)this;
                        int hash = 2;
                        string msg = failed._msg;
                        int msgHash = msg == null ? 0 : msg.GetHashCode();
                        return -1640531527 + (msgHash + ((hash << 6) + (hash >> 2)));
                    }
                    
                    return this.Tag;
                }
                
                return 0;
            }

            /// <summary>
            /// Routes through the comparer overload, so both hash paths give the same value.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal when the tags match and, for Failed, the messages are ordinally equal.
            /// Different cases are never equal, even if a case were somehow created twice.
            /// </summary>
            public bool Equals(Response obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this.Tag == obj.Tag)
                        {
                            if ((object)this is Failed)
                            {
                                Failed thisFailed = (Failed)(object)this;
                                Failed objFailed = (Failed)(object)obj;
                                return string.Equals(thisFailed._msg, objFailed._msg);
                            }
                            
                            return true;
                        }
                        
                        return false;
                    }
                    
                    return false;
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// A non-Response argument, including null, is unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Response response = obj as Response;
                if (response != null)
                {
                    return this.Equals(response, comp);
                }
                
                return false;
            }

            /// <summary>
            /// Typed equality with the same rules as the comparer overload: tag first, then message
            /// for Failed.
            /// </summary>
            public bool Equals(Response obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this.Tag == obj.Tag)
                        {
                            if ((object)this is Failed)
                            {
                                Failed thisFailed = (Failed)(object)this;
                                Failed objFailed = (Failed)(object)obj;
                                return string.Equals(thisFailed._msg, objFailed._msg);
                            }
                            
                            return true;
                        }
                        
                        return false;
                    }
                    
                    return false;
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Object equality for hash-based collections; it is consistent with GetHashCode
            /// because both depend only on tag and message.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Response response = obj as Response;
                if (response != null)
                {
                    return this.Equals(response);
                }
                
                return false;
            }
        }

        /// <summary>
        /// Body run by Delay in requestAsync. It holds the options and logger until the workflow
        /// starts.
        /// </summary>
        [Serializable]
        internal sealed class RequestWorkflow : FSharpFunc< Unit, FSharpAsync< Response > >
        {
            public TrialLicenseOptions input;
            public ILogger logger;
            [DebuggerNonUserCode]
            internal RequestWorkflow(TrialLicenseOptions input, ILogger logger)
            {
                this.input = input;
                this.logger = logger;
            }

            public override FSharpAsync< Response > Invoke(Unit unitVar)
            {
                // Gets the span for this run from trace under the name "requestAsync". Using
                // disposes it when the inner workflow finishes, so the span covers the whole
                // request, including the error handler's recording.
                Activity requestSpan = TrialLicenseClient.trace.Info("requestAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using< Activity, Response >(requestSpan, new TrialLicenseClient.RequestSpanBody(input, logger));
            }
        }

        /// <summary>
        /// The with-branch of the guard around the request. It records the exception on the span,
        /// logs it, and returns Some, which tells TryWith the exception is handled. Callers
        /// therefore get a Failed value instead of an exception. For example, a hypothetical error
        /// message "Connection refused" becomes Failed "exception: Connection refused".
        /// </summary>
        [Serializable]
        internal sealed class RequestErrorHandler : FSharpFunc< Exception, FSharpOption< FSharpAsync< Response > > >
        {
            public ILogger logger;
            public Activity requestSpan;
            [DebuggerNonUserCode]
            internal RequestErrorHandler(ILogger logger, Activity requestSpan)
            {
                this.logger = logger;
                this.requestSpan = requestSpan;
            }

            public override FSharpOption< FSharpAsync< Response > > Invoke(Exception ex)
            {
                // Runs while the span is still open, because the guard sits inside the Using that
                // owns requestSpan.
                RecordException(requestSpan, ex);
                logger.LogException(ex, "{Descriptor:l} failed creating trial license: {Message}", new object[]{ TrialLicenseClient.descriptor, ex.Message });
                Response response = TrialLicenseClient.Response.NewFailed("exception: " + ex.Message);
                // Wrapping the Failed value in Some marks the exception as handled. Returning None
                // would let TryWith re-raise it to the caller.
                return new FSharpOption< FSharpAsync< Response > >(AsyncPrimitives.MakeAsync< Response >(new TrialLicenseClient.ValueSuccess(response)));
            }
        }

        /// <summary>
        /// Runs the request computation under TryWith with RequestErrorHandler as the handler, so
        /// exceptions from building, posting, reading or parsing all end in the same handler.
        /// </summary>
        [Serializable]
        internal sealed class ErrorGuardedAsync : FSharpFunc< AsyncActivation< Response >, AsyncReturn >
        {
            public ILogger logger;
            public Activity requestSpan;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync< Response > computation;
            [DebuggerNonUserCode]
            internal ErrorGuardedAsync(ILogger logger, Activity requestSpan, FSharpAsync< Response > computation)
            {
                this.logger = logger;
                this.requestSpan = requestSpan;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation< Response > ctxt)
            {
                return AsyncPrimitives.TryWith< Response >(ctxt, computation, new TrialLicenseClient.RequestErrorHandler(logger, requestSpan));
            }
        }

        /// <summary>
        /// Inner body of the span's Using. It delays the real work behind CancellationTokenProvider
        /// and wraps it in ErrorGuardedAsync. The guard is built inside the span's scope, so the
        /// handler still has a live span to record on.
        /// </summary>
        [Serializable]
        internal sealed class RequestSpanBody : FSharpFunc< Activity, FSharpAsync< Response > >
        {
            public TrialLicenseOptions input;
            public ILogger logger;
            [DebuggerNonUserCode]
            internal RequestSpanBody(TrialLicenseOptions input, ILogger logger)
            {
                this.input = input;
                this.logger = logger;
            }

            public override FSharpAsync< Response > Invoke(Activity requestSpan)
            {
                FSharpAsync< Response > computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay< Response >(new TrialLicenseClient.CancellationTokenProvider(input, logger, requestSpan));
                return AsyncPrimitives.MakeAsync< Response >(new TrialLicenseClient.ErrorGuardedAsync(logger, requestSpan, computation));
            }
        }

        /// <summary>
        /// Runs once the workflow's cancellation token is known. It builds the Request, copies each
        /// field onto the span, serializes the body and opens an HTTP client for the post.
        /// </summary>
        [Serializable]
        internal sealed class RequestBuilder : FSharpFunc< CancellationToken, FSharpAsync< Response > >
        {
            public TrialLicenseOptions input;
            public ILogger logger;
            public Activity requestSpan;
            [DebuggerNonUserCode]
            internal RequestBuilder(TrialLicenseOptions input, ILogger logger, Activity requestSpan)
            {
                this.input = input;
                this.logger = logger;
                this.requestSpan = requestSpan;
            }

            public override FSharpAsync< Response > Invoke(CancellationToken cancellationToken)
            {
                // productType is fixed at 1. machineCode2 is not taken from input: it is
                // Pseudonymizer.transformFull of the text domain + "_" + user + "_" +
                // PrismEnv.MachineDeviceId. For example, domain DOM, user usr and device id X give
                // "DOM_usr_X" as the value passed in. The other seven fields come straight from
                // the options.
                Request request = new Request(input.Name, input.Email, input.Company, input.Phone, input.HowDidYouLearn, 1, input.Version, input.MachineCode, Basis.Crypto.Pseudonymizer.transformFull(((Environment.UserDomainName + "_") + Environment.UserName) + "_" + PrismEnv.MachineDeviceId));
                // Every field is also set as a span attribute, so a trace shows exactly what was
                // sent for this request.
                requestSpan.SetAttribute("user.name", request.userName);
                requestSpan.SetAttribute("user.company", request.userCompany);
                requestSpan.SetAttribute("user.email", request.userEmail);
                requestSpan.SetAttribute("user.phone", request.userPhone);
                requestSpan.SetAttribute("user.how_did_you_learn", request.howDidYouLearn);
                requestSpan.SetAttribute("prism.version", request.version);
                requestSpan.SetAttribute("machinecode", request.machineCode);
                requestSpan.SetAttribute("machinecode2", request.machineCode2);
                // The Web defaults bring a camel-case naming policy, but each property's
                // JsonPropertyName overrides it. WriteIndented only adds whitespace. Only the
                // public getters are written; the internal backing fields are not.
                byte[] json = JsonSerializer.SerializeToUtf8Bytes< Request >(request, new JsonSerializerOptions(JsonSerializerDefaults.Web){ WriteIndented = true });
                // Decoding once lets the same text go to the span attribute and to the HTTP body,
                // so the traced content matches what is posted.
                string requestContent = Encoding.UTF8.GetString(json);
                requestSpan.SetAttribute("request.content.json", requestContent);
                // Using disposes the client only when the nested workflow HttpPostAction returns
                // is done. That workflow includes awaiting the reply, reading its body and parsing
                // it, so the client stays alive through all three.
                HttpClient disposable = VallavanSite.Current.CreateHttpClient("TrialLicenseClient");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using< HttpClient, Response >(disposable, new TrialLicenseClient.HttpPostAction(logger, requestSpan, cancellationToken, requestContent));
            }
        }

        /// <summary>
        /// Binds the workflow's own cancellation token into RequestBuilder. That token then reaches
        /// PostAsync and ReadAsStringAsync, so cancelling the running workflow also cancels the
        /// HTTP calls.
        /// </summary>
        [Serializable]
        internal sealed class CancellationTokenBinder : FSharpFunc< AsyncActivation< Response >, AsyncReturn >
        {
            public TrialLicenseOptions input;
            public ILogger logger;
            public Activity requestSpan;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync< CancellationToken > computation;
            [DebuggerNonUserCode]
            internal CancellationTokenBinder(TrialLicenseOptions input, ILogger logger, Activity requestSpan, FSharpAsync< CancellationToken > computation)
            {
                this.input = input;
                this.logger = logger;
                this.requestSpan = requestSpan;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation< Response > ctxt)
            {
                return AsyncPrimitives.Bind< Response, CancellationToken >(ctxt, computation, new TrialLicenseClient.RequestBuilder(input, logger, requestSpan));
            }
        }

        /// <summary>
        /// Delayed start of the token lookup. Reading FSharpAsync.CancellationToken only yields a
        /// value inside the running workflow, so it has to be bound at run time rather than when
        /// the chain is built.
        /// </summary>
        [Serializable]
        internal sealed class CancellationTokenProvider : FSharpFunc< Unit, FSharpAsync< Response > >
        {
            public TrialLicenseOptions input;
            public ILogger logger;
            public Activity requestSpan;
            [DebuggerNonUserCode]
            internal CancellationTokenProvider(TrialLicenseOptions input, ILogger logger, Activity requestSpan)
            {
                this.input = input;
                this.logger = logger;
                this.requestSpan = requestSpan;
            }

            /// <summary>
            /// FSharpAsync.CancellationToken is itself an async computation; the binder below runs
            /// it and passes the token on.
            /// </summary>
            public override FSharpAsync< Response > Invoke(Unit unitVar)
            {
                FSharpAsync< CancellationToken > computation = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync< Response >(new TrialLicenseClient.CancellationTokenBinder(input, logger, requestSpan, computation));
            }
        }

        /// <summary>
        /// Posts the serialized request and hands the reply to HttpResponseBinder. The reply is
        /// read and parsed whatever its HTTP status code, so the outcome depends only on
        /// rejectReason in the body.
        /// </summary>
        [Serializable]
        internal sealed class HttpPostAction : FSharpFunc< HttpClient, FSharpAsync< Response > >
        {
            public ILogger logger;
            public Activity requestSpan;
            public CancellationToken cancellationToken;
            public string requestContent;
            [DebuggerNonUserCode]
            internal HttpPostAction(ILogger logger, Activity requestSpan, CancellationToken cancellationToken, string requestContent)
            {
                this.logger = logger;
                this.requestSpan = requestSpan;
                this.cancellationToken = cancellationToken;
                this.requestContent = requestContent;
            }

            public override FSharpAsync< Response > Invoke(HttpClient http)
            {
                // The Accept header is added to the client's default headers, so it is sent with
                // this post.
                http.DefaultRequestHeaders.Accept.Add(new global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                // The body is sent as UTF-8 text with content type application/json, matching the
                // UTF-8 bytes the serializer produced.
                StringContent httpStringContent = new StringContent(requestContent, Encoding.UTF8, "application/json");
                // PostAsync starts here, as soon as this stage runs. AwaitTask only turns the task
                // into an async, so a fault in the task surfaces when it is bound and then reaches
                // the error handler.
                FSharpAsync< HttpResponseMessage > computation = FSharpAsync.AwaitTask< HttpResponseMessage >(http.PostAsync(VallavanSite.Current.LicenseTrialCreate, httpStringContent, cancellationToken));
                return AsyncPrimitives.MakeAsync< Response >(new TrialLicenseClient.HttpResponseBinder(logger, requestSpan, cancellationToken, computation));
            }
        }

        /// <summary>
        /// Reads the whole reply body as a string, honouring the same cancellation token, and
        /// passes it to ContentBinder for parsing.
        /// </summary>
        [Serializable]
        internal sealed class ResponseContentReader : FSharpFunc< HttpResponseMessage, FSharpAsync< Response > >
        {
            public ILogger logger;
            public Activity requestSpan;
            public CancellationToken cancellationToken;
            [DebuggerNonUserCode]
            internal ResponseContentReader(ILogger logger, Activity requestSpan, CancellationToken cancellationToken)
            {
                this.logger = logger;
                this.requestSpan = requestSpan;
                this.cancellationToken = cancellationToken;
            }

            public override FSharpAsync< Response > Invoke(HttpResponseMessage httpResponse)
            {
                FSharpAsync< string > computation = FSharpAsync.AwaitTask< string >(httpResponse.Content.ReadAsStringAsync(cancellationToken));
                return AsyncPrimitives.MakeAsync< Response >(new TrialLicenseClient.ContentBinder(logger, requestSpan, computation));
            }
        }

        /// <summary>
        /// Scans every token of the reply with Utf8JsonReader, remembering the last property name
        /// it saw. A Number token taken while that name is ordinally "rejectReason" becomes the
        /// reason code, and a later match overwrites an earlier one. The code is then mapped to a
        /// Response. Other keys, and string or boolean values, are ignored.
        /// </summary>
        [Serializable]
        internal sealed class ResponseParser : FSharpFunc< string, FSharpAsync< Response > >
        {
            public ILogger logger;
            public Activity requestSpan;
            [DebuggerNonUserCode]
            internal ResponseParser(ILogger logger, Activity requestSpan)
            {
                this.logger = logger;
                this.requestSpan = requestSpan;
            }

            public override FSharpAsync< Response > Invoke(string stringResponse)
            {
                // Default reader options accept neither comments nor trailing commas, so either
                // one makes Read throw.
                JsonReaderOptions defaultOptions = (default);
                Response responseCompletion;
                // propertyName keeps its value past the value token. In {"rejectReason":[0,3]}
                // both numbers follow that name, so 3 wins. A quoted "2" is a String token and is
                // not taken.
                FSharpValueOption< string > propertyName = FSharpValueOption< string >.ValueNone;
                FSharpValueOption< int > rejectReason = FSharpValueOption< int >.ValueNone;
                try
                {
                    byte[] utf8Bytes = Encoding.UTF8.GetBytes(stringResponse);
                    Utf8JsonReader responseObjReader = new Utf8JsonReader(new ReadOnlySpan< byte >(utf8Bytes), defaultOptions);
                    // Nested objects are walked as well, so a rejectReason key at any depth
                    // counts; the key match is case-sensitive, so RejectReason is not picked up.
                    while (responseObjReader.Read())
                    {
                        // Logs each token type at debug level, which helps when a reply is read
                        // but gives no reason code.
                        logger.Debug< string, JsonTokenType >("{Descriptor:l} reading next response token {token}", TrialLicenseClient.descriptor, responseObjReader.TokenType);
                        JsonTokenType tokenType = responseObjReader.TokenType;
                        if (tokenType == JsonTokenType.PropertyName)
                        {
                            propertyName = FSharpValueOption< string >.NewValueSome(responseObjReader.GetString());
                        }
                        else if (tokenType == JsonTokenType.Number && propertyName.Tag == 1 && string.Equals(propertyName.Item, "rejectReason"))
                        {
                            // GetInt32 throws FormatException for a number that is not an int,
                            // such as 2.5 or a value beyond int range. That exception goes to the
                            // catch below and ends as a Failed "exception: ..." result.
                            rejectReason = FSharpValueOption< int >.NewValueSome(responseObjReader.GetInt32());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Non-Exception throws arrive as RuntimeWrappedException; unwrapping them
                    // means the real error is logged and rethrown.
                    Exception error = ex is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
                    // The raw reply body goes to the log only when
                    // PrismEnv.IsPotentialEndUserEnvironment is false; otherwise nothing is logged
                    // here.
                    if (!PrismEnv.IsPotentialEndUserEnvironment)
                    {
                        logger.LogException(error, "{Descriptor:l} failed reading response:\n{HttpResponse}", new object[]{ TrialLicenseClient.descriptor, stringResponse });
                    }
                    
                    // Rethrows with the original stack trace kept. The mapping below never runs on
                    // a half-read reply, and the outer guard turns the exception into Failed.
                    ExceptionDispatchInfo.Capture(error).Throw();
                }

                Response response;
                // Tag 0 means ValueNone: no numeric rejectReason was found, for example in an
                // empty JSON object or a reply whose reason is quoted.
                if (rejectReason.Tag == 0)
                {
                    response = TrialLicenseClient.Response.NewFailed("no rejectReason in response");
                }
                else
                {
                    int value = rejectReason.Item;
                    // The raw code is put on the span before mapping, so traces show it even when
                    // it maps to a generic Failed message.
                    requestSpan.SetAttribute("response.reason.code", value);
                    // Code 0 maps to Ok, 2 to LicenseExists, and 1, 3 and 4 to Failed with fixed
                    // texts. For example, {"rejectReason":3} gives Failed "product not found".
                    switch (value)
                    {
                    case 0:
                        response = TrialLicenseClient.Response.Ok;
                        break;
                    case 1:
                        response = TrialLicenseClient.Response.NewFailed("unknown error");
                        break;
                    case 2:
                        response = TrialLicenseClient.Response.LicenseExists;
                        break;
                    case 3:
                        response = TrialLicenseClient.Response.NewFailed("product not found");
                        break;
                    case 4:
                        response = TrialLicenseClient.Response.NewFailed("server error");
                        break;
                    // Any other value, negative ones included, becomes Failed with the code
                    // printed in invariant culture and a span marker. For example, 7 gives a
                    // message ending in "(reasonCode=7)".
                    default:
                        requestSpan.SetAttribute("response.reason.error", "UnknownReasonCode");
                        response = TrialLicenseClient.Response.NewFailed("unkown reason (reasonCode=" + value.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) + ")");
                        break;
                    }
                }

                responseCompletion = response;
                // The result is already computed, so it is wrapped as an async that succeeds at
                // once with it.
                return AsyncPrimitives.MakeAsync< Response >(new TrialLicenseClient.ResultSuccess(responseCompletion));
            }
        }

        /// <summary>
        /// Awaits the body string and passes it to ResponseParser. A failed or cancelled read never
        /// reaches the parser.
        /// </summary>
        [Serializable]
        internal sealed class ContentBinder : FSharpFunc< AsyncActivation< Response >, AsyncReturn >
        {
            public ILogger logger;
            public Activity requestSpan;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync< string > computation;
            [DebuggerNonUserCode]
            internal ContentBinder(ILogger logger, Activity requestSpan, FSharpAsync< string > computation)
            {
                this.logger = logger;
                this.requestSpan = requestSpan;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation< Response > ctxt)
            {
                return AsyncPrimitives.Bind< Response, string >(ctxt, computation, new TrialLicenseClient.ResponseParser(logger, requestSpan));
            }
        }

        /// <summary>
        /// Awaits the POST result and hands the HttpResponseMessage to ResponseContentReader,
        /// passing on the same token for the body read.
        /// </summary>
        [Serializable]
        internal sealed class HttpResponseBinder : FSharpFunc< AsyncActivation< Response >, AsyncReturn >
        {
            public ILogger logger;
            public Activity requestSpan;
            public CancellationToken cancellationToken;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync< HttpResponseMessage > computation;
            [DebuggerNonUserCode]
            internal HttpResponseBinder(ILogger logger, Activity requestSpan, CancellationToken cancellationToken, FSharpAsync< HttpResponseMessage > computation)
            {
                this.logger = logger;
                this.requestSpan = requestSpan;
                this.cancellationToken = cancellationToken;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation< Response > ctxt)
            {
                return AsyncPrimitives.Bind< Response, HttpResponseMessage >(ctxt, computation, new TrialLicenseClient.ResponseContentReader(logger, requestSpan, cancellationToken));
            }
        }

        /// <summary>
        /// Completes the workflow at once with a result computed earlier; ResponseParser's outcome
        /// ends the chain here.
        /// </summary>
        [Serializable]
        internal sealed class ResultSuccess : FSharpFunc< AsyncActivation< Response >, AsyncReturn >
        {
            public Response result;
            [DebuggerNonUserCode]
            internal ResultSuccess(Response result)
            {
                this.result = result;
            }

            public override AsyncReturn Invoke(AsyncActivation< Response > ctxt)
            {
                return AsyncActivation< Response >.Success(ctxt, result);
            }
        }

        /// <summary>
        /// Completes the workflow at once with a precomputed value; the error handler uses it to
        /// return its Failed response.
        /// </summary>
        [Serializable]
        internal sealed class ValueSuccess : FSharpFunc< AsyncActivation< Response >, AsyncReturn >
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Response value;
            [DebuggerNonUserCode]
            internal ValueSuccess(Response value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation< Response > ctxt)
            {
                return AsyncActivation< Response >.Success(ctxt, value);
            }
        }
    }
}
