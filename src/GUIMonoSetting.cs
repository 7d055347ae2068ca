/*
 * Settings window buttons; GUIWndSetting binds each one to an SDK page or to closing.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUIMonoSetting : MonoBehaviour
{
    public GameObject userBtn;   
    public GameObject privacyBtn;   
    public GameObject identifyBtn;  
    public GameObject privacySettingBtn;   
    public GameObject closeBtn;   
}
