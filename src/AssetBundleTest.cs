/*
 * Initializes the dependency manager and then the asset manager on Start. Each public method loads
 * one character prefab by its resource path and places a copy at the world origin with no
 * rotation.
 */
using UnityEngine;

public class AssetBundleTest : MonoBehaviour
{
	private void Start()
	{
		// The order matters, because a load that misses the cache reads the manifest that this
		// call sets up.
		Singleton<AssetBundleDependentMgr>.instance.Initialize();
		Singleton<AssetBundleMgr>.instance.Initialize();
	}

	public void GenPlayer01()
	{
		Singleton<AssetBundleMgr>.instance.LoadAsset<GameObject>("Build_Res/Actors/Player_01/player", OnLoaded);
	}

	public void GenPlayer02()
	{
		Singleton<AssetBundleMgr>.instance.LoadAsset<GameObject>("Build_Res/Actors/Player_02/Enemy_00", OnLoaded);
	}

	public void GenMoster01()
	{
		Singleton<AssetBundleMgr>.instance.LoadAsset<GameObject>("Build_Res/Actors/Monster_01/Troll", OnLoaded);
	}

	public void GenMoster02()
	{
		Singleton<AssetBundleMgr>.instance.LoadAsset<GameObject>("Build_Res/Actors/Monster_02/LogMonster", OnLoaded);
	}

	public void GenShark()
	{
		Singleton<AssetBundleMgr>.instance.LoadAsset<GameObject>("Build_Res/Actors/Shark/Shark", OnLoaded);
	}

	private void OnLoaded(GameObject prefab)
	{
		UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
	}
}
