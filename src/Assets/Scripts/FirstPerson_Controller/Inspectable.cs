/*
 * Hands this object's transform to the shared InspectionSystem when the player interacts with it.
 */
using UnityEngine;

public class Inspectable : Interactable
{
    public override void Interact()
    {
        InspectionSystem.instance.InspectItem(transform);
    }
}
