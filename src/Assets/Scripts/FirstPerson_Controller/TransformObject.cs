/*
 * Toggles an interactable object between its starting state and an offset from it, either by
 * moving its position or by changing its Euler angles. Awake records the starting vector. Each
 * Interact flips the open/closed flag, updates the prompt, and restarts a coroutine that lerps
 * from the current value back to the start when closing, or to the start plus transVector when
 * opening.
 */
using UnityEngine;
using System.Collections;

public class TransformObject : Interactable
{
    public Transformation transformation;
    /// <summary>
    /// Starts closed, so the first interaction opens.
    /// </summary>
    bool closed = true;

    public Vector3 transVector;
    /// <summary>
    /// orVector is the starting pose; rotVector holds the angles this script last set, and
    /// rotations start from it instead of being read back from the transform.
    /// </summary>
    Vector3 orVector, rotVector;

    public float speed = 1f;

    public enum Transformation { Movement, Rotation }

    private void Awake()
    {
        switch(transformation)
        {
            case Transformation.Movement:
                orVector = transform.position;
                break;
            case Transformation.Rotation:
                orVector = rotVector = transform.eulerAngles;
                break;
            default:
                orVector = Vector3.zero;
                break;
        }
        message = "E to Open";
    }

    public override void Interact()
    {
        // Stopping first lets a second press reverse the motion from where it is now, instead of
        // two animations fighting.
        StopAllCoroutines();
        closed = !closed;
        message = closed ? "E to Open" : "E to Close";
        UIManager.instance.SetPrompt(message);
        StartCoroutine(PerformTransformation());
    }

    IEnumerator PerformTransformation()
    {
        float tParam = 0f;

        Vector3 goalVector = orVector + transVector;
        // For example, a rotation with transVector (0,90,0) from a yaw of 0 opens toward a yaw of
        // 90 and closes back toward 0.
        Vector3 startVector = transformation == Transformation.Movement ? transform.position : rotVector;

        while(tParam < 1f)
        {
            // With speed 1 a full motion takes about one second; larger values finish sooner.
            tParam += Time.deltaTime * speed;
            Vector3 tempVector = closed ? Vector3.Lerp(startVector, orVector, tParam) : Vector3.Lerp(startVector, goalVector, tParam);

            switch(transformation)
            {
                case Transformation.Movement:
                    transform.position = tempVector;
                    break;
                case Transformation.Rotation:
                    transform.eulerAngles = rotVector = tempVector;
                    break;
            }
            yield return null;
        }
    }
}
