/*
 * Inspector-wired helper that forwards a share request to the assigned FacebookController.
 */
using UnityEngine;

public class FacebookDemo : MonoBehaviour
{
    public FacebookController FacebookController;

    private void PostToFBAction()
    {
        FacebookController.FBShareLink();
    }
}
