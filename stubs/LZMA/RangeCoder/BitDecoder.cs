// Stands in for the 7-Zip LZMA SDK's adaptive bit model, which the project's RangeCoderBitTree.cs
// (BitTreeDecoder) keeps an array of and calls Init and Decode on.
using System;

namespace SevenZip.Compression.RangeCoder
{
    public struct BitDecoder
    {
        const int kNumBitModelTotalBits = 11;
        const UInt32 kBitModelTotal = 1 << kNumBitModelTotalBits;
        const int kNumMoveBits = 5;

        UInt32 Prob;

        public void Init()
        {
            Prob = kBitModelTotal >> 1;
        }

        public UInt32 Decode(Decoder rangeDecoder)
        {
            UInt32 bound = (rangeDecoder.Range >> kNumBitModelTotalBits) * Prob;
            UInt32 bit;
            if (rangeDecoder.Code < bound)
            {
                rangeDecoder.Range = bound;
                Prob += (kBitModelTotal - Prob) >> kNumMoveBits;
                bit = 0;
            }
            else
            {
                rangeDecoder.Range -= bound;
                rangeDecoder.Code -= bound;
                Prob -= Prob >> kNumMoveBits;
                bit = 1;
            }
            rangeDecoder.Normalize();
            return bit;
        }
    }
}
