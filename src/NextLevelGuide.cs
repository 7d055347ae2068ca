/// <summary>
/// Guides the player to the next-level unlock once they have enough coins. On every coin change, if
/// the unlock object is active and the coins reach the current level's price, the guide aims the
/// arrow at it, places one pointer and shows a tips message. UnInitialize removes the listener and
/// hides everything. Both methods return at once when the level has no unlock object.
/// </summary>
public class NextLevelGuide : Singleton<NextLevelGuide>
{
    /// <summary>
    /// Stays 0 when the current level has no table entry, so any coin change then passes the check.
    /// </summary>
    private int m_NextLevelNeedCoin;
    private bool m_IsGuideShow;
    private int m_PointerId;

    public void Initialize()
    {
        if (GameGlobal.instance.levelMono.unlockNextLevel == null)
            return;

        MsgSend.RegisterMsg(MsgType.OnCoinChange, OnCoinChange);
        if (RefData.LevelTable.ContainsKey(Singleton<PlayerDataManager>.instance.PlayerData.currentLevel))
        {
            var levelData = RefData.LevelTable.LevelsByKey(Singleton<PlayerDataManager>.instance.PlayerData.currentLevel);
            m_NextLevelNeedCoin = levelData.Price;
        }
    }

    public void UnInitialize()
    {
        if (GameGlobal.instance.levelMono.unlockNextLevel == null)
            return;

        MsgSend.UnregisterMsg(MsgType.OnCoinChange, OnCoinChange);
        HideGuide();
        m_IsGuideShow = false;
    }

    private void OnCoinChange()
    {
        var unlockNextLevelGo = GameGlobal.instance.levelMono.unlockNextLevel;

        if (unlockNextLevelGo == null)
            return;

        if (!unlockNextLevelGo.gameObject.activeSelf)
            return;

        // For example, with a price of 100, a change to 120 coins shows the guide. Falling back
        // below 100 does not hide it; only UnInitialize does.
        if (Singleton<PlayerDataManager>.instance.PlayerData.coins >= m_NextLevelNeedCoin)
        {
            ShowGuide();
        }
    }

    private void ShowGuide()
    {
        GameGlobal.instance.guideArrows.Guide(GameGlobal.instance.levelMono.unlockNextLevel.transform.position);
        // The arrow and tips are refreshed on every qualifying coin change, but the pointer is
        // placed only once per showing.
        if (!m_IsGuideShow)
        {
            m_PointerId = Singleton<GuidePointerMgr>.instance.PointAt(GameGlobal.instance.levelMono.unlockNextLevel.transform);
            m_IsGuideShow = true;
        }

        UIBase<GUIMonoGuideTips, GUIWndGuideTips>.instance.Show("可以过关了");
    }

    private void HideGuide()
    {
        // Recycles m_PointerId whether or not ShowGuide ever placed a pointer.
        GameGlobal.instance.guideArrows.StopGuide();
        Singleton<GuidePointerMgr>.instance.Recycle(m_PointerId);
        UIBase<GUIMonoGuideTips, GUIWndGuideTips>.instance.HideWnd();
    }
}
