/*
 * Extension helpers that convert world positions seen by the game camera into world positions for
 * the UI camera, plus a distance measured on the ground plane.
 */
using UnityEngine;

/// <summary>
/// 插入工具类
/// </summary>
public static class GameUtils
{
    /// <summary>
    /// 从 游戏世界坐标 转Ui世界坐标
    /// </summary>
    public static Vector3 TDWorld2UIWorldPos(this Vector3 _worldPos, Camera worldCam,
        Camera uiCam)
    {
        var _ScreenPos = worldCam.WorldToScreenPoint(_worldPos);
        return uiCam.ScreenToWorldPoint(_ScreenPos);
    }
    
    public static Vector3 TDWorld2UIWorldPos(this Vector3 _worldPos)
    {
        return _worldPos.TDWorld2UIWorldPos(Framework.instance.mainCamera,
            Framework.instance.uiCamera);
    }

    public static bool ScreenPointToWorldPointInRectangle(this Vector3 _worldPos,Camera worldCam, Camera uiCam,out Vector3 worldPoint)
    {
        worldPoint = Vector2.zero;
        var screenPoint = worldCam.WorldToScreenPoint(_worldPos);
        
        var _Ray = uiCam.ScreenPointToRay(screenPoint);
        // The plane faces back along z and passes through z = 100, so the result always lies at
        // that fixed depth in UI space.
        var plane = new Plane(Vector3.back, Vector3.forward * 100f);
        if (plane.Raycast(_Ray, out var _EnterDistance))
        {
            worldPoint = _Ray.GetPoint(_EnterDistance);
            return true;
        }

        return false;
    }
    
    public static float Distance2D(Vector3 p1,Vector3 p2)
    {
        // Height is zeroed, so (0,5,0) to (3,0,4) counts as 5.
        p1.y = 0;
        p2.y = 0;
        return Vector3.Distance(p1, p2);
    }
}
