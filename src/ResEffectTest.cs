/*
 * Test driver for the fly effect. Start points root and target up along their direction from the
 * world origin and initializes the manager. Space launches one effect from root toward target.
 */
using UnityEngine;

public class ResEffectTest : MonoBehaviour
{
    public Transform root;
    public Transform target;
    public int resId = 101;

    private void Start()
    {
        // Normalizing the position gives a unit vector out from the origin, which becomes the
        // local up axis.
        root.up = root.position.normalized;
        target.up = target.position.normalized;

        Singleton<ResEffectMonoMgr>.instance.Initialize();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ResEffectItem effect = Singleton<ResEffectMonoMgr>.instance.CreateEffectMono2Cast(resId, root.position, root.rotation, target.position);
            // PlayCast runs again on the returned item, restarting the flight from its current
            // transform with a new random roll.
            effect?.PlayCast(target.position);
        }
    }
}
