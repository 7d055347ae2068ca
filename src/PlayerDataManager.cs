/*
 * Owns the live PlayerData. Initialize builds the save path under Application.persistentDataPath,
 * creates the storage helper from its type name and loads the data. Update then adds the elapsed
 * time each frame and saves through the helper once the interval is reached.
 */
using System.IO;
using UnityEngine;

public sealed class PlayerDataManager : Singleton<PlayerDataManager>
{
    [SerializeField]
    private string m_PlayerDataHelperTypeName = "DefaultPlayerDataHelper";
    [SerializeField]
    private float m_SaveDataInterval = 10.0f;

    private float m_SaveDataTimer = 0f;
    [SerializeField]private PlayerDataHelperBase m_CustomPlayerDataHelper;
    
    private string m_PlayerDataPath;

    public PlayerData PlayerData { get; private set; }
    
    public void Initialize()
    {
        m_PlayerDataPath = Path.Combine(Application.persistentDataPath, "PlayerData");
        
        CreatePlayerDataHelper();

        PlayerData = LoadData();
        m_SaveDataTimer = 0.0f;
    }

    public void CreatePlayerDataHelper()
    {
        PlayerDataHelperBase new_PlayerDataHelper = Utility.Types.CreateHelperOnlyScript<PlayerDataHelperBase>(m_PlayerDataHelperTypeName, m_CustomPlayerDataHelper);
        
        // On failure the previous helper, possibly one set through the serialized field, is kept.
        if(new_PlayerDataHelper == null)
        {
            Debug.LogError("Can not create player data helper");
            return;
        }
        
        m_CustomPlayerDataHelper = new_PlayerDataHelper;
    }

    public void Update(float elapsedTime, float realElapsedTime)
    {
        SaveData(elapsedTime);
    }

    public PlayerData LoadData()
    {
        // Without a helper this returns null, so Initialize leaves PlayerData null.
        if (null == m_CustomPlayerDataHelper)
        {
            Debug.LogError("PlayerDataHelper is empty");
            return null;
        }
        
        return m_CustomPlayerDataHelper.Load(m_PlayerDataPath);
    }

    private void SaveData(float elapsedTime)
    {
        m_SaveDataTimer += elapsedTime;
        // The default interval is 10 seconds; SavePlayerData resets the timer, so a manual save
        // also restarts the countdown.
        if (m_SaveDataTimer >= m_SaveDataInterval)
        {
            SavePlayerData();
        }
    }

    public void SavePlayerData()
    {
        // The timer resets even when there is no helper, so the next attempt waits a full
        // interval.
        m_SaveDataTimer = 0f;

        if (m_CustomPlayerDataHelper != null)
        {
            m_CustomPlayerDataHelper.Save(PlayerData, m_PlayerDataPath);
        }
    }

    private void OnDestroy()
    {
        if (m_CustomPlayerDataHelper != null)
        {
            m_CustomPlayerDataHelper.OnDestory();
        }
    }
}
