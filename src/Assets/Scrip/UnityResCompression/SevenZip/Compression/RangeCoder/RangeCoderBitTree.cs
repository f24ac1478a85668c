using System;

namespace SevenZip.Compression.RangeCoder
{
/// <summary>
/// Bit models form a binary tree. Node 1 is the root and node m has children 2m and 2m+1. Index 0
/// is never used, so Init starts at 1.
/// </summary>
internal struct BitTreeDecoder
{
  public BitTreeDecoder(int numBitLevels)
  {
    this.NumBitLevels = numBitLevels;
    this.Models = new BitDecoder[1 << numBitLevels];
  }

  public void Init() { for (UInt32 i = 1; i < (1 << NumBitLevels); i++) Models[i].Init(); }

  public UInt32 Decode(SevenZip.Compression.RangeCoder.Decoder rangeDecoder)
  {
    UInt32 m = 1;
    for (int i = NumBitLevels; i > 0; i--)
      m = (m << 1) + Models[m].Decode(rangeDecoder);
    // Bits are read high first, leaving m in [2^n, 2^(n+1)). With n=3 and bits 1,0,1, m goes
    // 1,3,6,13, and 13-8 gives 5.
    return m - ((UInt32)1 << NumBitLevels);
  }

  /// <summary>
  /// Walks the same tree, but the first bit read becomes bit 0 of the symbol. With bits 1,1,0 the
  /// result is 3, where Decode would give 6.
  /// </summary>
  public UInt32 ReverseDecode(SevenZip.Compression.RangeCoder.Decoder rangeDecoder)
  {
    UInt32 m = 1;
    UInt32 symbol = 0;
    for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
    {
      UInt32 bit = Models[m].Decode(rangeDecoder);
      m <<= 1;
      m += bit;
      symbol |= (bit << bitIndex);
    }
    return symbol;
  }

  /// <summary>
  /// Same as ReverseDecode, over a shared array whose tree starts at startIndex.
  /// </summary>
  public static UInt32 ReverseDecode(BitDecoder[] Models, UInt32 startIndex,
      SevenZip.Compression.RangeCoder.Decoder rangeDecoder, int NumBitLevels)
  {
    UInt32 m = 1;
    UInt32 symbol = 0;
    for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
    {
      UInt32 bit = Models[startIndex + m].Decode(rangeDecoder);
      m <<= 1;
      m += bit;
      symbol |= (bit << bitIndex);
    }
    return symbol;
  }

  private BitDecoder[] Models;
  private int NumBitLevels;
}
}
