/*
 * Base class for objects the player can look at and use. By default, starting to watch shows the
 * message prompt, stopping clears it, and Interact does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class Interactable : MonoBehaviour
{
    public string message;

    public virtual void OnStartWatching()
    {
        UIManager.instance.SetPrompt(message);
    }
    public virtual void OnWatch()
    {
    }
    public virtual void OnStopWatching()
    {
        UIManager.instance.ResetPrompt();
    }
    public virtual void Interact()
    {
    }
}
