/*
 * Handles guide steps of the Pointer tool type. Enter reads the step's object paths, finds each
 * object under the level, places a pointer on it, aims the arrow at it and subscribes OnOp to the
 * event that matches the step's PointObjType. OnOp counts events, and when the count reaches the
 * number of paths it unsubscribes from every object and asks GuideController to advance. The
 * controller then calls Exit, which stops the arrow and returns the pointers.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointerGuideDealer : IGuideDealer
{
    public RefData.GuideToolType guideType
    {
        get { return RefData.GuideToolType.Pointer; }
    }

    /// <summary>
    /// Kept so OnOp can reload the same step's paths to unsubscribe.
    /// </summary>
    private int guideId;
    /// <summary>
    /// opNum counts the events received so far; opSum is the number of paths in the step.
    /// </summary>
    private int opNum;
    private int opSum;
    /// <summary>
    /// Ids of the pointers placed by Enter, returned together in Exit.
    /// </summary>
    private List<int> m_PointIds = new List<int>();

    public void Enter(int guideId)
    {
        this.guideId = guideId;
        // An unknown id does nothing, and opNum and opSum keep the values from the previous step.
        if (RefData.GuideTable.ContainsKey(guideId))
        {
            var guideData = RefData.GuideTable.GuidesByKey(guideId);
            for (int i = 0; i < guideData.GuideStepParametersLength; i++)
            {
                var opObjPath = guideData.GuideStepParameters(i);
                // Paths are resolved relative to the level root; a path that does not resolve
                // makes the next line fail on a null Transform.
                var opObjTrans = GameGlobal.instance.levelMono.transform.Find(opObjPath);

                m_PointIds.Add(Singleton<GuidePointerMgr>.instance.PointAt(opObjTrans));
                // The arrow is retargeted on each pass, so with several paths it ends up pointing
                // at the last one.
                GameGlobal.instance.guideArrows.Guide(opObjTrans.position);

                switch (guideData.PointObjType)
                {
                    // None subscribes nothing, so OnOp is never called and the step cannot finish
                    // here.
                    case RefData.PointObjType.None:
                        break;

                    case RefData.PointObjType.UnlockBBQ:
                        opObjTrans.GetComponent<UnlockTrigger>().onUnlock += OnOp;
                        break;
                    case RefData.PointObjType.UnlockFirstTable:
                        opObjTrans.GetComponent<UnlockTrigger>().onUnlock += OnOp;
                        break;

                    case RefData.PointObjType.TakeRawMat:
                        // Raw material, BBQ, dining table and unlock trigger events are raised by
                        // components of the pointed object or, for the parent lookups, one of its
                        // ancestors.
                        opObjTrans.GetComponentInParent<FoodProvider>().onTakeOut += OnOp;
                        break;
                    case RefData.PointObjType.TakeRawMatInBBQ:
                        opObjTrans.GetComponentInParent<BBQ>().onTakeIn += OnOp;
                        break;
                    case RefData.PointObjType.TakeFoodOutBBQ:
                        opObjTrans.GetComponentInParent<BBQ>().onTakeOut += OnOp;
                        break;

                    case RefData.PointObjType.TakeFoodInTable:
                        opObjTrans.GetComponent<DiningTable>().onTakeIn += OnOp;
                        break;
                    case RefData.PointObjType.CollectMoney:
                        opObjTrans.GetComponent<DiningTable>().onCollectMoney += OnOp;
                        break;
                }
            }

            // The counters are set after subscribing. For example, a step with two paths has opSum
            // 2 and needs two events.
            opNum = 0;
            opSum = guideData.GuideStepParametersLength;
        }
    }

    public void Exit()
    {
        GameGlobal.instance.guideArrows.StopGuide();
        m_PointIds.ForEach(Singleton<GuidePointerMgr>.instance.Recycle);
        m_PointIds.Clear();
    }

    private void OnOp()
    {
        // Every event counts, whichever object raised it. If one object of a two-path step fires
        // twice, the step completes.
        opNum++;
        if (opNum == opSum)
        {
            if (RefData.GuideTable.ContainsKey(guideId))
            {
                var guideData = RefData.GuideTable.GuidesByKey(guideId);
                for (int i = 0; i < guideData.GuideStepParametersLength; i++)
                {
                    var opObjPath = guideData.GuideStepParameters(i);
                    var opObjTrans = GameGlobal.instance.levelMono.transform.Find(opObjPath);

                    switch (guideData.PointObjType)
                    {
                        case RefData.PointObjType.None:
                            break;

                        case RefData.PointObjType.UnlockBBQ:
                            // Unsubscribing mirrors the switch in Enter and must stay in step with
                            // it, or handlers stay attached after the step ends.
                            opObjTrans.GetComponent<UnlockTrigger>().onUnlock -= OnOp;
                            break;
                        case RefData.PointObjType.UnlockFirstTable:
                            opObjTrans.GetComponent<UnlockTrigger>().onUnlock -= OnOp;
                            break;

                        case RefData.PointObjType.TakeRawMat:
                            opObjTrans.GetComponentInParent<FoodProvider>().onTakeOut -= OnOp;
                            break;
                        case RefData.PointObjType.TakeRawMatInBBQ:
                            opObjTrans.GetComponentInParent<BBQ>().onTakeIn -= OnOp;
                            break;
                        case RefData.PointObjType.TakeFoodOutBBQ:
                            opObjTrans.GetComponentInParent<BBQ>().onTakeOut -= OnOp;
                            break;

                        case RefData.PointObjType.TakeFoodInTable:
                            opObjTrans.GetComponent<DiningTable>().onTakeIn -= OnOp;
                            break;
                        case RefData.PointObjType.CollectMoney:
                            opObjTrans.GetComponent<DiningTable>().onCollectMoney -= OnOp;
                            break;
                    }
                }
            }

            // This leads to Exit on this dealer and then Enter on the next step's dealer, all
            // inside the event that fired.
            Singleton<GuideController>.instance.ExcuteNextStep();
        }
    }
}
