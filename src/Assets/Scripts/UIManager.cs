/*
 * Holds the on-screen prompt text, found in Awake on a child named Prompt. It exposes the prompt
 * through a static instance so interactables can set and clear it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour 
{
    Text prompt;
    public static UIManager instance;

    private void Awake()
    {
        instance = this;
        prompt = transform.FindChild("Prompt").GetComponent<Text>();
    }

    public void SetPrompt(string message)
    {
        prompt.text = message;
    }

    public void ResetPrompt()
    {
        prompt.text = string.Empty;
    }
}
