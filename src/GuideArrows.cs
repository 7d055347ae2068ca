/*
 * Guidance arrow that follows the player each frame at the player's guideArrowOffset and turns to
 * face a target set by Guide. Whether the object is active is the only record of whether guiding
 * is on.
 */
using UnityEngine;

public class GuideArrows : MonoBehaviour
{
    [SerializeField]
    private PlayerController player;

    private Vector3 m_TargetPostion;

    public void Guide(Vector3 targetPos)
    {
        m_TargetPostion = targetPos;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public void GuideUpdate()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // The target's height is flattened to the arrow's own height, so LookAt only turns the
        // arrow about the vertical axis.
        m_TargetPostion.y = transform.position.y;
        transform.LookAt(m_TargetPostion, Vector3.up);
        // The rotation above uses the position from before this move, so the facing lags one frame
        // behind the player.
        transform.position = player.transform.position + player.guideArrowOffset;
    }

    public void StopGuide()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        GuideUpdate();

    }
}
