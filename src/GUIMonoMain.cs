/*
 * Main screen references: coin label, pick list, guide overlay, settings button, and the buff
 * panel with its time label.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIMonoMain : MonoBehaviour
{
    public Text coinLabel;
    //选择区域
    public GUISubMonoPick pick;
    public GameObject guideGo;
    public GameObject settingBtn;
    public GameObject buffGo;
    public Text buffDurationLabel;
}
