/*
 * Decodes values from a byte array at a cursor passed by ref, moving the cursor past the bytes
 * consumed so that consecutive calls read consecutive fields. Fixed-width readers advance by the
 * type size, while ReadInt32, the arrays and ReadString use a 7-bit variable-length integer. A few
 * members extend BinaryReader or BinaryWriter instead.
 */
using System;
using System.IO;
using UnityEngine;

public static class PlayerDataReaderExtension
{
    #region Normal Types
    public static bool ReadBoolean(byte[] dataRowBytes, ref int startIndex)
    {
        bool value = Utility.Converter.GetBoolean(dataRowBytes, startIndex);
        startIndex += 1;
        return value;
    }

    public static float ReadSingle(byte[] dataRowBytes, ref int startIndex)
    {
        float value = Utility.Converter.GetSingle(dataRowBytes, startIndex);
        startIndex += 4;
        return value;
    }

    /// <summary>
    /// Variable-length, unlike ReadInt32Normal; reading data with the wrong one of the two
    /// misaligns every later read.
    /// </summary>
    public static int ReadInt32(byte[] dataRowBytes, ref int startIndex)
    {
        return Read7BitEncodedInt32(dataRowBytes, ref startIndex);
    }

    /// <summary>
    /// Always four bytes, the size BinaryWriter.Write(int) produces; the ParseData methods shown
    /// read all their integers through this.
    /// </summary>
    public static int ReadInt32Normal(this byte[] dataRowBytes, ref int startIndex)
    {
        int value = Utility.Converter.GetInt32(dataRowBytes, startIndex);
        startIndex += 4;
        return value;
    }
    
    /// <summary>
    /// Fixed eight bytes, the same as ReadInt64Normal.
    /// </summary>
    public static long ReadInt64(byte[] dataRowBytes, ref int startIndex)
    {
        long value = Utility.Converter.GetInt64(dataRowBytes, startIndex);
        startIndex += 8;
        return value;
    }

    public static long ReadInt64Normal(byte[] dataRowBytes, ref int startIndex)
    {
        long value = Utility.Converter.GetInt64(dataRowBytes, startIndex);
        startIndex += 8;
        return value;
    }

    public static short ReadShort(byte[] dataRowBytes, ref int startIndex)
    {
        short value = Utility.Converter.GetInt16(dataRowBytes, startIndex);
        startIndex += 2;
        return value;
    }

    public static byte ReadByte(byte[] dataRowBytes, ref int startIndex)
    {
        byte value = dataRowBytes[startIndex];
        startIndex += 1;
        return value;
    }

    /// <summary>
    /// Advances two bytes, the width of a UTF-16 char.
    /// </summary>
    public static char ReadChar(byte[] dataRowBytes, ref int startIndex)
    {
        char value = Utility.Converter.GetChar(dataRowBytes, startIndex);
        startIndex += 2;
        return value;
    }

    public static double ReadDouble(byte[] dataRowBytes, ref int startIndex)
    {
        double value = Utility.Converter.GetDouble(dataRowBytes, startIndex);
        startIndex += 8;
        return value;
    }
    #endregion

    #region Array Types
    /// <summary>
    /// The count is 7-bit encoded and each element is a four-byte float; a count of 3 consumes 1 +
    /// 12 bytes.
    /// </summary>
    public static float[] ReadSingleArray(byte[] dataRowBytes, ref int startIndex)
    {
        int length = Read7BitEncodedInt32(dataRowBytes, ref startIndex);
        float[] value = new float[length];
        for (int i = 0; i < length; i++)
        {
            value[i] = Utility.Converter.GetSingle(dataRowBytes, startIndex);
            startIndex += 4;
        }

        return value;
    }

    /// <summary>
    /// Both the count and every element are 7-bit encoded, so element widths vary.
    /// </summary>
    public static int[] ReadInt32Array(byte[] dataRowBytes, ref int startIndex)
    {
        int length = Read7BitEncodedInt32(dataRowBytes, ref startIndex);
        int[] value = new int[length];
        for (int i = 0; i < length; i++)
        {
            value[i] = Read7BitEncodedInt32(dataRowBytes, ref startIndex);
        }

        return value;
    }

    /// <summary>
    /// Each string carries its own 7-bit byte length ahead of its bytes.
    /// </summary>
    public static string[] ReadStringArray(byte[] dataRowBytes, ref int startIndex)
    {
        int length = Read7BitEncodedInt32(dataRowBytes, ref startIndex);
        string[] value = new string[length];
        for (int i = 0; i < length; i++)
        {
            int stringLength = Read7BitEncodedInt32(dataRowBytes, ref startIndex);
            value[i] = Utility.Converter.GetString(dataRowBytes, startIndex, stringLength);
            startIndex += stringLength;
        }

        return value;
    }
    #endregion

