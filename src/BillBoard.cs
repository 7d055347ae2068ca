using UnityEngine;

public class BillBoard : MonoBehaviour
{
    public Vector3 euler;

    void Update()
    {
        transform.eulerAngles = euler;
    }
}
