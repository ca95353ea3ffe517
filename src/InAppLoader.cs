/*
 * Loading indicator that is shown and hidden by switching its own GameObject on and off.
 */
using UnityEngine;

public class InAppLoader : MonoBehaviour
{

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
