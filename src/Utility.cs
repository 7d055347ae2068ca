/*
 * Helpers of the save file: UTF-8 strings and little-endian readers matching BinaryWriter,
 * in-place XOR with a repeating key, and creating a helper by its type name.
 */
using System;
using System.Buffers.Binary;
using System.Text;

public static class Utility
{
    public static class Converter
    {
        public static byte[] GetBytes(string value)
        {
            return Encoding.UTF8.GetBytes(value);
        }

        public static string GetString(byte[] value, int startIndex, int length)
        {
            return Encoding.UTF8.GetString(value, startIndex, length);
        }

        public static bool GetBoolean(byte[] value, int startIndex)
        {
            return value[startIndex] != 0;
        }

        public static char GetChar(byte[] value, int startIndex)
        {
            return (char)BinaryPrimitives.ReadUInt16LittleEndian(value.AsSpan(startIndex));
        }

        public static short GetInt16(byte[] value, int startIndex)
        {
            return BinaryPrimitives.ReadInt16LittleEndian(value.AsSpan(startIndex));
        }

        public static int GetInt32(byte[] value, int startIndex)
        {
            return BinaryPrimitives.ReadInt32LittleEndian(value.AsSpan(startIndex));
        }

        public static long GetInt64(byte[] value, int startIndex)
        {
            return BinaryPrimitives.ReadInt64LittleEndian(value.AsSpan(startIndex));
        }

        public static float GetSingle(byte[] value, int startIndex)
        {
            return BinaryPrimitives.ReadSingleLittleEndian(value.AsSpan(startIndex));
        }

        public static double GetDouble(byte[] value, int startIndex)
        {
            return BinaryPrimitives.ReadDoubleLittleEndian(value.AsSpan(startIndex));
        }
    }

    public static class Encryption
    {
        public static byte[] GetSelfXorBytes(byte[] bytes, byte[] code)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= code[i % code.Length];
            }
            return bytes;
        }
    }

    public static class Types
    {
        public static T CreateHelperOnlyScript<T>(string helperTypeName, T customHelper) where T : class
        {
            Type type = string.IsNullOrEmpty(helperTypeName) ? null : typeof(Utility).Assembly.GetType(helperTypeName);
            if (type == null)
            {
                return customHelper;
            }
            return Activator.CreateInstance(type) as T ?? customHelper;
        }
    }
}
