/*
 * Test driver for the coin system. Start initializes CoinMgr. Space creates a group of 20 coins at
 * this object's position and stores its id. Return explodes every stored group from the same
 * position and then clears the ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinTest : MonoBehaviour
{

    private void Start()
    {
        Singleton<CoinMgr>.instance.Initialize();
    }

    List<int> ids = new List<int>();
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ids.Add(Singleton<CoinMgr>.instance.Create(transform.position, 20));
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            for (int i = 0; i < ids.Count; i++)
            {
                Singleton<CoinMgr>.instance.Explosion(ids[i], transform.position, 20f);
            }
            // Clearing the ids ensures each group is exploded only once; a second Explosion on the
            // same id would throw.
            ids.Clear();
        }
        // Also steps the manager from this behaviour every frame.
        Singleton<CoinMgr>.instance.Update();
    }
}
