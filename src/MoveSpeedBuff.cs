/// <summary>
/// 表示buff 为增加移动速度
/// </summary>
public class MoveSpeedBuff
{
    
}
