/*
 * Reads and writes the player's save file in one piece. Save serialises a PlayerData through
 * DataToBytes into memory, passes the bytes through GetSelfXorBytes with a key built from this
 * class's type name, and writes the file. Load reads the whole file, applies the same XOR step and
 * parses the bytes from offset zero. Both directions need the same key.
 */
using System.IO;
using UnityEngine;

public class DefaultPlayerDataHelper : PlayerDataHelperBase
{
    /// <summary>
    /// Built once from the type name, so renaming the class changes the key and earlier files would
    /// no longer decode.
    /// </summary>
    private byte[] m_EncryptBytes;

    public DefaultPlayerDataHelper()
    {
        m_EncryptBytes = Utility.Converter.GetBytes(typeof(DefaultPlayerDataHelper).ToString());
    }

    public override PlayerData Load(string path)
    {
        // An empty path is the only case that returns null; every other failure yields an object.
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("Load Player data path is empty");
            return null;
        }

        // Any exception from here on, such as a missing file or a parse error on malformed data,
        // is logged as a warning and replaced by a fresh PlayerData with default values.
        try
        {
            if (!File.Exists(path))
            {
                throw new System.Exception("Load Player data file is not exist " + path);
            }

            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
                Utility.Encryption.GetSelfXorBytes(bytes, m_EncryptBytes);
                return ParsePlayerData(bytes);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.Message);
            return new PlayerData();
        }
    }

    public override void Save(PlayerData data, string path)
    {
        if (data == null)
        {
            Debug.LogError("SavePlayerdata data is null");
            return;
        }
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("SavePlayerdata path is empty");
            return;
        }

        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(memoryStream, System.Text.Encoding.UTF8))
            {
                data.DataToBytes(bw);

                byte[] bytes = memoryStream.ToArray();
                Utility.Encryption.GetSelfXorBytes(bytes , m_EncryptBytes);
                File.WriteAllBytes(path, bytes);
            }
        }
    }

    private PlayerData ParsePlayerData(byte[] bytes)
    {
        PlayerData playerData = new PlayerData();
        int startIndex = 0;
        playerData.ParseData(bytes , ref startIndex);
        return playerData;
    }

    public override void OnDestory()
    {
        //nop
    }
}
