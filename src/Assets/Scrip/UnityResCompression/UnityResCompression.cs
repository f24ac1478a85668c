using System;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;
using UnityEngine;

public class UnityResCompression : Singleton<UnityResCompression>
{
    public UnityResCompression()
    {
    }

    public static void CompressFile(string file, string outFile)
    {
        CompressFileLZMA(file, outFile);
        Utilities.DebugLogWarning("----> Compress File OK " + file);
    }

    public static void CompressFiles(string[] files, string outFile)
    {
        using (ZipOutputStream zipFile = new ZipOutputStream(File.Create(outFile)))
        {
            zipFile.SetLevel(9);
            byte[] buffer = new byte[4096];

            for (int i = 0; i < files.Length; i++)
            {
                string entryName = Path.GetFileName(files[i]);
                ZipEntry entry = new ZipEntry(entryName);
                entry.DateTime = System.DateTime.Now;
                zipFile.PutNextEntry(entry);
                using (FileStream fs = File.OpenRead(files[i]))
                {
                    int sourceBytes;
                    do
                    {
                        sourceBytes = fs.Read(buffer, 0, buffer.Length);
                        zipFile.Write(buffer, 0, sourceBytes);
                    } while (sourceBytes > 0);
                }
            }
            zipFile.Finish();
            zipFile.Close();
        }
    }

    public static void DecompressFilesToZip(string file, string outFile)
    {
        if (!Utilities.IsExistsDir(outFile))
        {
            Utilities.CreateSpecDir(outFile);
        }

        using (ZipInputStream zipFile = new ZipInputStream(File.OpenRead(file)))
        {
            ZipEntry entry;
            while ((entry = zipFile.GetNextEntry()) != null)
            {
                Console.WriteLine(entry.Name);
                string fileName = Path.GetFileName(entry.Name);
                if (fileName != String.Empty)
                {
                    string root = Path.GetFullPath(outFile).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    string path = Path.GetFullPath(Path.Combine(root, entry.Name));
                    if (!path.StartsWith(root, StringComparison.Ordinal))
                    {
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));

                    if (Utilities.IsExistsFile(path))
                    {
                        Utilities.DeleteSpecFile(path);
                    }

                    using (FileStream fs = File.Create(path))
                    {
                        int BufferSize = 2048;
                        byte[] data = new byte[BufferSize];
                        while (true)
                        {
                            BufferSize = zipFile.Read(data, 0, data.Length);
                            if (BufferSize > 0)
                            {
                                fs.Write(data, 0, BufferSize);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    public static void DecompressFile(string file, string outFile)
    {
        DecompressFileLZMA(file, outFile);
    }

    public static void DecompressFiles(string[] files)
    {
        for (int i = 0; i < files.Length; i++)
        {
            DecompressFileLZMA(files[i], Path.Combine(Application.dataPath, Path.GetFileNameWithoutExtension(files[i])));
        }
    }

    static void CompressFileLZMA(string inFile, string outFile)
    {
        SevenZip.Compression.LZMA.Encoder coder = new SevenZip.Compression.LZMA.Encoder();
        FileStream input = new FileStream(inFile, FileMode.Open);
        FileStream output = new FileStream(outFile, FileMode.Create);

        coder.WriteCoderProperties(output);
        output.Write(BitConverter.GetBytes(input.Length), 0, 8);

        coder.Code(input, output, input.Length, -1, null);

        output.Flush();
        output.Close();
        input.Close();
    }

    static void DecompressFileLZMA(string inFile, string outFile)
    {
        SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
        FileStream input = new FileStream(inFile, FileMode.Open);
        FileStream output = new FileStream(outFile, FileMode.Create);

        byte[] properties = new byte[5];
        input.Read(properties, 0, 5);

        byte[] fileLengthBytes = new byte[8];
        input.Read(fileLengthBytes, 0, 8);
        long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

        coder.SetDecoderProperties(properties);
        coder.Code(input, output, input.Length, fileLength, null);

        output.Flush();
        output.Close();
        input.Close();
    }
}
