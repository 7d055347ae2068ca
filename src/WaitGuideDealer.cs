/*
 * Handles guide steps of the Wait tool type. No pointer or arrow is shown; for a WaitCustomerEat
 * step it subscribes OnOp to each listed dining table's onEatEnough event. The first such event
 * unsubscribes from every table and advances the guide.
 */
using UnityEngine;

public class WaitGuideDealer : IGuideDealer
{
    public RefData.GuideToolType guideType
    {
        get { return RefData.GuideToolType.Wait; }
    }

    /// <summary>
    /// Kept so OnOp can reload the same step's paths to unsubscribe.
    /// </summary>
    private int guideId;
    public void Enter(int guideId)
    {
        this.guideId = guideId;
        if (RefData.GuideTable.ContainsKey(guideId))
        {
            var guideData = RefData.GuideTable.GuidesByKey(guideId);
            for (int i = 0; i < guideData.GuideStepParametersLength; i++)
            {
                var opObjPath = guideData.GuideStepParameters(i);
                var opObjTrans = GameGlobal.instance.levelMono.transform.Find(opObjPath);

                // Any other PointObjType subscribes nothing, so such a step never advances through
                // this dealer.
                switch (guideData.PointObjType)
                {
                    case RefData.PointObjType.WaitCustomerEat:
                        opObjTrans.GetComponent<DiningTable>().onEatEnough += OnOp;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Has nothing to undo, since Enter places no pointers and OnOp has already unsubscribed.
    /// </summary>
    public void Exit()
    {

    }

    private void OnOp()
    {
        // There is no counter, so the first table whose customer has eaten enough completes the
        // step, even when several tables are listed.
        if (RefData.GuideTable.ContainsKey(guideId))
        {
            var guideData = RefData.GuideTable.GuidesByKey(guideId);
            for (int i = 0; i < guideData.GuideStepParametersLength; i++)
            {
                var opObjPath = guideData.GuideStepParameters(i);
                var opObjTrans = GameGlobal.instance.levelMono.transform.Find(opObjPath);

                switch (guideData.PointObjType)
                {
                    case RefData.PointObjType.WaitCustomerEat:
                        opObjTrans.GetComponent<DiningTable>().onEatEnough -= OnOp;
                        break;
                }
            }
        }

        // The controller calls the empty Exit and then enters the next step.
        Singleton<GuideController>.instance.ExcuteNextStep();
    }
}
