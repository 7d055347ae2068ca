/*
 * Turns a UI drag into a ground-plane movement direction and an angle, tracking one pointer at a
 * time. OnBeginDrag claims a pointer, records where it started and shows the pad. OnDrag
 * recomputes the direction from that start point, and OnEndDrag releases the pointer and zeroes
 * the vector. Other pointers are ignored while one is held. The scene's instance is published
 * through a static field set in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    [SerializeField]
    private RectTransform bg;
    [SerializeField]
    private RectTransform centerMark;
    [SerializeField]
    private GameObject guide;

    Vector2 m_StartPoint;
    static Joystick s_instance;
    private int m_TouchId = -1;
    public static Joystick instance {
        get { return s_instance; }
    }
    void Awake() {
        s_instance = this;
    }

    bool m_IsNeedMove = false;
    public bool isNeedMove {
        get { return m_IsNeedMove;}
        private set { }
    }

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData) {
        // A drag that begins while another is active is ignored, so the first finger keeps
        // control.
        if (m_IsNeedMove) { return; }
        m_TouchId = eventData.pointerId;

        m_StartPoint = new Vector2(eventData.position.x, eventData.position.y);
        m_IsNeedMove = true;

        bg?.gameObject.SetActive(true);
        centerMark?.gameObject.SetActive(true);

        if (guide.activeSelf) {
            guide.SetActive(false);
        }

        if (bg) {
            bg.position = eventData.pointerCurrentRaycast.worldPosition;
        }
    }

    Vector3 m_InputVector;
    float m_InputAngle;
    void IDragHandler.OnDrag(PointerEventData eventData) {
        if (m_TouchId != eventData.pointerId) return;

        Vector2 direction = (eventData.position - m_StartPoint);
        // SignedAngle from the drag to up gives the angle clockwise from up. Negatives are folded
        // into the 0–360 range: a drag to the right gives 90, a drag to the left gives -90, which
        // becomes 270. An exact 0 becomes 360.
        m_InputAngle = Vector2.SignedAngle(direction, Vector2.up);
        m_InputAngle = m_InputAngle > 0 ? m_InputAngle : 360 + m_InputAngle;

        // Screen x and y map onto world x and z with y zeroed. The result is normalised so only
        // the direction counts.
        m_InputVector.x = direction.x;
        m_InputVector.y = 0;
        m_InputVector.z = direction.y;
        m_InputVector = m_InputVector.normalized;

        if (centerMark) {
            centerMark.position = eventData.pointerCurrentRaycast.worldPosition;
        }
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData) {
        if (m_TouchId != eventData.pointerId) return;

        m_IsNeedMove = false;
        m_InputVector = Vector3.zero;

        bg?.gameObject.SetActive(false);
        centerMark?.gameObject.SetActive(false);
    }

    public Vector3 inputVector { get { return m_InputVector; } }

    public float inputAngle { get { return m_InputAngle; } }

    public bool jump { get; set; }
}
