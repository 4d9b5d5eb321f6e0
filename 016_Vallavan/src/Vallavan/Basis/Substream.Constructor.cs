using System.IO;

namespace Vallavan.Basis
{
    public sealed partial class Substream
    {
        /// <summary>The window of length bytes of the base stream from startOffset; the base is moved there when it can seek.</summary>
        public Substream(Stream baseStream, long startOffset, long length)
        {
            this.baseStream = baseStream;
            this.startOffset = startOffset;
            this.length = length;
            this.position = 0;
            this.reservedOffset = 0;
            if (baseStream.CanSeek)
            {
                baseStream.Seek(startOffset, SeekOrigin.Begin);
            }
        }
    }
}
