/*
 * Turns pointer drags on a UI element into a rotating wheel and a virtual input axis. Each drag
 * adds the signed angle between successive pointer directions from the wheel centre, clamped to
 * plus or minus m_MaxSteerAngle. After release, Update turns the wheel back toward zero at
 * m_BackSpeed degrees per second. The axis is registered in OnEnable, unregistered in OnDisable,
 * and fed the negated angle fraction each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CnControls;

public class SteeringWheel : MonoBehaviour, IPointerUpHandler, IDragHandler, IPointerDownHandler
{
    [SerializeField]
    [Range(0f,360f)]
    private float m_MaxSteerAngle = 180f;
    [SerializeField]
    private float m_BackSpeed = 720f;

    public string axisName = "Vertical";

    private Vector2 savePosition;

    private Vector2 newDir;
    private Vector2 oldDir;

    public float zAngle;
    public float dir;

    private bool isDraging;

    private VirtualAxis valueAxis;

    // Use this for initialization
    void Start()
    {
        savePosition = transform.position;
    }

    private void OnEnable()
    {
        valueAxis = valueAxis ?? new VirtualAxis(axisName);
        CnInputManager.RegisterVirtualAxis(valueAxis);
    }

    private void Update()
    {
        if(!isDraging)
        {
            zAngle = Mathf.MoveTowards(zAngle, 0f, m_BackSpeed * Time.deltaTime);
        }
        transform.eulerAngles = new Vector3(0f, 0f, zAngle);

        // dir ranges from -1 to 1: with a maximum of 180 and zAngle at 90, dir is 0.5 and the axis
        // reads -0.5.
        dir = zAngle / m_MaxSteerAngle;

        valueAxis.Value = -dir;
    }

    public void OnDrag(PointerEventData data)
    {
        savePosition = transform.position;
        
        newDir = (data.position - savePosition).normalized;
        zAngle -= GetAngleDir(newDir,oldDir);

        if (zAngle > m_MaxSteerAngle)
            zAngle = m_MaxSteerAngle;

        if (zAngle < -m_MaxSteerAngle)
            zAngle = -m_MaxSteerAngle;

        oldDir = newDir;
    }

    public void OnPointerUp(PointerEventData data)
    {
        isDraging = false;
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Sets the starting direction at press time, so the first drag measures from the press
        // point rather than from a stale direction.
        oldDir = (data.position - savePosition).normalized;
        isDraging = true;
    }

    private float GetAngleDir(Vector2 p0, Vector2 p1)
    {
        // The sign of the 2D cross product gives the turn direction. The result is positive when
        // the pointer moved clockwise, so subtracting it turns the wheel the same way.
        return p0.x * p1.y - p0.y * p1.x >= 0 ? Vector2.Angle(p0, p1) : -Vector2.Angle(p0, p1);
    }

    private void OnDisable()
    {
        CnInputManager.UnregisterVirtualAxis(valueAxis);
    }
}
