/*
 * Shows a message panel with the given text and triggers its Show animation, hides it by
 * deactivating the object, and only logs purchase results.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppMsg : MonoBehaviour
{
    [Header("Text Msg")] public Text Heading;
    public Animator currentAnimator;

    public void ShowMandatory(string message)
    {
        Heading.text = message;
        gameObject.SetActive(true);
        currentAnimator.SetTrigger("Show");
    }

    public void ShowOptional(InAppRequestType requestType, InAppResult result)
    {
        Debug.Log("InAppRequestType   " + requestType.ToString() + "     InAppResult   " + result.ToString());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
