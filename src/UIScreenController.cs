/*
 * Shows and hides one screen through its Animator and CanvasGroup. Show and Hide only set a
 * starting alpha and fire the "Show" or "Hide" trigger, leaving the fade to the animation. Hide
 * then polls until alpha falls to 0.1 or below before deactivating the object, while HideManually
 * deactivates it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenController : MonoBehaviour {
	private CanvasGroup MyCanvasGroup;
	private Animator MyAnimator;

	/// <summary>
	/// Fetched on every call rather than cached once, so any public method can be the first one
	/// called.
	/// </summary>
	private void GetComponents()
	{
		MyCanvasGroup = GetComponent<CanvasGroup>();
		MyAnimator = GetComponent<Animator>();
	}
	public virtual void Refresh()
	{
		
	}

	public virtual void Show()
	{
		GetComponents();
		// Cancels a pending deactivation from an earlier Hide, so a quick Hide then Show leaves
		// the screen active.
		StopCoroutine("DisableGameObject");


		// Alpha starts at 0, so the screen stays invisible until the Show animation changes it.
		MyCanvasGroup.alpha = 0;
		gameObject.SetActive(true);

		MyAnimator.SetTrigger("Show");
	}

	public virtual void Hide()
	{
		GetComponents();
		// Starting at 1 keeps the polling loop from ending before the Hide animation has run.
		MyCanvasGroup.alpha = 1;

		MyAnimator.SetTrigger("Hide");

		StartCoroutine("DisableGameObject");
	}
	public virtual void HideManually()
	{
		GetComponents();
		MyCanvasGroup.alpha = 0;

		gameObject.SetActive(false);
		
	}
	private IEnumerator DisableGameObject()
	{
		// The object only deactivates once the animation brings alpha to 0.1 or below, checked
		// every 0.1 seconds.
		while (MyCanvasGroup.alpha > 0.1f)
		{
			yield return new WaitForSeconds(0.1f);
		}

		gameObject.SetActive(false);
	}
}
