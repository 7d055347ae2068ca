/*
 * Scene references for the ad prompt: cancel button, watch button and text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIMonoADTips : MonoBehaviour
{
    public Button cancleBtn;
    public Button watchBtn;
    public Text label;
}
