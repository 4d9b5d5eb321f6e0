/*
 * Classifies how the running process is packaged by reading its package publisher through
 * kernel32's GetCurrentPackageId and comparing it with two known publisher strings. current runs
 * this once, on first access. On Windows it calls tryReadPublisher, elsewhere it passes None, and
 * classify maps the result to a PrismPackage case. tryReadPublisher makes two calls: the first
 * asks for the buffer size, the second fills a buffer of that size, and the publisher is read
 * through the PackageId header at the buffer's start.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis {
    [RequireQualifiedAccess]
    public static class PrismPackageModule
    {
        /// <summary>
        /// classify compares these with string.Equals, an exact ordinal, case-sensitive match, so a
        /// publisher differing by even one space or letter case counts as Compat.
        /// </summary>
        [Literal] public const string OriginalPublisher    = "CN=Example Vendor, O=Example Vendor, S=Region, C=DK, OID.2.5.4.15=Private Organization, OID.1.3.6.1.4.1.311.60.2.1.3=DK, SERIALNUMBER=00000000";
        [Literal] public const string DevelopmentPublisher = "CN=Example Vendor Development";

        [Literal] internal const int ErrorSuccess = 0;
        /// <summary>
        /// This is the code the size-probing first call must return; any other code ends the lookup
        /// with None.
        /// </summary>
        [Literal] internal const int ErrorInsufficientBuffer = 122;

        // PackageId, kernel32.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct PackageId {
            /// <summary>
            /// Field order and sizes must match the native structure, because PtrToStructure copies
            /// by position; the nint fields are pointers to native strings.
            /// </summary>
            internal uint ReservedRaw;
            internal uint ArchitectureRaw;
            internal ulong VersionRaw;
            internal nint NameHandle;
            internal nint PublisherHandle;
            internal nint ResourceIdHandle;
            internal nint PublisherIdHandle;

            internal readonly uint Reserved => ReservedRaw;
            internal readonly uint ProcessorArchitecture => ArchitectureRaw;
            internal readonly ulong Version => VersionRaw;
            internal readonly nint Name => NameHandle;
            internal readonly nint Publisher => PublisherHandle;
            internal readonly nint ResourceId => ResourceIdHandle;
            internal readonly nint PublisherId => PublisherIdHandle;
        }

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentPackageId")]
        internal static extern int GetCurrentPackageId(ref uint bufferLength, nint buffer);

        internal static FSharpOption<string> tryReadPublisher() {
            uint bufferLength = 0u;
            if (GetCurrentPackageId(ref bufferLength, IntPtr.Zero) != ErrorInsufficientBuffer) return null;   // unpackaged (15700) — or any surprise
            // bufferLength now holds the byte size reported by the first call, and this unmanaged
            // memory must be released by the finally block.
            nint buffer = Marshal.AllocHGlobal((int)bufferLength);
            try {
                if (GetCurrentPackageId(ref bufferLength, buffer) != ErrorSuccess) return null;
                // PtrToStringUni copies the text into a managed string, so the result stays valid
                // after the buffer is freed.
                string publisher = Marshal.PtrToStringUni(Marshal.PtrToStructure<PackageId>(buffer).PublisherHandle);
                return publisher == null ? null : FSharpOption<string>.Some(publisher);
            } finally {
                Marshal.FreeHGlobal(buffer);    // freed before any throw
            }
        }

        /// <summary>
        /// A None publisher gives Unpackaged; for example, the development publisher string gives
        /// Development, and any other non-null publisher gives Compat.
        /// </summary>
        public static PrismPackage classify(FSharpOption<string> publisher) {
            if (publisher == null) return PrismPackage.Unpackaged;
            if (string.Equals(publisher.Value, OriginalPublisher)) return PrismPackage.Standard;
            if (string.Equals(publisher.Value, DevelopmentPublisher)) return PrismPackage.Development;
            return PrismPackage.Compat;
        }

        /// <summary>
        /// Lazy computes the classification on first access and then returns the stored value.
        /// </summary>
        public static Lazy<PrismPackage> current { get; } = new Lazy<PrismPackage>(() =>
            classify(OperatingSystem.IsWindows() ? tryReadPublisher() : null));
    } // :> module PrismPackageModule
}
