/*
 * Shows one of three badges on a skip or hint button: a number, a tick or an ad icon. Each Show
 * method activates this object and exactly one badge. HideCounter and DeActive both hide the whole
 * object and leave the badge states as they were.
 */
using UnityEngine;

public class AdReflectCounter : MonoBehaviour 
{
    public AdReflectType AdReflectType;

    public UnityEngine.UI.Text CounterText;
    public GameObject TickIcon;
    public GameObject AddIcon;

    public void ShowCounter(int countValue)
    {
        gameObject.SetActive(true);
        TickIcon.SetActive(false);
        AddIcon.SetActive(false);
        CounterText.gameObject.SetActive(true);
        CounterText.text = countValue.ToString();
    }
    public void HideCounter()
    {
        gameObject.SetActive(false);
    }
    public void ShowTickIcon()
    {
        gameObject.SetActive(true);
        TickIcon.SetActive(true);
        AddIcon.SetActive(false);
        CounterText.gameObject.SetActive(false);
    }
    public void ShowAdIcon()
    {
        gameObject.SetActive(true);
        TickIcon.SetActive(false);
        AddIcon.SetActive(true);
        CounterText.gameObject.SetActive(false);
    }

    public void DeActive()
    {
        gameObject.SetActive(false);
    }


}
