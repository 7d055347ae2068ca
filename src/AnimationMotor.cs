/*
 * Switches an Animator between bool parameters, turning the previously chosen one off before
 * turning the new one on.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationMotor : MonoBehaviour
{
    [SerializeField] Animator m_Animator;
    [SerializeField,Label] int m_State;

    public readonly int idle = Animator.StringToHash("canIdle");
    public readonly int run = Animator.StringToHash("canRun");
    public readonly int eat = Animator.StringToHash("canEat");
    public readonly int bbq = Animator.StringToHash("canBBQ");

    public void PlayAnimation(int anim)
    {
        // A state of zero counts as none set, so the first call clears nothing.
        if (m_State != 0)
        {
            m_Animator?.SetBool(m_State, false);
        }
        m_State = anim;
        m_Animator?.SetBool(anim, true);
    }
}
