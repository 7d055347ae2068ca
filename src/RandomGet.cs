/// <summary>
/// 随机一个不重合的数字
/// </summary>
public class RandomGet
{
    /// <summary>
    /// 当前范围数量
    /// </summary>
    private static int range;
    
    /// <summary>
    /// 随机取出一个不重复的元素
    /// </summary>
    /// <param name="array"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T Get<T>(T[] array) where T:class
    {
        if (array == null)
        {
            return null;
        }

        if (range == 0 || range > array.Length)
        {
            range = array.Length;
        }
        var index = UnityEngine.Random.Range(0,range);
        
        var tTemp = array[range - 1];
        array[range - 1] = array[index];
        array[index] = tTemp;
        return array[--range];
    }
}
