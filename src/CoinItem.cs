/*
 * Wraps one pooled coin and runs its pickup effect. PlayPhysicsEffect gives the coin an explosion
 * impulse, registers it with CoinMgr and starts state 1. CoinMgr then calls Update every frame.
 * State 1 waits for the configured explosion time. State 2 flies the coin to the player, recycles
 * it and reports completion so the manager drops it.
 */
using UnityEngine;

public class CoinItem
{
    public GameObject gameObject { get; set; }
    public Transform transform { get; set; }
    public Rigidbody rigidbody;

    /// <summary>
    /// Shared by both states; each state change subtracts the finished phase's length, so the
    /// leftover time carries into the next phase.
    /// </summary>
    private float timer;
    private float flyDuration;
    private Vector3 startFlyPos;
    /// <summary>
    /// 0 means idle (Update does nothing), 1 means waiting after the explosion, and 2 means flying
    /// to the player.
    /// </summary>
    private int state;
    public CoinItem(GameObject gameGo)
    {
        gameObject = gameGo;
        transform = gameGo.transform;
        // The coin prefab needs a Rigidbody; PlayPhysicsEffect and CoinMgr.Create use it directly.
        rigidbody = gameObject.GetComponent<Rigidbody>();
    }

    public void PlayPhysicsEffect(Vector3 explosionPosition, float radius)
    {
        rigidbody.AddExplosionForce(GameDisplayParams.instance.coinPhysics.force, explosionPosition,
            radius, GameDisplayParams.instance.coinPhysics.upForce, ForceMode.Impulse);
        // Registering with the manager is what makes Update run; the manager may start listening
        // for update messages here.
        Singleton<CoinMgr>.instance.AddPlay(this);
        timer = 0;
        state = 1;
    }

    public void Recycle()
    {
        Singleton<CoinMgr>.instance.Recycle(this);
    }

    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Returns true only on the frame the flight finishes and the coin has already been recycled.
    /// </summary>
    internal bool Update()
    {
        timer += Time.deltaTime;
        switch (state)
        {
            case 1:
                float waitDuration = GameDisplayParams.instance.coinPhysics.explosionDuration;
                if (timer > waitDuration)
                {
                    timer -= waitDuration;
                    // Falls back to the world origin when no GameGlobal instance exists.
                    Vector3 endPos = MonoSingleton<GameGlobal>.instance
                        ? MonoSingleton<GameGlobal>.instance.player.transform.position
                        : Vector3.zero;
                    float length = Vector3.Distance(transform.position, endPos);
                    // Flight time is distance over speed. For example, 10 units at a flySpeed of
                    // 20 gives 0.5 s, and 40 units gives 2 s, which the next line cuts to 1 s.
                    flyDuration = length / GameDisplayParams.instance.coinPhysics.flySpeed;
                    //显示上比较突兀
                    flyDuration = Mathf.Min(flyDuration, 1f);
                    startFlyPos = transform.position;

                    state = 2;
                }
                break;
            case 2:
                Vector3 playerPos = MonoSingleton<GameGlobal>.instance
                                        ? MonoSingleton<GameGlobal>.instance.player.transform.position
                                        : Vector3.zero;
                // The player position is read again every frame, so the coin follows a moving
                // player. Lerp clamps the fraction at 1, so the coin never overshoots.
                transform.position = Vector3.Lerp(startFlyPos, playerPos, timer / flyDuration);
                // Recycle runs before returning true, so the manager only needs to remove the item
                // from its playing list.
                if (timer > flyDuration)
                {
                    Recycle();
                    return true;
                }
                break;
            default:
                break;
        }
        return false;
    }
}
