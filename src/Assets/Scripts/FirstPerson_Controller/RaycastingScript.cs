/*
 * Each frame casts a 3-unit ray forward from this object and tracks which Interactable it hits, if
 * any. When the target changes to another interactable or to nothing, the old one gets
 * OnStopWatching before the new one gets OnStartWatching, so the prompt is cleared and then set in
 * the right order. While an interactable is hit, OnWatch runs every frame and pressing E calls
 * Interact.
 */
using UnityEngine;
public class RaycastingScript : MonoBehaviour
{
    Interactable interactable;
    Interactable prevInteractable;

    private void Update()
    {
        Ray ray = new Ray(transform.position, transform.forward);
        RaycastHit hit;

        float raycastDist = 3f;

        if (Physics.Raycast(ray, out hit, raycastDist))
        {
            interactable = hit.transform.GetComponent<Interactable>();
            if (interactable != null)
            {
                if (prevInteractable != interactable)
                {
                    if (prevInteractable != null)
                    {
                        prevInteractable.OnStopWatching();
                    }
                    interactable.OnStartWatching();
                }
                interactable.OnWatch();

                if (Input.GetKeyDown(KeyCode.E))
                {
                    interactable.Interact();
                }
                // Remembered so the next frame can tell whether the player is now looking at a
                // different object.
                prevInteractable = interactable;
            }
            else
            {
                if (prevInteractable != null)
                {
                    prevInteractable.OnStopWatching();
                    prevInteractable = null;
                }
            }
        }
        else
        {
            if (prevInteractable != null)
            {
                prevInteractable.OnStopWatching();
                prevInteractable = null;
            }
        }
    }

}
