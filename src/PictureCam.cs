/*
 * Lets the user steer the picture camera by dragging, in a mode chosen through SetAndStart, and
 * stores the pose with PictureComposer when the button is released. Positions and angles are
 * exchanged as integers in thousandths: InitTransform divides by 1000 and the release handler
 * multiplies by 1000 and rounds, so a saved pose reloads unchanged up to rounding. Update does
 * nothing until SetAndStart or Go sets isRunning, nor while PointerManager reports no valid
 * pointer.
 */
using UnityEngine;

public class PictureCam : MonoBehaviour
{
    private Vector3 euler;
    private Quaternion targetRot;
    private float targetHorizontal;
    private float targetVertical;
    private float targetDist;
    private Transform thisTransform;
    private int mode;
    private bool isRunning;

    void Start()
    {
        thisTransform = transform;
    }

    /// <summary>
    /// Needs Start to have cached thisTransform; isRunning is left as it is.
    /// </summary>
    public void Reset()
    {
        mode = (int)PictureUI.Tasks.Far;
        euler = Vector3.zero;
        targetRot = Quaternion.identity;
        targetHorizontal = 0;
        targetVertical = 0;
        targetDist = 0;
        thisTransform.position = Vector3.zero;
        thisTransform.rotation = Quaternion.identity;
    }

    public void InitTransform(PictureComp pictureComp)
    {
        // A null pictureComp keeps the current pose; pos (2500, 1200, -300) puts the camera at
        // (2.5, 1.2, -0.3).
        if (pictureComp != null)
        {
            thisTransform.position = new Vector3(pictureComp.pos.x * 0.001f, pictureComp.pos.y * 0.001f, pictureComp.pos.z * 0.001f);
            thisTransform.eulerAngles = new Vector3(pictureComp.rot.x * 0.001f, pictureComp.rot.y * 0.001f, pictureComp.rot.z * 0.001f);
        }
    }

    public void SetAndStart(int newMode)
    {
        mode = newMode;

        switch (mode)
        {
            case (int)PictureUI.Tasks.Free:
                Stop();
                break;

            default:
                euler = thisTransform.eulerAngles;

                //so its not upside down
                euler.x = Mathf.Repeat(euler.x + 180.0f, 360.0f) - 180.0f;
                // The same wrap applies to y and z: 350 becomes -10 and 90 stays 90, giving signed
                // angles for Update to add drag deltas to.
                euler.y = Mathf.Repeat(euler.y + 180.0f, 360.0f) - 180.0f;
                euler.z = Mathf.Repeat(euler.z + 180.0f, 360.0f) - 180.0f;

                // The drag targets start from the current pose: x is the distance moved by Near, y
                // and z the height and sideways offset moved by Far.
                targetRot = thisTransform.rotation;
                targetDist = thisTransform.position.x;
                targetVertical = thisTransform.position.y;
                targetHorizontal = thisTransform.position.z;
                isRunning = true;
                break;
        }
    }

    public void Stop()
    {
        isRunning = false;
    }

    public void Go()
    {
        isRunning = true;
    }

    private void Update()
    {
        if (!isRunning)
        {
            return;
        }

        if (!PointerManager.Instance.isValidPointer)
        {
            return;
        }

        float horizontalInput = Input.GetAxis("Mouse X");
        float verticalInput = Input.GetAxis("Mouse Y");

        // Mobile input is halved before any scaling done by the mode.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android)
        {
            horizontalInput *= 0.5f;
            verticalInput *= 0.5f;
        }

        if (Input.GetMouseButton(0))
        {
            switch (mode)
            {
                case (int)PictureUI.Tasks.Free:
                    break;

                case (int)PictureUI.Tasks.Near:
                    targetDist -= verticalInput;
                    // A drag that would take targetDist to 60 leaves it at 50.
                    targetDist = Mathf.Clamp(targetDist, -8.0f, 50.0f);
                    thisTransform.position = new Vector3(targetDist, thisTransform.position.y, thisTransform.position.z);
                    break;

                case (int)PictureUI.Tasks.Pan:
                    euler.x -= horizontalInput;
                    euler.z -= verticalInput;
                    targetRot = Quaternion.Euler(euler);
                    // Slerp with 0.5 covers half the remaining rotation each frame, so the camera
                    // eases toward targetRot while dragging.
                    thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRot, 0.5f);
                    break;

                case (int)PictureUI.Tasks.Rotate:
                    horizontalInput *= 4.0f;
                    euler.y += horizontalInput;
                    targetRot = Quaternion.Euler(euler);
                    thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRot, 0.5f);
                    break;

                case (int)PictureUI.Tasks.Far:
                    targetHorizontal -= horizontalInput * 0.5f;
                    targetVertical -= verticalInput * 0.5f;
                    thisTransform.position = new Vector3(thisTransform.position.x, targetVertical, targetHorizontal);
                    break;

                default:
                    break;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // This branch runs in the frame the button is released, when GetMouseButton already
            // returns false, so the pose is saved once per drag.
            PictureComposer.Instance.SaveActualValues(Vector3Int.RoundToInt(thisTransform.position * 1000), Vector3Int.RoundToInt(thisTransform.localEulerAngles * 1000));
        }
    }
}
