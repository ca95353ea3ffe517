/*
 * Pause screen's main panel. Each time it is shown, its cart button is disabled and given the
 * disabled sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class PauseMainPanel : MonoBehaviour
{	
	public Button CartButton;
	public Image ButtonImage;
	public Sprite DisavbledSprite;
	
	public void Show()
	{
		gameObject.SetActive (true);
		CartButton.interactable = false;
		ButtonImage.sprite = DisavbledSprite;
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}
}
