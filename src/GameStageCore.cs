/*
 * Holds the single current game stage. Setting a new stage records it and then tells the previous
 * stage to quit, and QuitCurGameStage sets no stage, which quits the current one.
 */
using UnityEngine;

public class GameStageCore
{
    private static GameStageCore m_Instance = new GameStageCore();
    public static GameStageCore instance
    {
        get
        {
            if(m_Instance == null)
            {
                m_Instance = new GameStageCore();
            }
            return m_Instance;
        }
    }
    protected GameStageCore()
    {
        m_CurGameStage = null;
       
    }

    private GameStageBase m_CurGameStage;
    public GameStageBase curGameStage
    {
        get
        {
            return m_CurGameStage;
        }
    }

    public void QuitCurGameStage()
    {
        SetCurGameStage(null);
    }

    internal protected void SetCurGameStage(GameStageBase _gameStage)
    {
        // Setting the same stage does nothing, so re-entering the current stage never quits it.
        if (m_CurGameStage == _gameStage)
        {
            return;
        }
        var lastStage = m_CurGameStage;
        // The new stage is stored before the old one quits, so the old stage's quit callbacks
        // already see curGameStage as the new stage or null.
        m_CurGameStage = _gameStage;

        if (_gameStage != null)
        {
            Debug.LogFormat("<color=green>{0} Enter!</color>", _gameStage.GetType().Name);
        }
        if (lastStage != null)
        {
            lastStage.QuitStage();
            Debug.LogFormat("<color=red>{0} Exit!</color>", lastStage.GetType().Name);
        }
    }
}
