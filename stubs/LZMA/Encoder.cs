// Stands in for the 7-Zip LZMA SDK's LZMA Encoder as UnityResCompression and AvatarUtility call it:
// WriteCoderProperties writes the 5 property bytes, the caller writes the 8-byte size, then Code writes
// the raw LZMA stream. The compression is handed on to SharpCompress's LZMA encoder, which keeps that format.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        // The size is written by the caller, so the stream carries no end marker.
        static readonly LzmaEncoderProperties sProperties = new LzmaEncoderProperties(false);
        static byte[] sPropertyBytes;

        public void WriteCoderProperties(Stream outStream)
        {
            if (sPropertyBytes == null)
            {
                using (LzmaStream probe = new LzmaStream(sProperties, false, Stream.Null))
                {
                    sPropertyBytes = probe.Properties;
                }
            }
            outStream.Write(sPropertyBytes, 0, sPropertyBytes.Length);
        }

        // inSize: bytes to read from inStream, or -1 for all of it. outSize is not used by the encoder.
        public void Code(Stream inStream, Stream outStream, Int64 inSize, Int64 outSize, ICodeProgress progress)
        {
            byte[] buffer = new byte[1 << 16];
            long done = 0;
            long outStart = outStream.CanSeek ? outStream.Position : 0;
            using (LzmaStream lzma = new LzmaStream(sProperties, false, outStream))
            {
                while (inSize < 0 || done < inSize)
                {
                    int want = inSize < 0 ? buffer.Length : (int)Math.Min(buffer.Length, inSize - done);
                    int read = inStream.Read(buffer, 0, want);
                    if (read <= 0)
                    {
                        break;
                    }
                    lzma.Write(buffer, 0, read);
                    done += read;
                    if (progress != null)
                    {
                        progress.SetProgress(done, outStream.CanSeek ? outStream.Position - outStart : -1);
                    }
                }
            }
        }
    }
}
