/*
 * Shows the ad tips window while the player's collider is inside this trigger and hides it when
 * the player leaves; every other collider is ignored.
 */
using UnityEngine;

public class ADBuffTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
            return;

        UIBase<GUIMonoADTips, GUIWndADTips>.instance.ShowWnd();
    }

    private void OnTriggerExit(Collider other)
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
            return;

        UIBase<GUIMonoADTips, GUIWndADTips>.instance.HideWnd();
    }
}
