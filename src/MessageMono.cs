/*
 * Persists across scene loads and each frame broadcasts MsgType.Update during Update, then
 * MsgType.LateUpdate during LateUpdate.
 */
using UnityEngine;

public class MessageMono : MonoBehaviour
{
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void Update()
	{
		MsgSend.Broadcast(MsgType.Update);
	}

	private void LateUpdate()
	{
		MsgSend.Broadcast(MsgType.LateUpdate);
	}
}
