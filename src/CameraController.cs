/*
 * Free-fly camera: the mouse turns the main camera, while Space/LeftShift and W/S move this object
 * up and down and along its flattened forward direction.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float sensitivity = 10.00f;
    public float maxYAngle = 80.00f;
    private Vector2 currentRotation;
    public float movingSpeed = 100.00f;
    // Update is called once per frame
    void Update()
    {
        currentRotation.x += Input.GetAxis("Mouse X") * sensitivity;
        currentRotation.y -= Input.GetAxis("Mouse Y") * sensitivity;
        // Yaw wraps into 0–360 and pitch is clamped to ±maxYAngle, so the view can't flip over.
        currentRotation.x = Mathf.Repeat(currentRotation.x, 360);
        currentRotation.y = Mathf.Clamp(currentRotation.y, -maxYAngle, maxYAngle);

        Camera.main.transform.rotation = Quaternion.Euler(currentRotation.y, currentRotation.x, 0);

        //przesuwanie
        float verticalMovement = 0;
        if (Input.GetKey(KeyCode.Space))
        {
            verticalMovement = 1;
        }
        else if (Input.GetKey(KeyCode.LeftShift))
        {
            verticalMovement = -1;
        }
        // Speed is deltaTime × 10 × movingSpeed, so the default 100 moves 1000 units per second;
        // Space wins over LeftShift.
        transform.position += new Vector3(0, Time.deltaTime * 10 * movingSpeed * verticalMovement, 0);
        if (Input.GetKey(KeyCode.W))
        {
            // Dropping the y component keeps W on the horizontal plane; the vector is not
            // renormalized, so pitching this transform slows the move.
            transform.position += new Vector3(transform.forward.x, 0, transform.forward.z) * Time.deltaTime * 10 * movingSpeed;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            transform.position -= new Vector3(transform.forward.x, 0, transform.forward.z) * Time.deltaTime * 10 * movingSpeed;
        }
    }

    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;

    }
}
