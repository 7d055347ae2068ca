/*
 * The loading screen's age button, the age tip panel and the backdrop that closes it.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUIMonoLoading : MonoBehaviour
{
    public GameObject ageBtn;
    public GameObject ageTips;
    public GameObject ageBg;
}
