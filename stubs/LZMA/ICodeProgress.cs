// Stands in for the 7-Zip LZMA SDK's progress callback, the type of the last argument (null) that
// UnityResCompression and AvatarUtility pass to Encoder.Code and Decoder.Code.
using System;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(Int64 inSize, Int64 outSize);
    }
}
