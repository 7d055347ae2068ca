public interface IGuideDealer
{
    RefData.GuideToolType guideType { get; }

    void Enter(int guideId);

    void Exit();
}
