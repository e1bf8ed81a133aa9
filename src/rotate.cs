/*
 * Rotates this transform while the left mouse button is dragged, keeping pitch within -20 to 20
 * degrees and yaw within -45 to 45. The right and middle buttons set their flags while held, but
 * those flags drive no movement.
 */
using UnityEngine;

public class rotate : MonoBehaviour {
    public Camera MainCamera;

    public float turnSpeed = 4.0f;
    public float panSpeed = 4.0f;
    public float zoomSpeed = 4.0f;

    private Vector3 mouseOrigin;
    private bool isPanning;
    private bool isRotating;
    private bool isZooming;
    
    private bool rotationLimit;
    private float rotationY;
    private float rotationX;
    // Use this for initialization
    void Start()
    {
        // Euler angles come back as 0 to 360. Pitch above 20 and yaw above 180 are shifted down so
        // that 350 becomes -10 and the clamps work.
        rotationX = transform.localEulerAngles.x;
        if (rotationX > 20)
        {
            rotationX = rotationX - 360;
        }

        rotationY = transform.localEulerAngles.y;
        if (rotationY > 180)
        {
            rotationY = rotationY - 360;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseOrigin = Input.mousePosition;
            isRotating = true;
           
            // The angles are re-read on each press, mapped the same way as in Start, so a drag
            // starts from the transform's current orientation.
            rotationX = transform.localEulerAngles.x;
            if (rotationX > 20)
            {
                rotationX = rotationX - 360;
            }

            rotationY = transform.localEulerAngles.y;
            if (rotationY > 180)
            {
                rotationY = rotationY - 360;
            }
        }

        if (Input.GetMouseButtonDown(1))
        {
            mouseOrigin = Input.mousePosition;
            isPanning = true;
        }

        if (Input.GetMouseButtonDown(2))
        {
            mouseOrigin = Input.mousePosition;
            isZooming = true;
        }

        // Disable movements on button release
        if (!Input.GetMouseButton(0)) isRotating = false;
        if (!Input.GetMouseButton(1)) isPanning = false;
        if (!Input.GetMouseButton(2)) isZooming = false;

        // Rotate camera along X and Y axis
        if (isRotating)
        {
            // The offset is measured from the press point, not from the last frame, so holding the
            // mouse still away from that point keeps the view turning. For example, a drag of a
            // tenth of the screen width with turnSpeed 4 adds 0.4 degrees of yaw every frame.
            Vector3 pos = MainCamera.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);
			rotationY += pos.x * turnSpeed;
            rotationY = Mathf.Clamp(rotationY, -45, 45);
            
            // Negated so that dragging upward lowers the pitch value, which tilts the view up.
            rotationX += -pos.y * turnSpeed;
            rotationX = Mathf.Clamp(rotationX, -20, 20);
			
			// Roll is kept unchanged.
			transform.localEulerAngles = new Vector3(rotationX, rotationY, transform.localEulerAngles.z);
        }

        if (isPanning)
        {
        }

        if (isZooming)
        {
        }
    }
}
