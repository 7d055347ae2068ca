/*
 * Tip text and the seconds GUIWndGuideTips waits before hiding it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIMonoGuideTips : MonoBehaviour
{
    public Text desLabel;
    public float delay = 3;
}
