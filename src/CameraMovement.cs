/*
 * Turns the camera left or right while the mouse is within screenEdgeSize pixels of a screen edge,
 * then clamps its yaw between yMin and yMax each frame. UpdateCameraClamps adds the current yaw to
 * both limits, so ResetValues must run before re-centring or the offsets pile up.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    float yMin = -50f;
    float yMax = 50f;
    public float screenEdgeSize;
    public float sensitivity;
    public Vector3 currentRotation;

    void Update()
    {
        RotateCamera();
    }

    public void ResetValues()
    {
        yMin = -50;
        yMax = 50;
        currentRotation = Vector3.zero;
    }

    public void UpdateCameraClamps()
    {
        currentRotation = this.transform.rotation.eulerAngles;
        yMin += currentRotation.y;
        yMax += currentRotation.y;

    }

    void RotateCamera()
    {
        if (Input.mousePosition.x > Screen.width - screenEdgeSize)
        {
            transform.Rotate(Vector3.up * sensitivity * Time.deltaTime);
        }

        if (Input.mousePosition.x < screenEdgeSize)
        {
            transform.Rotate(Vector3.down * sensitivity * Time.deltaTime);
        }


        //cam clamp
        currentRotation = transform.rotation.eulerAngles;
        while (currentRotation.y > 180 + yMax) currentRotation.y -= 360f;

        currentRotation.z = 0;

        // Euler yaw comes back as 0–360, so with yMax 50 a yaw of 350 is wrapped above to -10
        // before this clamp keeps it within -50..50.
        currentRotation.y = Mathf.Clamp(currentRotation.y, yMin, yMax);

        transform.rotation = Quaternion.Euler(currentRotation);

    }
}
