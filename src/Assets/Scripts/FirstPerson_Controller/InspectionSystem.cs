/*
 * Puts the first-person player into an inspection mode. InspectItem saves an item's position and
 * rotation, disables player movement and turns on camera blur. It then starts two coroutines: one
 * slides the item in front of the inspection camera and the other rotates it with the mouse until
 * Escape is pressed. StopInspecting reverses the flags and puts the item back in its saved pose,
 * and clearing inspecting is what ends both coroutines.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class InspectionSystem : MonoBehaviour
{
    /// <summary>
    /// Taken from the main camera in Awake and switched on only while inspecting.
    /// </summary>
    BlurOptimized blur;
    UnityStandardAssets.Characters.FirstPerson.FirstPersonController fpc;

    [HideInInspector]
    public bool inspecting = false;

    public Transform inspectionCamera;
    /// <summary>
    /// The item's pose before inspection, restored by StopInspecting.
    /// </summary>
    private Vector3 itemOrPos;
    private Quaternion itemOrRot;
    Transform item;

    public static InspectionSystem instance;

    private void Awake()
    {
        instance = this;
        blur = Camera.main.GetComponent<BlurOptimized>();
        fpc = GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
    }

    public void InspectItem(Transform item)
    {
        Vector3 newPos = inspectionCamera.position;
        // The offsets are along world Z, not the camera's facing: the item starts 1.5 units out
        // and slides to 1.0.
        Vector3 posA = new Vector3(newPos.x, newPos.y, newPos.z + 1.0f);
        Vector3 posB = new Vector3(newPos.x, newPos.y, newPos.z + 1.5f);

        this.item = item;

        itemOrPos = item.position;
        itemOrRot = item.rotation;

        inspecting = true;
        fpc.enabled = false;
        blur.enabled = true;

        StartCoroutine(LerpItemPos(posB, posA));
        StartCoroutine(HandleItem());
    }

    public void StopInspecting()
    {
        inspecting = false;
        fpc.enabled = true;
        blur.enabled = false;

        item.position = itemOrPos;
        item.rotation = itemOrRot;
    }

    IEnumerator LerpItemPos(Vector3 orPos, Vector3 goalPos)
    {
        float tParam = 0f;

        while (tParam < 1f && inspecting)
        {
            // At a rate of 3 per second the slide takes about a third of a second, and because
            // Lerp clamps t at 1 the last step lands exactly on the goal.
            tParam += Time.deltaTime * 3f;
            item.position = Vector3.Lerp(orPos, goalPos, tParam);
            yield return null;
        }
    }
    IEnumerator HandleItem()
    {
        // Yaw feeds xDeg and pitch feeds yDeg, so horizontal mouse movement spins the item around
        // its vertical axis and vertical movement tilts it.
        float xDeg = item.eulerAngles.y;
        float yDeg = item.eulerAngles.x;

        float speed = 1f;
        float friction = 1f;
        float lerpSpeed = 3f;

        while (inspecting)
        {
            xDeg -= (Input.GetAxis("Mouse X") * speed) * friction;
            yDeg += (Input.GetAxis("Mouse Y") * speed) * friction;

            Quaternion fromRotation = item.rotation;
            Quaternion toRotation = Quaternion.Euler(yDeg, xDeg, 0);
            // Each frame moves part of the way from the current rotation, scaled by deltaTime
            // times 3, so the item eases toward the target instead of snapping.
            item.rotation = Quaternion.Lerp(fromRotation, toRotation, Time.deltaTime * lerpSpeed);

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Clearing inspecting ends this loop and the slide coroutine at their next check.
                StopInspecting();
            }
            yield return null;
        }
    }

}
