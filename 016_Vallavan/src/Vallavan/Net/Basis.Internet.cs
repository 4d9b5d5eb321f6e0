namespace Vallavan.Net {

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net.Http;
    using IcedTasks;

    // --------------------------------------------------------------------
    // HTTP Usage

    /// <summary>
    /// Specifies the kind of internet connection to target for a request.
    /// </summary>
    public sealed class ConnectionKind
        : IEquatable<ConnectionKind>, IStructuralEquatable, IComparable<ConnectionKind>, IComparable, IStructuralComparable {

        /// <summary>
        /// Tags run from 0 to 3, and equality, hashing, ordering and Tag all read this one field.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// Internal so that only the four static instances exist outside this assembly, which keeps
        /// every tag in the range 0 to 3.
        /// </summary>
        internal ConnectionKind(int _tag) { this._tag = _tag; }

        /// <summary>Request not sent over a connection.</summary>
        public static ConnectionKind Unconnected { get; } = new(0);

        /// <summary>Is the unconnected kind.</summary>
        public bool IsUnconnected => Tag == 0;

        /// <summary>Use a specific network interface.</summary>
        public static ConnectionKind NetworkInterface { get; } = new(1);

        /// <summary>Is the network interface kind.</summary>
        public bool IsNetworkInterface => Tag == 1;

        /// <summary>A Ping probe to an address.</summary>
        public static ConnectionKind PingRequest { get; } = new(2);

        /// <summary>Is the ping request kind.</summary>
        public bool IsPingRequest => Tag == 2;

        /// <summary>An HTTP request.</summary>
        public static ConnectionKind HttpRequest { get; } = new(3);

        /// <summary>Is the HTTP request kind.</summary>
        public bool IsHttpRequest => Tag == 3;

        /// <summary>
        /// A tag value used in pattern matching.
        /// </summary>
        public int Tag => _tag;

        /// <summary>
        /// Name of the connection kind.
        /// </summary>
        public override string ToString() => Tag switch {
            0 => "Unconnected",
            1 => "NetworkInterface",
            2 => "PingRequest",
            _ => "HttpRequest"
        };

        /// <summary>
        /// Compares by the tag value.
        /// </summary>
        public int CompareTo(ConnectionKind obj) {
            // A null argument sorts before every kind, so any instance compares greater than null.
            if (obj is null) {
                return 1;
            }
            // Subtraction is safe here because tags stay within 0 to 3, so the result lies between
            // -3 and 3. PingRequest against Unconnected gives 2 - 0 = 2.
            return _tag - obj._tag;
        }

        /// <summary>
        /// Compares by the tag value.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((ConnectionKind)obj);

        /// <summary>
        /// Compares by the tag value.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => CompareTo((ConnectionKind)obj);

        /// <summary>
        /// Hash of the tag value.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => _tag;

        /// <summary>
        /// Hash of the tag value.
        /// </summary>
        public override int GetHashCode() => _tag;

        /// <summary>
        /// Equal when the tags are equal.
        /// </summary>
        public bool Equals(ConnectionKind obj, IEqualityComparer comp) => Equals(obj);

        /// <summary>
        /// Equal when the tags are equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is ConnectionKind other && Equals(other, comp);

        /// <summary>
        /// Equal when the tags are equal.
        /// </summary>
        public bool Equals(ConnectionKind obj) => obj is not null && _tag == obj._tag;

        /// <summary>
        /// Equal when the tags are equal.
        /// </summary>
        public override bool Equals(object obj) => obj is ConnectionKind other && Equals(other);
    }

    /// <summary>
    /// A request for connection.
    /// </summary>
    public abstract class InternetRequest {

        /// <summary>
        /// Internal so that Ping and Http stay the only cases, which Tag and ToString depend on.
        /// </summary>
        internal InternetRequest() { }

        /// <summary>
        /// Create a new Ping request.
        /// </summary>
        public static InternetRequest NewPing(Uri item)
            => new Ping(item);

        /// <summary>
        /// Is ping request.
        /// </summary>
        public bool IsPing {
            // A type test, so a subclass of Ping also counts as a ping.
            get => this is Ping;
        }

        /// <summary>
        /// Create a new HTTP request.
        /// </summary>
        public static InternetRequest NewHttp(HttpMethod item1, Uri item2)
            => new Http(item1, item2);

        /// <summary>
        /// Is HTTP request.
        /// </summary>
        public bool IsHttp {
            get => this is Http;
        }

        /// <summary>
        /// A tag value used in pattern matching.
        /// </summary>
        public int Tag {
            // Anything that is not Http reports 0, the same tag as Ping.
            get => this is Http ? 1 : 0;
        }

        /// <summary>
        /// Formats the request with its case name and values.
        /// </summary>
        public override string ToString() => this switch {
            Ping p => $"Ping {p.Item}",
            Http h => $"Http ({h.Item1}, {h.Item2})",
            _ => base.ToString()
        };

        // --------------------------------------------------------------------
        // Usage

        /// <summary>
        /// Ping request.
        /// </summary>
        public class Ping : InternetRequest {
            internal readonly Uri item;

            /// <summary>
            /// No null check is made, so Item can be null.
            /// </summary>
            internal Ping(Uri item) {
                this.item = item;
            }

            /// <summary>
            /// Address to ping.
            /// </summary>
            public Uri Item => item;
        }

        /// <summary>
        /// HTTP request.
        /// </summary>
        public class Http : InternetRequest {
            internal readonly HttpMethod item1;
            internal readonly Uri item2;

            /// <summary>
            /// Neither the method nor the address is checked for null.
            /// </summary>
            internal Http(HttpMethod item1, Uri item2) {
                this.item1 = item1;
                this.item2 = item2;
            }

            /// <summary>
            /// HTTP method.
            /// </summary>
            public HttpMethod Item1 => item1;

            /// <summary>
            /// Address to request.
            /// </summary>
            public Uri Item2 => item2;
        }
    }
}
