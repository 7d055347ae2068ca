/*
 * Inspector-filled list pairing each UI layer with its Canvas.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour
{
    public CanvasInfo[] canvasInfos;
}

[System.Serializable]
public class CanvasInfo
{
    public UILayer uiLayer;
    public Canvas canvas;
}
