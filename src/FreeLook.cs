/*
 * Turns the main camera from mouse drags and arrow keys, single-touch drags, or the gyroscope,
 * chosen by inputMode, which Start sets to 0. Modes below 2 accumulate yaw and pitch in rotX and
 * rotY, which Update then applies with a pitch clamp and roll removal. Start also records the
 * time, so the panel hides after delay seconds, when GlowAfter calls the play script's Enhance.
 */
using System.Collections;
using UnityEngine;

public class FreeLook : MonoBehaviour
{
    float speed = 10f;
    public float start;
    public float delay = 24f;
    public float deadzone = 0.1f;
    public float clampAngle = 80f;
    /// <summary>
    /// Divides the touch-drag speed in mode 1.
    /// </summary>
    float halfSpeed = 10f;
    Vector2 dragStart = Vector2.zero;
    public PlayScript plsc;

    Quaternion offset = Quaternion.identity;
    int inputMode;

    float rotY;
    float rotX;
    bool leftKey, rightKey, upKey, downKey, dragging, moved;

    private Vector3 smoothedAcceleration;
    float smoothingFactor = 0.1f;
    float zValueMinMax = 5f;
    float zValue;

    // Values for the low-pass filter
    public float AccelerometerUpdateInterval = 0.01f;  // 100 Hz = 1/100.f
    public float LowPassKernelWidthInSeconds = 0.001f;
    private Vector3 accelometerSmoothValue = Vector3.zero;
    public Vector3 lowPassValue = Vector3.zero;

    Vector3 dragOrigin;
    Vector3 cameraDragOrigin;
    Vector3 currentPosition;
    Vector3 lastMousePosition;
    public float panSpeed = 20f;
    public float scrollSpeed = 20f;
    public float minX, maxX, minY = 5f, maxY = 30f;
    Vector3 touchStart;

    public GameObject panel;

    // Start is called before the first frame update
    void Start()
    {
        start = Time.time;

        inputMode = 0;
        StartCoroutine(GlowAfter(delay));
    }

    /// <summary>
    /// Turns the gyroscope off for 0.1 seconds, then enables it and the compass and locks the
    /// screen to landscape-left.
    /// </summary>
    IEnumerator ForceOn()
    {
        Input.gyro.enabled = false;
        yield return new WaitForSeconds(0.1f);

        Input.gyro.enabled = true;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Input.compass.enabled = true;
    }

