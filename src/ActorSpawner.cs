using UnityEngine;

public class ActorSpawner : MonoBehaviour
{
    public int actorId;

    void Start()
    {
        Spawn();
    }

    public void Spawn()
    {
        var obj = Singleton<ActorMgr>.instance.CreateActor(actorId);
        obj.transform.position = transform.position;
        obj.transform.rotation = transform.rotation;
    }
}