	#region Unity Types
	/// <summary>
	/// Four bytes in r, g, b, a order.
	/// </summary>
	public static Color32 ReadColor32(byte[] dataRowBytes, ref int startIndex)
	{
        Color32 value = new Color32(dataRowBytes[startIndex], 
                                    dataRowBytes[startIndex + 1],
                                    dataRowBytes[startIndex + 2],
                                    dataRowBytes[startIndex + 3]
                                    );
		startIndex += 4;
        return value;
	}
	#endregion

    #region BinaryReader
    /// <summary>
    /// Builds the DateTime from an Int64 tick count read from the stream.
    /// </summary>
    public static System.DateTime ReadDateTime(this BinaryReader binaryReader)
    {
        return new System.DateTime(binaryReader.ReadInt64());
    }

    /// <summary>
    /// x, y, z and w come from four consecutive floats, 16 bytes in all.
    /// </summary>
    public static UnityEngine.Quaternion ReadQuaternion(byte[] dataRowBytes, ref int startIndex)
    {
        UnityEngine.Quaternion value = new UnityEngine.Quaternion(Utility.Converter.GetSingle(dataRowBytes, startIndex),
                                                                  Utility.Converter.GetSingle(dataRowBytes, startIndex + 4),
                                                                  Utility.Converter.GetSingle(dataRowBytes, startIndex + 8),
                                                                  Utility.Converter.GetSingle(dataRowBytes, startIndex + 12));
        startIndex += 16;
		return value;
    }

    /// <summary>
    /// Four floats, read as x, y, width and height.
    /// </summary>
    public static Rect ReadRect(this BinaryReader binaryReader)
    {
        return new Rect(
            binaryReader.ReadSingle(),
            binaryReader.ReadSingle(),
            binaryReader.ReadSingle(),
            binaryReader.ReadSingle());
    }

    public static Vector2 ReadVector2(byte[] dataRowBytes, ref int startIndex)
    {
        Vector2 value = new Vector2(Utility.Converter.GetSingle(dataRowBytes, startIndex), Utility.Converter.GetSingle(dataRowBytes, startIndex + 4));
        startIndex += 8;
		return value;
    }

    public static Vector3 ReadVector3(byte[] dataRowBytes, ref int startIndex)
    {
        Vector3 value = new Vector3(Utility.Converter.GetSingle(dataRowBytes, startIndex), Utility.Converter.GetSingle(dataRowBytes, startIndex + 4), Utility.Converter.GetSingle(dataRowBytes, startIndex + 8));
        startIndex += 12;
		return value;
    }

    public static Vector4 ReadVector4(byte[] dataRowBytes, ref int startIndex)
    {
        Vector4 value = new Vector4(Utility.Converter.GetSingle(dataRowBytes, startIndex),
                                    Utility.Converter.GetSingle(dataRowBytes, startIndex + 4),
                                    Utility.Converter.GetSingle(dataRowBytes, startIndex + 8),
                                    Utility.Converter.GetSingle(dataRowBytes, startIndex + 12));
        startIndex += 16;
		return value;
    }

    /// <summary>
    /// The 7-bit length prefix counts bytes, not characters.
    /// </summary>
    public static string ReadString(byte[] dataRowBytes, ref int startIndex)
    {
        int length = Read7BitEncodedInt32(dataRowBytes, ref startIndex);
        string value = Utility.Converter.GetString(dataRowBytes, startIndex, length);
        startIndex += length;
        return value;
    }

    /// <summary>
    /// Four-byte length prefix; this is the reader that matches WriteString.
    /// </summary>
    public static string ReadStringNormal(byte[] dataRowBytes, ref int startIndex)
    {
        int length = ReadInt32Normal(dataRowBytes, ref startIndex);
        string value = Utility.Converter.GetString(dataRowBytes, startIndex, length);
        startIndex += length;
        return value;
    }

    /// <summary>
    /// Writes the byte count as a four-byte int, then the bytes, the layout ReadStringNormal
    /// expects.
    /// </summary>
    public static void WriteString(this BinaryWriter bw, string value)
    {
        byte[] stringBytes = Utility.Converter.GetBytes(value);
        bw.Write(stringBytes.Length);
        bw.Write(stringBytes);
    }

    /// <summary>
    /// Little-endian base-128: each byte adds its low 7 bits at the next shift, and a set high bit
    /// means another byte follows. For example, 0xAC 0x02 gives 44, then 2&lt;&lt;7 = 256, for 300.
    /// </summary>
    public static int Read7BitEncodedInt32(byte[] dataRowBytes, ref int startIndex)
    {
        int count = 0;
        int shift = 0;
        byte b;
        do
        {
            // Five bytes reach shift 28; a sixth would need shift 35 and is rejected as malformed.
            if (shift >= 5 * 7)
            {
                throw new Exception("7 bit encoded int is invalid.");
            }

            b = dataRowBytes[startIndex];
            count |= (b & 0x7F) << shift;
            shift += 7;
            startIndex += 1;
        }
        while ((b & 0x80) != 0);
        return count;
    }
    #endregion
}
