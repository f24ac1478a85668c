// Stands in for the 7-Zip LZMA SDK's range decoder, which the project's RangeCoderBitTree.cs
// (BitTreeDecoder) passes to BitDecoder.Decode. It reads the LZMA range-coded format.
using System;
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
    public class Decoder
    {
        internal const UInt32 kTopValue = 1 << 24;

        internal UInt32 Range;
        internal UInt32 Code;
        Stream mStream;

        // The coded data starts with 5 bytes: a zero byte and the first 32 bits of the code.
        public void Init(Stream stream)
        {
            mStream = stream;
            Code = 0;
            Range = 0xFFFFFFFF;
            for (int i = 0; i < 5; i++)
            {
                Code = (Code << 8) | NextByte();
            }
        }

        internal void Normalize()
        {
            while (Range < kTopValue)
            {
                Code = (Code << 8) | NextByte();
                Range <<= 8;
            }
        }

        UInt32 NextByte()
        {
            int b = mStream.ReadByte();
            return b < 0 ? 0u : (UInt32)b;
        }
    }
}
