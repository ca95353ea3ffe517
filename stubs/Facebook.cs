/*
 * Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: Init initialises at once, the
 * login logs the local user in with the permissions asked for, and FeedShare prints what it would
 * post and answers with a post id. Nothing goes over a network.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    internal class Result : ILoginResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
    }

    public static class FB
    {
        private static int postCount;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            callback?.Invoke(new Result { RawResult = "{\"granted_permissions\":\"" + string.Join(",", permissions) + "\"}" });
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("Facebook: post " + link + " \"" + linkName + "\" \"" + linkCaption + "\" \"" + linkDescription + "\" " + picture);
            callback?.Invoke(new Result { RawResult = "{\"id\":\"post_" + ++postCount + "\"}" });
        }
    }
}
