/*
 * Opens the purchase panel with its heading and sub-panel chosen from the stored game version. Pro
 * gets the already-purchased view, and any other version gets the new-purchase view. The version
 * is read only in Show.
 */
using UnityEngine;

public class CartPanel : MonoBehaviour
{
    public UnityEngine.UI.Text Heading;
    public GameObject AlreadyPurchase;
    public GameObject NewPurchase;

    public void Show()
    {
        this.gameObject.SetActive(true);
        if (PlayerPrefData.GetGameVersion() == GameVersion.Pro)
        {
            Heading.text = "Already Purchased";
            AlreadyPurchase.gameObject.SetActive(true);
            NewPurchase.gameObject.SetActive(false);
        }
        else
        {
            Heading.text = "Cart Details";
            AlreadyPurchase.gameObject.SetActive(false);
            NewPurchase.gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
