using UnityEngine;
using System.IO;
using System;

public class ChatAudioRecordCompress
{
    /// <summary>
    /// Normalises arSamples in place, trims quiet edges, stores each sample as one byte and
    /// LZF-compresses the result into ms. Returns false and writes nothing for empty, all-zero or
    /// untrimmable input.
    /// </summary>
    public static bool CompressAudioRaw( float[] arSamples, MemoryStream ms, out int nCompressedSamples)
    {
        //Normalize
        //转换到-1 ~ 1

        //寻找最大峰值
        float maxPeek = 0;
        for (int i = 0; i < arSamples.Length; ++i)
        {
            if (Mathf.Abs(arSamples[i]) > maxPeek)
            {
                maxPeek = Mathf.Abs(arSamples[i]);
            }
        }
        // Covers empty and all-zero input and avoids dividing by zero below.
        if (maxPeek <= 0)
        {
            nCompressedSamples = 0;
            return false;
        }

        //标准化到 -1 ~ 1
        for (int i = 0; i < arSamples.Length; ++i)
        {
            arSamples[i] = arSamples[i] / maxPeek;
        }

        //Realtime
        //寻找真音检测的开头及结尾

        int nStartIndex = 0;
        int nEndIndex = arSamples.Length;
        for (int i = 0; i < arSamples.Length; ++i)
        {
            // Only positive values above 5% of the peak count as sound, for both the start and the
            // end.
            if (arSamples[i] > 0.05f)
            {
                nStartIndex = i;
                break;
            }
        }
        for (int i = arSamples.Length - 1; i >= 0; --i)
        {
            if (arSamples[i] > 0.05f)
            {
                nEndIndex = i;
                break;
            }
        }
        // Fails when only one sample crosses the threshold or none does.
        if (nEndIndex <= nStartIndex)
        {
            nCompressedSamples = 0;
            return false;
        }

        //Compress
        //每个采样量化为一个字节 (-126~126 偏移128)
        int nCompressSamples = nEndIndex - nStartIndex;
        nCompressedSamples = nCompressSamples;
        byte[] byCompressed = new byte[nCompressSamples];
        for (int i = 0; i < nCompressSamples; ++i)
        {
            // Maps -1 to 2, 0 to 128 and 1 to 254. Values always stay within a byte, so
            // Convert.ToByte does not throw.
            int CompressedValue = Mathf.RoundToInt(arSamples[i + nStartIndex] * 126) + 128;
            byCompressed[i] = Convert.ToByte(CompressedValue);
        }

        //Encoding
        //LZF压缩 写入到 MemoryStream
        byte[] byCLZF = CLZF.Compress(byCompressed);
        ms.Write(byCLZF, 0, byCLZF.Length);
        return true;
    }
    /// <summary>
    /// Reverses CompressAudioRaw, then applies 1.5 gain. A byte of 254 decodes to 1.0 and is output
    /// as 1.5. Position is reset first, but ToArray always copies the whole buffer.
    /// </summary>
    public static bool DecompressAudioRaw( MemoryStream ms, out float[] arSamples)
    {
        ms.Position = 0;
        //Decoding
        byte[] byCLZF = CLZF.Decompress(ms.ToArray());
        if (byCLZF == null || byCLZF.Length <= 0)
        {
            arSamples = null;
            return false;
        }

        arSamples = new float[byCLZF.Length];
        for (int i = 0; i < byCLZF.Length; ++i)
        {
            int nSample = Convert.ToInt32(byCLZF[i]);
            nSample -= 128;
            arSamples[i] = nSample / 126f;
        }

        for (int i = 0; i < arSamples.Length; ++i)
        {
            arSamples[i] = arSamples[i] * 1.5f;
        }

        LogMgr.Log(4, string.Format("Decompress Audio recved bytes={0}, Decompressed={1}", ms.Length, byCLZF.Length));
        return true;
    }
}
