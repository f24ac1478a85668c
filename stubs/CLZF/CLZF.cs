// Stands in for CLZF, the outside LZF compressor that the voice chat (ChatAudioRecordCompress) calls.
using System;
using System.Collections.Generic;
using System.IO;

// LZF 压缩（语音数据用）：控制字节 < 32 表示其后 ctrl+1 个原样字节；
// 否则高 3 位为长度-2（为 7 时再读一个字节累加），低 5 位与下一字节为回溯距离-1
public static class CLZF
{
    private const int HASH_LOG = 14;
    private const int HASH_SIZE = 1 << HASH_LOG;
    private const int MAX_LIT = 1 << 5;
    private const int MAX_OFF = 1 << 13;
    private const int MAX_REF = (1 << 8) + (1 << 3);

    public static byte[] Compress(byte[] input)
    {
        if (input == null || input.Length == 0)
        {
            return new byte[0];
        }
        MemoryStream output = new MemoryStream(input.Length);
        int[] table = new int[HASH_SIZE];
        for (int i = 0; i < HASH_SIZE; i++)
        {
            table[i] = -1;
        }

        int n = input.Length;
        int ip = 0;
        int litStart = 0;
        while (ip < n - 2)
        {
            int v = (input[ip] << 16) | (input[ip + 1] << 8) | input[ip + 2];
            int hash = ((v >> (24 - HASH_LOG)) ^ (v * 5)) & (HASH_SIZE - 1);
            int r = table[hash];
            table[hash] = ip;
            int off = ip - r - 1;
            if (r >= 0 && off < MAX_OFF
                && input[r] == input[ip] && input[r + 1] == input[ip + 1] && input[r + 2] == input[ip + 2])
            {
                int maxLen = Math.Min(MAX_REF, n - ip);
                int len = 3;
                while (len < maxLen && input[r + len] == input[ip + len])
                {
                    len++;
                }
                WriteLiterals(output, input, litStart, ip);

                int code = len - 2;
                if (code < 7)
                {
                    output.WriteByte((byte)((off >> 8) + (code << 5)));
                }
                else
                {
                    output.WriteByte((byte)((off >> 8) + (7 << 5)));
                    output.WriteByte((byte)(code - 7));
                }
                output.WriteByte((byte)off);
                ip += len;
                litStart = ip;
            }
            else
            {
                ip++;
            }
        }
        WriteLiterals(output, input, litStart, n);
        return output.ToArray();
    }

    // 数据不完整时返回 null
    public static byte[] Decompress(byte[] input)
    {
        if (input == null)
        {
            return null;
        }
        List<byte> output = new List<byte>(input.Length * 2);
        int n = input.Length;
        int ip = 0;
        while (ip < n)
        {
            int ctrl = input[ip++];
            if (ctrl < MAX_LIT)
            {
                ctrl++;
                if (ip + ctrl > n)
                {
                    return null;
                }
                for (int i = 0; i < ctrl; i++)
                {
                    output.Add(input[ip++]);
                }
            }
            else
            {
                int len = ctrl >> 5;
                if (len == 7)
                {
                    if (ip >= n)
                    {
                        return null;
                    }
                    len += input[ip++];
                }
                if (ip >= n)
                {
                    return null;
                }
                int refPos = output.Count - ((ctrl & 0x1f) << 8) - 1 - input[ip++];
                if (refPos < 0)
                {
                    return null;
                }
                len += 2;
                for (int i = 0; i < len; i++)
                {
                    output.Add(output[refPos + i]);
                }
            }
        }
        return output.ToArray();
    }

    private static void WriteLiterals(MemoryStream output, byte[] input, int start, int end)
    {
        while (start < end)
        {
            int count = Math.Min(MAX_LIT, end - start);
            output.WriteByte((byte)(count - 1));
            output.Write(input, start, count);
            start += count;
        }
    }
}
