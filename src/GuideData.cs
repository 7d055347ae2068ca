/*
 * Stores the tutorial step reached, -1 before any step, saved as one four-byte integer.
 */
using System.IO;

public class GuideData
{
    // 当前进行到哪一步
    public int currentGuideStep;

    public GuideData()
    {
        currentGuideStep = -1;
    }

    public void ParseData(byte[] dataRowBytes, ref int startIndex)
    {
        currentGuideStep = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
    }

    public void DataToBytes(BinaryWriter bw)
    {
        bw.Write(currentGuideStep);
    }
}
