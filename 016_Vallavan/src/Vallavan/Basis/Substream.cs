/*
 * Exposes a window of length bytes of another stream as a read-only stream of its own, with
 * position counted from zero at the window's start. Read caps each request at the bytes left in
 * the window and reads from wherever the underlying stream currently is. Seek and the Position
 * setter move the underlying stream to startOffset plus the new position. Seeking is allowed only
 * when the underlying stream can seek. Disposing releases that stream, and members that call
 * CheckDisposed then throw ObjectDisposedException.
 */
using System;
using System.IO;
namespace Vallavan.Basis
{
    [Serializable]
    public sealed partial class Substream : Stream
    {
        /// <summary>
        /// Size of the window; Read, Seek and the Position setter all use it as the upper bound.
        /// </summary>
        internal long length;

        internal Stream? baseStream;

        /// <summary>
        /// Position inside the window, from 0 to length; Read advances it by the bytes actually
        /// returned.
        /// </summary>
        internal long position;

        internal long reservedOffset;

        /// <summary>
        /// Offset in the underlying stream that corresponds to position 0 of the window.
        /// </summary>
        internal long startOffset;

        public override int Read(byte[] buffer, int offset, int count)
        {
            Substream substream = this;
            substream.CheckDisposed();
            // Bytes remaining in the window; zero or less means the end has been reached, and Read
            // returns 0 without touching the underlying stream.
            long num = unchecked(length - position);
            if (num <= 0)
            {
                return 0;
            }

            // The cast to int is taken only when the remainder is below count, so it fits; length
            // 100, position 95 and count 10 request 5 bytes.
            int num2 = ((num < count) ? ((int)num) : count);
            // The underlying stream may return fewer bytes than requested, so position advances by
            // the count actually read.
            int num3 = baseStream.Read(buffer, offset, num2);
            position += num3;
            return num3;
        }

        internal void CheckDisposed()
        {
            if (baseStream == null)
            {
                throw new ObjectDisposedException(base.GetType().Name);
            }
        }

        public override long Length
        {
            get
            {
                Substream substream = this;
                substream.CheckDisposed();
                return length;
            }
        }

        public override bool CanRead
        {
            get
            {
                Substream substream = this;
                substream.CheckDisposed();
                return true;
            }
        }

        public override bool CanWrite
        {
            get
            {
                Substream substream = this;
                substream.CheckDisposed();
                return false;
            }
        }

        public override bool CanSeek
        {
            get
            {
                Substream substream = this;
                substream.CheckDisposed();
                return baseStream.CanSeek;
            }
        }

        public override long Position
        {
            get
            {
                Substream substream = this;
                substream.CheckDisposed();
                return position;
            }

            set
            {
                Substream substream = this;
                substream.CheckDisposed();
                if (!baseStream.CanSeek)
                {
                    throw new NotSupportedException();
                }

                // A position equal to length is allowed and places the stream at the end of the
                // window.
                if (value < 0 || value > length)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                // Moves the underlying stream to the matching absolute offset so the next Read
                // continues from the new position.
                long num = baseStream.Seek(startOffset + value, SeekOrigin.Begin);
                position = value;
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            Substream substream = this;
            substream.CheckDisposed();
            if (!baseStream.CanSeek)
            {
                throw new NotSupportedException();
            }

            long num;
            switch (origin)
            {
                case SeekOrigin.Begin:
                    num = offset;
                    break;
                case SeekOrigin.Current:
                    num = position + offset;
                    break;
                case SeekOrigin.End:
                    // From End, offsets are normally zero or negative; length 100 with offset -10
                    // lands at 90.
                    num = length + offset;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("origin");
            }

            long num2 = num;
            // Targets outside 0..length throw before the underlying stream moves, so a rejected
            // seek leaves both positions unchanged.
            if (num2 < 0 || num2 > length)
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            long num3 = baseStream.Seek(startOffset + num2, SeekOrigin.Begin);
            position = num2;
            return position;
        }

        public override void SetLength(long _value)
        {
            throw new NotSupportedException();
        }

        public override void Flush()
        {
            Substream substream = this;
            substream.CheckDisposed();
            baseStream.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (baseStream == null)
                {
                    return;
                }

                // Errors from disposing the underlying stream are swallowed, so the reference is
                // still cleared and the stream counts as disposed.
                try
                {
                    baseStream.Dispose();
                }
                catch (Exception)
                {
                }

                baseStream = null;
            }
        }

        public override void Write(byte[] _buffer, int _offset, int _count)
        {
            throw new NotSupportedException();
        }
    }
}
