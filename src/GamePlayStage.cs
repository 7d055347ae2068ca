/// <summary>
/// Game stage whose enter and quit hooks add nothing to the base stage.
/// </summary>
public class GamePlayStage : GameStageBase
{
    protected override void OnEnterStage()
    {
    }

    protected override void OnQuitStage()
    {
    }
}
