/*
 * Wraps SharpZipLib to deflate a byte array at best compression into zlib format and to inflate
 * such data back. Each call works on in-memory streams only, and both methods throw on null input.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System.IO;

public static class Zlib
{
    public static byte[] Compress(byte[] data)
    {
        MemoryStream ms = new MemoryStream();
        Deflater defl = new Deflater(Deflater.BEST_COMPRESSION);
        using (DeflaterOutputStream ds = new DeflaterOutputStream(ms, defl))
        {
            // Keeps ms open when ds is disposed, and Finish writes the last compressed block and
            // the trailer before ToArray copies the result.
            ds.IsStreamOwner = false;
            ds.Write(data, 0, data.Length);
            ds.Flush();
            ds.Finish();
        }
        return ms.ToArray();
    }

    public static byte[] DeCompress(byte[] data)
    {
        byte[] tmp = new byte[4096];
        MemoryStream from = new MemoryStream(data);
        MemoryStream to = new MemoryStream();
        using (InflaterInputStream infStream = new InflaterInputStream(from))
        {
            // Reads in 4096-byte chunks until Read returns 0; for example, 10,000 output bytes
            // might come back as 4096, 4096, 1808, then 0.
            while (true)
            {
                int len = infStream.Read(tmp, 0, tmp.Length);
                if (len <= 0)
                    break;
                to.Write(tmp, 0, len);
            }
        }
        return to.ToArray();
    }
}
