using UnityEngine;

public class TaskController : MonoBehaviour
{
    private void Update()
    {
        TaskMgr.instance.Update();
    }
}
