// Stands in for the Facebook Unity SDK (Facebook.Unity): FB's init, login, logout, Graph API and
// share-link calls, the access token and the result types, as far as the game calls them.
// No Facebook is reached. Login completes for a local account named by the environment variable
// DUMMY_FACEBOOK_USER (the Facebook user id to log in as) and is cancelled when it is unset or
// empty; the user's first name comes from DUMMY_FACEBOOK_NAME, or is the id when that is unset.
// Every callback is called at once, before the call returns.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
    }

    public interface IResult
    {
        /// <summary>The answer's fields; null when there was no answer (an error or a cancel).</summary>
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        /// <summary>The new token; null when the login was cancelled.</summary>
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
        /// <summary>The post's id; null when nothing was posted.</summary>
        string PostId { get; }
    }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        /// <summary>The logged-in user's token; null while nobody is logged in.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }

    public static class FB
    {
        /// <summary>The environment variable naming the Facebook user id that login logs in as.</summary>
        public const string UserSetting = "DUMMY_FACEBOOK_USER";

        /// <summary>The environment variable giving that user's first name.</summary>
        public const string NameSetting = "DUMMY_FACEBOOK_NAME";

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            Debug.Log("[Facebook] Init");
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string userId = Environment.GetEnvironmentVariable(UserSetting);
            Result result;
            if (string.IsNullOrEmpty(userId))
            {
                Debug.Log("[Facebook] login cancelled: " + UserSetting + " is not set");
                result = Result.Cancelled();
            }
            else
            {
                AccessToken token = new AccessToken("local-token-" + userId, userId);
                AccessToken.CurrentAccessToken = token;
                Debug.Log("[Facebook] logged in as " + userId + " (" + string.Join(",", permissions ?? new string[0]) + ")");
                result = new Result(new Dictionary<string, object> {
                    { "user_id", userId },
                    { "access_token", token.TokenString },
                }) { AccessToken = token };
            }
            if (callback != null)
                callback(result);
        }

        public static void LogOut()
        {
            Debug.Log("[Facebook] logged out");
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Answers "me" queries for the logged-in user from the settings: the fields asked for in
        /// "fields=" among id, first_name and name (id and name when none are asked for). Any other
        /// query, or nobody logged in, gets no answer (a null dictionary).
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Dictionary<string, object> answer = null;
            AccessToken token = AccessToken.CurrentAccessToken;
            string path = query.Split('?')[0].Trim('/');
            if (token != null && method == HttpMethod.GET && path == "me")
            {
                string name = Environment.GetEnvironmentVariable(NameSetting);
                if (string.IsNullOrEmpty(name))
                    name = token.UserId;
                Dictionary<string, object> user = new Dictionary<string, object> {
                    { "id", token.UserId },
                    { "first_name", name },
                    { "name", name },
                };
                string[] fields = { "id", "name" };
                int at = query.IndexOf("fields=", StringComparison.Ordinal);
                if (at >= 0)
                    fields = query.Substring(at + "fields=".Length).Split('&')[0].Split(',');
                answer = new Dictionary<string, object>();
                foreach (string field in fields)
                {
                    if (user.ContainsKey(field))
                        answer[field] = user[field];
                }
            }
            Debug.Log("[Facebook] API " + method + " " + query + (answer == null ? ": no answer" : ""));
            if (callback != null)
                callback(new Result(answer));
        }

        /// <summary>Prints what would be shared; nothing is posted.</summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[Facebook] share (not posted): " + contentURL + " | " + contentTitle + " | " + contentDescription + " | " + photoURL);
            if (callback != null)
                callback(Result.Cancelled());
        }

        private class Result : ILoginResult, IGraphResult, IShareResult
        {
            public Result(IDictionary<string, object> resultDictionary)
            {
                ResultDictionary = resultDictionary;
            }

            public static Result Cancelled()
            {
                return new Result(null);
            }

            public IDictionary<string, object> ResultDictionary { get; private set; }

            public AccessToken AccessToken { get; set; }

            public string PostId { get { return null; } }
        }
    }
}
