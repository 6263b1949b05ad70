using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;

namespace WelnoRo.Capture.Automation;

/// <summary>The icons' PNG: 8-bit RGBA, one IDAT, no filtering.</summary>
internal static class Png
{
    private static readonly byte[] Signature = [0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A];

    internal static byte[] Encode(int width, int height, byte[] rgba)
    {
        var header = new byte[13];
        BinaryPrimitives.WriteInt32BigEndian(header, width);
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
        // Bit depth 8, colour type 6 (RGBA); compression, filter and interlace methods stay 0.
        header[8] = 8;
        header[9] = 6;
        using var pixels = new MemoryStream();
        using (var deflated = new ZLibStream(pixels, CompressionLevel.Optimal, leaveOpen: true))
        {
            for (var row = 0; row < height; row++)
            {
                // Each scanline starts with its filter type, 0 for none.
                deflated.WriteByte(0);
                deflated.Write(rgba, row * width * 4, width * 4);
            }
        }

        using var png = new MemoryStream();
        png.Write(Signature);
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", []);
        return png.ToArray();
    }

    /// <summary>Straight RGBA from premultiplied BGRA; a pixel with no alpha stays all 0.</summary>
    internal static byte[] FromPremultipliedBgra(byte[] bgra)
    {
        var rgba = new byte[bgra.Length];
        for (var at = 0; at + 3 < bgra.Length; at += 4)
        {
            int alpha = bgra[at + 3];
            if (alpha == 0) continue;
            rgba[at] = Straight(bgra[at + 2], alpha);
            rgba[at + 1] = Straight(bgra[at + 1], alpha);
            rgba[at + 2] = Straight(bgra[at], alpha);
            rgba[at + 3] = (byte)alpha;
        }

        return rgba;
    }

    private static byte Straight(int premultiplied, int alpha) =>
        (byte)Math.Min(255, (premultiplied * 255 + alpha / 2) / alpha);

    /// <summary>Length, type, data, and the CRC-32 of type and data.</summary>
    private static void Chunk(Stream png, string type, byte[] data)
    {
        var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        Span<byte> number = stackalloc byte[4];
        BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
        png.Write(number);
        png.Write(typed);
        BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(typed));
        png.Write(number);
    }
}
