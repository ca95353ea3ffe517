/*
 * Shares a link to a configured Facebook page through the Facebook SDK, setting the SDK up step by
 * step before posting. FBShareLink is the entry point: it checks connectivity, then initializes
 * the SDK or logs in if needed, and the init and login callbacks call it again on success, so the
 * flow resumes until a share is posted. Each outcome of init, login or share is reported through
 * the static FBPostResultEvent as a request type, status and log code. Share fields are copied
 * from FBSettings in Awake, so it must be assigned before then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class FacebookController : MonoBehaviour
{
    public FBSettings FBSettings;

    #region Delegeate

    /// <summary>
    /// Starts with a no-op handler, so raising it before any listener subscribes does not throw.
    /// Being static, it carries results from every FacebookController instance.
    /// </summary>
    public static event Action<FBRequestType, FBRequestStatus, FBRequestStatusLog> FBPostResultEvent = delegate (FBRequestType a, FBRequestStatus b, FBRequestStatusLog x) { };
    protected void OnFBPostResultEvent(FBRequestType requestType, FBRequestStatus requestStatus, FBRequestStatusLog requestStatusLog)
    {
        if (FBPostResultEvent != null)
        {
            FBPostResultEvent(requestType, requestStatus, requestStatusLog);
        }
    }
    #endregion

    /// <summary>
    /// Share fields read by PostShareFeed. They stay empty until Awake fills them.
    /// </summary>
    string CompanyName = string.Empty, GameName = string.Empty, ShareLink = string.Empty, ImageURL = string.Empty, Discription = string.Empty;

    void Awake()
    {
        CompanyName = FBSettings.CompanyName;
        GameName = FBSettings.GameName;
        // The link is the Facebook site address followed by the page ID from settings.
        ShareLink = "https://facebook.com/" + FBSettings.FacebookPageID;
        ImageURL = FBSettings.FacebookImageURL;
        Discription = FBSettings.FacebookDiscription;
    }

    #region Demo Method
    public void FBShareLinkTest()
    {
        // The constant 1 selects the success case, so this test method always raises a Share
        // success without calling the SDK.
        switch (1)
        {
            case 0:
                {
                    OnFBPostResultEvent(FBRequestType.Share, FBRequestStatus.Failed, FBRequestStatusLog.FBShareError);
                    break;
                }
            case 1:
                {
                    OnFBPostResultEvent(FBRequestType.Share, FBRequestStatus.Success, FBRequestStatusLog.FBShareSuccess);
                    break;
                }
        }
    }
    #endregion


    public void FBShareLink()
    {
        // With no connection the request fails at once and no SDK call is made.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            OnFBPostResultEvent(FBRequestType.Share, FBRequestStatus.Failed, FBRequestStatusLog.NoInternetConnection);
            return;
        }

        if (FB.IsInitialized)
        {

            if (FB.IsLoggedIn)
            {
                StartCoroutine(FBShare());
            }
            else
            {
                Debug.Log("ValviTor:- FB.Login Calling");

                // After a successful login, OnHandleLoginResult calls FBShareLink again, which
                // then takes the logged-in branch.
                List<string> perms = new List<string>() { "public_profile", "email", "user_friends" };
                FB.LogInWithReadPermissions(perms, OnHandleLoginResult);
            }
        }
        else
        {
            Debug.Log("ValviTor:- FB.Init Calling");
            // On success, OnInitComplete re-enters FBShareLink, which then goes on to the login
            // check.
            FB.Init(OnInitComplete, OnHideUnity);
        }
    }

    IEnumerator FBShare()
    {
        yield return new WaitForSeconds(0.2f);

        Debug.Log("ValviTor:- FB.Share Calling");
        PostShareFeed();
    }

    #region Public Methods

    void PostShareFeed()
    {
        // An empty ImageURL is passed as null rather than as a Uri. The result arrives in
        // OnHandleShareLinkResult.
        FB.FeedShare(string.Empty, new System.Uri(ShareLink), GameName, Discription, CompanyName, string.IsNullOrEmpty(ImageURL) ? null : new System.Uri(ImageURL), string.Empty, OnHandleShareLinkResult);
    }

    #endregion

    #region FB Callbacks

    void OnInitComplete()
    {
        if (FB.IsInitialized)
        {
            OnFBPostResultEvent(FBRequestType.Init, FBRequestStatus.Success, FBRequestStatusLog.FBInitSuccess);
            FBShareLink();
        }
        else
        {
            OnFBPostResultEvent(FBRequestType.Init, FBRequestStatus.Failed, FBRequestStatusLog.FBInitFailed);
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("ValviTor:- Is game showing? " + isGameShown);
    }

    /// <summary>
    /// Checks run in order: null, then error, then cancel. Only a non-empty raw result counts as
    /// success, and anything else is reported as an unknown login error.
    /// </summary>
    void OnHandleLoginResult(IResult result)
    {
        if (result == null)
        {
            OnFBPostResultEvent(FBRequestType.Login, FBRequestStatus.Failed, FBRequestStatusLog.FBLoginNull);
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            OnFBPostResultEvent(FBRequestType.Login, FBRequestStatus.Failed, FBRequestStatusLog.FBLoginError);
        }
        else if (result.Cancelled)
        {
            OnFBPostResultEvent(FBRequestType.Login, FBRequestStatus.Failed, FBRequestStatusLog.FBLoginCanceled);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            OnFBPostResultEvent(FBRequestType.Login, FBRequestStatus.Success, FBRequestStatusLog.FBLoginSuccess);
            FBShareLink();
        }
        else
        {
            OnFBPostResultEvent(FBRequestType.Login, FBRequestStatus.Failed, FBRequestStatusLog.FBLoginErrorUnKnown);
        }
    }

    // Response operations
    void OnHandleShareLinkResult(IResult result)
    {
        // Uses the same order of checks as the login result. Unlike login, success ends the flow
        // here.
        if (result == null)
        {
            OnFBPostResultEvent(FBRequestType.Share, FBRequestStatus.Failed, FBRequestStatusLog.FBShareNull);
            return;
        }
        if (!string.IsNullOrEmpty(result.Error))
        {
            OnFBPostResultEvent(FBRequestType.Share, FBRequestStatus.Failed, FBRequestStatusLog.FBShareError);
        }
        else if (result.Cancelled)
        {
            OnFBPostResultEvent(FBRequestType.Share, FBRequestStatus.Failed, FBRequestStatusLog.FBShareCanceled);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            OnFBPostResultEvent(FBRequestType.Share, FBRequestStatus.Success, FBRequestStatusLog.FBShareSuccess);
        }
        else
        {
            OnFBPostResultEvent(FBRequestType.Share, FBRequestStatus.Failed, FBRequestStatusLog.FBShareErrorUnKnown);
        }
    }

    #endregion
}
