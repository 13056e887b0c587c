/*
 * Serialize writes a value through protobuf-net into a MemoryStream and returns the bytes, and
 * Deserialize reads them back; ToHexString and ToHexBytes carry those bytes to and from uppercase
 * hex text, as {0x0A, 0xFF} to "0AFF" and back. ShowLoadingStart opens the window that
 * ShowLoadingEnd closes.
 */
using System;
using System.IO;
using System.Text;
using ProtoBuf;

/// <summary>
/// 全局工具: the loading blocker window, protobuf serialization and the hex text that profiles are
/// saved in.
/// </summary>
public static class GlobalScript
{
    public static void ShowLoadingStart()
    {
        Window<EmptyForLoadingWnd>.Open();
    }

    public static void ShowLoadingEnd()
    {
        Window<EmptyForLoadingWnd>.Close();
    }

    public static byte[] Serialize<T>(T data)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, data);
            return ms.ToArray();
        }
    }

    public static T Deserialize<T>(byte[] data)
    {
        using (MemoryStream ms = new MemoryStream(data))
        {
            return Serializer.Deserialize<T>(ms);
        }
    }

    // Two hex digits a byte.
    public static string ToHexString(byte[] data)
    {
        StringBuilder sb = new StringBuilder(data.Length * 2);
        for (int i = 0; i < data.Length; i++)
        {
            sb.Append(data[i].ToString("X2"));
        }
        return sb.ToString();
    }

    public static byte[] ToHexBytes(string hex)
    {
        // Integer division drops a trailing odd digit, so "ABC" gives the single byte 0xAB; a pair
        // that is not hex makes Convert.ToByte throw a FormatException.
        byte[] data = new byte[hex.Length / 2];
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
        }
        return data;
    }
}
