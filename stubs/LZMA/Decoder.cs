// Stands in for the 7-Zip LZMA SDK's LZMA Decoder as UnityResCompression and AvatarUtility call it:
// SetDecoderProperties with the 5 property bytes, then Code reads the raw LZMA stream (after the caller
// has read the 8-byte size) and writes outSize bytes. The work is handed on to SharpCompress's LZMA decoder.
using System;
using System.IO;

namespace SevenZip.Compression.LZMA
{
    public class Decoder
    {
        readonly SharpCompress.Compressors.LZMA.Decoder mDecoder = new SharpCompress.Compressors.LZMA.Decoder();

        public void SetDecoderProperties(byte[] properties)
        {
            mDecoder.SetDecoderProperties(properties);
        }

        public void Code(Stream inStream, Stream outStream, Int64 inSize, Int64 outSize, ICodeProgress progress)
        {
            if (outSize == 0)
            {
                // Nothing to write; SharpCompress reads a size of 0 as a bad stream.
                return;
            }
            mDecoder.Code(inStream, outStream, inSize, outSize, progress == null ? null : new ProgressRelay(progress));
        }

        sealed class ProgressRelay : SharpCompress.Compressors.LZMA.ICodeProgress
        {
            readonly ICodeProgress mTarget;

            public ProgressRelay(ICodeProgress target)
            {
                mTarget = target;
            }

            public void SetProgress(long inSize, long outSize)
            {
                mTarget.SetProgress(inSize, outSize);
            }
        }
    }
}
