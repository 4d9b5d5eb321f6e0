/*
 * Wraps another stream as a read-only, forward-only stream that hands out bytes only up to the
 * first zero byte in each chunk it reads. Read pulls at most count bytes from the wrapped stream
 * into a pooled buffer, finds the first NUL with firstNul and copies only the bytes before it. It
 * then advances its own position counter by that amount. Seeking, writing and length are
 * unsupported. After Dispose the wrapped stream is released, and every member that calls
 * CheckDisposed throws ObjectDisposedException.
 */
using Microsoft.FSharp.Core;
using System;
using System.Buffers;
using System.IO;
namespace Vallavan.Basis
{
    [Serializable]
    public sealed class NulTerminatedStream : Stream
    {
        /// <summary>
        /// Set to null by Dispose; CheckDisposed treats null as the disposed state.
        /// </summary>
        internal Stream? innerStream;

        /// <summary>
        /// Counts bytes handed to callers, not bytes consumed from the wrapped stream, since the
        /// bytes after a NUL are read but dropped.
        /// </summary>
        internal long position;

        public NulTerminatedStream(Stream innerStream)
        {
            this.innerStream = innerStream;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            NulTerminatedStream nulTerminatedStream = this;
            nulTerminatedStream.CheckDisposed();
            // The one extra slot leaves room for the sentinel zero written after the data, even
            // when the wrapped stream fills all count bytes.
            byte[] array = ArrayPool<byte>.Shared.Rent(count + 1);
            try
            {
                int num = innerStream.Read(array, 0, count);
                // The sentinel makes firstNul find a zero at or before num, so the copy never
                // exceeds the bytes actually read; reading "ab\0cd" gives index 2 and copies 2
                // bytes, "abcd" stops at the sentinel at 4, and end of stream gives 0.
                array[num] = 0;
                FSharpOption<int> firstNulIndex = nulTerminatedStream.firstNul(array);
                int value = firstNulIndex != null ? firstNulIndex.Value : num;
                System.Array.Copy(array, 0, buffer, offset, value);
                position += value;
                return value;
            }
            finally
            {
                // Returned in finally so the pooled buffer goes back even when the wrapped
                // stream's Read throws.
                ArrayPool<byte>.Shared.Return(array);
            }
        }

        internal void CheckDisposed()
        {
            if (innerStream == null)
            {
                throw new ObjectDisposedException(base.GetType().Name);
            }
        }

        public override long Length => throw new NotSupportedException();

        public override bool CanRead
        {
            get
            {
                NulTerminatedStream nulTerminatedStream = this;
                nulTerminatedStream.CheckDisposed();
                return true;
            }
        }

        public override bool CanWrite
        {
            get
            {
                NulTerminatedStream nulTerminatedStream = this;
                nulTerminatedStream.CheckDisposed();
                return false;
            }
        }

        public override bool CanSeek
        {
            get
            {
                NulTerminatedStream nulTerminatedStream = this;
                nulTerminatedStream.CheckDisposed();
                return false;
            }
        }

        public override long Position
        {
            get
            {
                NulTerminatedStream nulTerminatedStream = this;
                nulTerminatedStream.CheckDisposed();
                return position;
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public override long Seek(long _offset, SeekOrigin _origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long _value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Nothing is buffered here, and the wrapped stream is not flushed either.
        /// </summary>
        public override void Flush()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (innerStream == null)
                {
                    return;
                }

                // Exceptions from disposing the wrapped stream are swallowed, so the reference is
                // still cleared and this stream counts as disposed.
                try
                {
                    innerStream.Dispose();
                }
                catch (Exception)
                {
                }

                innerStream = null;
            }
        }

        public override void Write(byte[] _buffer, int _offset, int _count)
        {
            throw new NotSupportedException();
        }

        internal FSharpOption<int> firstNul(byte[] bytes)
        {
            FSharpOption<int> result = null;
            int i = 0;
            // The rented array can be longer than requested, but the loop stops at the first zero,
            // which the sentinel in Read places within the data read.
            for (int length = bytes.Length; i < length && result == null; i++)
            {
                if (bytes[i] == 0)
                {
                    result = FSharpOption<int>.Some(i);
                }
            }

            return result;
        }
    }
}
