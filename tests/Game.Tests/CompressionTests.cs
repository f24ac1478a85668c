/*
 * Checks that the compression helpers give back exactly the bytes they were given: LZMA through
 * files, through the data folder and in memory, zip across several files, and gzip in memory.
 * xUnit builds a new instance for each test, so each test gets its own temp folder, created in the
 * constructor and deleted with its contents in Dispose.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

public class CompressionTests : IDisposable
{
    private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "CompressionTests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The text is repeated 400 times so it compresses well, which the size checks rely on.
    /// </summary>
    private readonly byte[] m_Data = Encoding.UTF8.GetBytes(string.Concat(System.Linq.Enumerable.Repeat("德州扑克 hold'em 0123456789 ", 400)));

    public CompressionTests()
    {
        Directory.CreateDirectory(m_Dir);
    }

    public void Dispose()
    {
        Directory.Delete(m_Dir, true);
    }

    [Fact]
    public void LzmaRoundTripsThroughFilesAndBytes()
    {
        string plain = Path.Combine(m_Dir, "plain.bin");
        string packed = Path.Combine(m_Dir, "plain.lzma");
        string unpacked = Path.Combine(m_Dir, "plain.out");
        File.WriteAllBytes(plain, m_Data);

        UnityResCompression.CompressFile(plain, packed);
        byte[] packedBytes = File.ReadAllBytes(packed);
        Assert.True(packedBytes.Length < m_Data.Length);
        Assert.Equal(m_Data.Length, BitConverter.ToInt64(packedBytes, 5)); // 5 property bytes, then the size
        UnityResCompression.DecompressFile(packed, unpacked);
        Assert.Equal(m_Data, File.ReadAllBytes(unpacked));

        // DecompressFiles unpacks each file into the data folder, under its name less the extension.
        string named = Path.Combine(m_Dir, Path.GetFileName(m_Dir) + ".lzma");
        // The copy is named after the unique temp folder, so its output file in the data folder
        // cannot clash with another file there.
        File.Copy(packed, named);
        UnityResCompression.DecompressFiles(new[] { named });
        string dataFile = Path.Combine(UnityEngine.Application.dataPath, Path.GetFileName(m_Dir));
        Assert.Equal(m_Data, File.ReadAllBytes(dataFile));
        // The data folder lies outside the temp folder, so Dispose would leave this file behind.
        File.Delete(dataFile);

        // AvatarUtility's in-memory coder writes and reads the same format.
        Assert.Equal(m_Data, AvatarUtility.DecompressFileLZMA(packedBytes));
        Assert.Equal(m_Data, AvatarUtility.DecompressFileLZMA(AvatarUtility.CompressFileLZMA(m_Data)));
    }

    [Fact]
    public void ZipRoundTripsSeveralFiles()
    {
        string a = Path.Combine(m_Dir, "a.txt");
        string b = Path.Combine(m_Dir, "b.bin");
        File.WriteAllBytes(a, m_Data);
        File.WriteAllBytes(b, new byte[] { 0, 1, 2, 255 });
        string zip = Path.Combine(m_Dir, "pack.zip");
        string outDir = Path.Combine(m_Dir, "out");

        UnityResCompression.CompressFiles(new[] { a, b }, zip);
        // The output folder is never created here, so the test relies on the extraction call to
        // make it.
        UnityResCompression.DecompressFilesToZip(zip, outDir);

        // The files come back under their bare names, not their temp paths.
        Assert.Equal(m_Data, File.ReadAllBytes(Path.Combine(outDir, "a.txt")));
        Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(outDir, "b.bin")));
    }

    [Fact]
    public void GzipRoundTrips()
    {
        byte[] packed = AvatarUtility.Compress(m_Data);
        Assert.True(packed.Length < m_Data.Length);
        Assert.Equal(m_Data, AvatarUtility.Decompress(packed));
    }
}