    IEnumerator GlowAfter(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        plsc.Enhance();
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        //Check gyro motion or touch/mouse drag

        if (inputMode == 2) GyroModifyCamera();
        else if(inputMode == 1)
        {
            //this is based on drag position and does not work great
            Touch ct = Input.GetTouch(0);

            if (ct.phase == TouchPhase.Moved)
            {
                // Offset from the touch start as a fraction of the screen. Only moves past
                // deadzone rotate; 0.1 means a tenth of the screen.
                Vector2 deltaP = new Vector2(ct.position.x, ct.position.y) - dragStart;
                float deltaX = deltaP.x / Camera.main.scaledPixelWidth;
                float deltaY = deltaP.y / Camera.main.scaledPixelHeight;
                if (Mathf.Abs(deltaX) > deadzone)
                {
                    // Holding a drag keeps rotating every frame by an amount set by the offset,
                    // not by finger speed.
                    rotX = (-deltaX / Time.deltaTime) / halfSpeed;
                }
                if (Mathf.Abs(deltaY) > deadzone)
                {
                    rotY = (deltaY / Time.deltaTime) / halfSpeed;
                }
            }
            if (ct.phase == TouchPhase.Began)
            {
                rotX = 0;
                rotY = 0;
                dragStart = ct.position;
            }
            if (ct.phase == TouchPhase.Ended || ct.phase == TouchPhase.Canceled)
            {
                dragStart = Vector2.zero;
                rotX = 0;
                rotY = 0;
            }
        }
        else
        {
            //mouse drag mode
            float deltaX = Input.GetAxis("Mouse X") / Camera.main.scaledPixelWidth;
            float deltaY = Input.GetAxis("Mouse Y") / Camera.main.scaledPixelHeight;

            if (Input.GetMouseButtonUp(0))
            {
                Debug.Log("going up");
                dragging = false;
                dragStart = Vector2.zero;
                rotX = 0;
                rotY = 0;
            }
            else if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("clicking");
                rotX = 0;
                rotY = 0;
                // Stores the delta seen on press; rotation uses movement relative to it.
                dragStart = new Vector2(deltaX, deltaY);
                dragging = true;
            }

            if (dragging)
            {
                rotX = -speed * (deltaX - dragStart.x) / Time.deltaTime;
                rotY = speed * (deltaY - dragStart.y) / Time.deltaTime;

                // When the delta matches the stored one, for example when the pointer has stopped,
                // rotation ends and the reference drops to 0, so later moves count in full.
                if (deltaX == dragStart.x)
                {
                    rotX = 0;
                    dragStart.x = 0;
                }

                if (deltaY == dragStart.y)
                {
                    rotY = 0;
                    dragStart.y = 0;
                }
            }

            // The else-if chains handle one horizontal and one vertical key event per frame;
            // releasing a key zeroes its axis.
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                leftKey = true;
            }
            else if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                leftKey = false;
                rotX = 0;
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                rightKey = true;
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                rightKey = false;
                rotX = 0;
            }

            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                upKey = true;
            }
            else if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                upKey = false;
                rotY = 0;
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {

                downKey = true;
            }
            else if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                downKey = false;
                rotY = 0;
            }

            // Held keys overwrite any drag rotation. With speed 10 at 60 frames per second, each
            // frame turns about 0.17 degrees.
            if (leftKey)
            {
                rotX = -speed * Time.deltaTime;
            }
            else if (rightKey)
            {
                rotX = speed * Time.deltaTime;
            }

            if (upKey)
            {
                rotY = -speed * Time.deltaTime;
            }
            else if (downKey)
            {
                rotY = speed * Time.deltaTime;
            }
        }

        // delay serves both the panel hide and GlowAfter.
        if(Time.time > start + delay)
            panel.SetActive(false);

        if (inputMode < 2)
        {
            //check the angle
            float newVerticalAngle = Camera.main.transform.rotation.eulerAngles.x;
            // eulerAngles.x runs from 0 to 360; for example, 350 becomes -10, so looking up reads
            // negative.
            if (newVerticalAngle >= 270) newVerticalAngle -= 360;

            // Drops the pitch step when the current angle plus rotY would leave ±clampAngle; the
            // step actually applied is rotY/2.
            if (newVerticalAngle + rotY < -clampAngle || newVerticalAngle + rotY > clampAngle)
                rotY = 0;

            // Rotate works in local space, so yaw and pitch together build up roll. The third call
            // rotates by minus the roll angle to level the view.
            Camera.main.transform.Rotate(Vector3.up, rotX);
            Camera.main.transform.Rotate(Vector3.right, rotY / 2);
            Camera.main.transform.Rotate(Vector3.forward, -Camera.main.transform.rotation.eulerAngles.z);
        }
    }

    /// <summary>
    /// Converts the right-handed gyroscope attitude to Unity's left-handed frame by negating z and
    /// w.
    /// </summary>
    private static Quaternion GyroToUnity(Quaternion q)
    {
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }

    /// <summary>
    /// Returns the rotation that takes world up onto the normalised acceleration, that is, the
    /// gravity direction.
    /// </summary>
    private Quaternion AccelerationToRotation(Vector3 acceleration)
    {
        Vector3 gravityDirection = acceleration.normalized;
        return Quaternion.FromToRotation(Vector3.up, gravityDirection);
    }

    private void GyroModifyCamera()
    {
        Debug.Log("Gyro: " + Input.gyro.attitude);
        Debug.Log(Input.acceleration);

        // Sets this object's rotation from the converted attitude, prefixed by offset, which is
        // identity unless changed.
        transform.rotation = offset * GyroToUnity(Input.gyro.attitude);
    }

    private Vector3 LowPass()
    {
        //Put the accels in accelA
        Vector3 accelA = Input.acceleration;

        //Put a Low Pass on it. The LowPassKernelWidthInSeconds
        //determines how much value is used from the new 
        //AccelerometerUpdateInterval and
        //how much is used from the previous value.
        //The bigger the LowPassKernelWidthInSeconds
        //the less effect the new value has.
        float lowPassFilterFactor = AccelerometerUpdateInterval /
            LowPassKernelWidthInSeconds;
        // With the defaults the factor is 0.01/0.001 = 10, and Lerp clamps it to 1, so the result
        // equals the newest reading. A kernel width of 0.05 would give 0.2.
        lowPassValue = Vector3.Lerp(lowPassValue,
            accelA, lowPassFilterFactor);

        return lowPassValue;
    }
}
