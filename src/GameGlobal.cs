/*
 * Holds scene-wide references such as the player, the camera, the guide arrows and the current
 * level, and answers whether an object is the player. EnterLevel shows a transition, tears down
 * any loaded level, then instantiates and runs the new level from the level table. It sends
 * analytics events: one with the time spent in the previous level, sent only on re-entry, and one
 * with the current coins, sent on every entry.
 */
using System;
using UnityEngine;

public class GameGlobal : MonoSingleton<GameGlobal>
{
    public PlayerController player;
    public CameraController cameraCtrl;
    public GuideArrows guideArrows;
    [HideInInspector]
    public LevelMono levelMono;

    /// <summary>
    /// Assigns the static instance directly; IsPlayer and the other singletons need it set before
    /// use.
    /// </summary>
    public void BecomeSingleton()
    {
        s_Instance = this;
    }

    public static bool IsPlayer(GameObject go)
    {
        // Needs the instance and its player to be assigned, or this comparison fails on a null
        // reference.
        return go == s_Instance.player.gameObject;
    }

    public void EnterLevel(int id)
    {
        // On the first entry only the start time is recorded; on a re-entry it is kept until the
        // report below has used it.
        bool isReEnter = levelMono != null;

        if (!isReEnter)
        {
            EventInfoRecorder.enterLevelTime = DateTime.Now;
        }

        GUITransition.showWnd();

        // The old level exits and OnLevelExit is broadcast before it is destroyed, so listeners
        // still see the old level during the broadcast.
        if (levelMono != null)
        {
            levelMono.Exit();
            MsgSend.Broadcast(MsgType.OnLevelExit);
            Destroy(levelMono.gameObject);
        }

        if (RefData.LevelTable.ContainsKey(id))
        {
            var levelData = RefData.LevelTable.LevelsByKey(id);

            var goLevel = Instantiate(ResourcesMgr.Load<GameObject>(levelData.LevelModel));
            levelMono = goLevel.GetComponent<LevelMono>();

            levelMono.Initialize();
            levelMono.Run();

            // Once the tutorial is finished the guide arrows are hidden for every new level.
            if (Singleton<GuideController>.instance.IsCompleted() && guideArrows != null)
                guideArrows.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", id);
        }

        GUITransition.hideWnd();

        // The report covers the level just left. For example, entering id 3 reports sceneid 2 with
        // the time since the last recorded entry, then restarts that clock.
        if (isReEnter)
        {
            int realLevelId = id - 1;
            var dicParams = DictionaryPool<string, object>.Get();
            dicParams.Add("sceneid", realLevelId);
            dicParams.Add("sceneresult", string.Format("start:{0} over:{1}", EventInfoRecorder.enterLevelTime, DateTime.Now));
            dicParams.Add("costtime", (DateTime.Now - EventInfoRecorder.enterLevelTime).TotalSeconds);
            ThirdPartSdkMgr.EReport("ohayoo_game_scenemap", dicParams);
            DictionaryPool<string, object>.Release(dicParams);

            EventInfoRecorder.enterLevelTime = DateTime.Now;
        }

        var dicParamsBuff = DictionaryPool<string, object>.Get();
        dicParamsBuff.Add("gold", Singleton<PlayerDataManager>.instance.PlayerData.coins);
        ThirdPartSdkMgr.EReport("ohayoo_game_bufflevelup", dicParamsBuff);
        DictionaryPool<string, object>.Release(dicParamsBuff);
    }
}
