/*
 * Spawns the configured actor at this object's position and rotation when the component starts.
 */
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
        var actor = Singleton<ActorMgr>.instance.CreateActor(actorId);
        actor.transform.position = transform.position;
        actor.transform.rotation = transform.rotation;
    }
}
