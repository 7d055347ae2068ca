/*
 * Reports a lock for lockDuration seconds after each Reset, timed against Time.time.
 */
using UnityEngine;
[System.Serializable]
public class TimeLocker
{
    public float lockDuration = 0.5f;
    float time;

    public void Reset() {
        time = Time.time;
    }

    public bool isLock {
        get {
            return Time.time - time < lockDuration;
        }
    }
    
}
