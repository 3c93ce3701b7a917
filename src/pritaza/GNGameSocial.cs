/*
 * Gives Google and Apple game users one shape, and wraps Unity's Social API with Google Play Games
 * in a singleton MonoBehaviour. Awake keeps the first instance across scenes and destroys later
 * copies. The static methods go through `instance`, so a GameSocial must have woken first.
 * Leaderboard ids can be registered under aliases, and show or report calls turn an alias into its
 * raw id; unknown ids pass through unchanged.
 */
using UnityEngine;
using System.Collections;

namespace pritaza
{
	public interface IGameUser 
    {
        string id { get;} 
        string name { get;} 
        Texture2D image { get;} 
        string image_url { get;} 
    }
	
	/// <summary>
	/// Holds an image URL but no texture, so image always returns null.
	/// </summary>
	public class GoogleGameUser : IGameUser
    {
        public string id {get {return id_;}}
        public string name {get{return name_;}}
        public Texture2D image {get{return null;}}
        public string image_url {get{return image_url_;}}
        public GoogleGameUser(string id, string name, string image_url)
        {
            id_ = id;
            name_ = name;
            image_url_ = image_url;
        }
        private string id_;
        private string name_;
        private string image_url_;
    }

    /// <summary>
    /// Holds a texture but no URL, so image_url always returns null.
    /// </summary>
    public class AppleGameUser : IGameUser
    {
        public string id {get {return id_;}}
        public string name {get{return name_;}}
        public Texture2D image {get{return image_;}}
        public string image_url {get{return null;}}       
        public AppleGameUser(string id, string name, Texture2D image)
        {
            id_ = id;
            name_ = name;
            image_ = image;
        }
        private string id_;
        private string name_;
        private Texture2D image_;
    }

    /*
    This GameObject make unity social api more friendly to user.
        */
    public class GameSocial : MonoBehaviour
    {
        private static GameSocial instance_ = null;
        private IGameUser user_;

        /// <summary>
        /// Maps alias to raw id. Hashtable.Add throws ArgumentException if the same alias is added
        /// twice.
        /// </summary>
        private Hashtable alias_2_raw_map = new Hashtable();

        public static GameSocial instance
        {
            get
            {
                return instance_;
            }
        }
        
        void Awake()
        {
            if (instance_ != null)
            {
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);            
            instance_ = this;
        }

        public bool IsSupported()
        {
            return true;
        }
        
        public void AddMappedId(string mapped_id, string raw_id)
        {
            alias_2_raw_map.Add(mapped_id, raw_id);
        }

        private string MappedIdToRawId(string mapped_id)
        {
            // If "high" was registered with raw id "raw1", it returns "raw1"; an unregistered
            // "xyz" comes back as "xyz".
            if (alias_2_raw_map.Contains(mapped_id))
            {
                return (string)alias_2_raw_map[mapped_id];
            }            
            return mapped_id;
        }

        public static void Authenticate(System.Action<bool> callback)
        {
            // Makes Play Games the platform behind Social before signing in.
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                UnityEngine.SocialPlatforms.ILocalUser localUser = Social.localUser;
                // Runs whether or not sign-in succeeded. It replaces the stored user with whatever
                // id, name and image URL are current, then passes the success flag to the caller.
                instance.user_ = new GoogleGameUser(localUser.id, localUser.userName, GooglePlayGames.PlayGamesPlatform.Instance.GetUserImageUrl());

                if (callback != null)
                {
                    callback(success);
                }
            });
        }

        public static bool IsAuthenticated()
        {
            return Social.localUser.authenticated;
        }

        public static IGameUser user
        {
            get
            {
                return instance.user_;
            }
        }
        
        public static void ShowLeaderBoard()
        {
            Social.ShowLeaderboardUI();
        }

		public static void ShowLeaderBoard(string mapped_id)
		{
            string raw_id = instance.MappedIdToRawId(mapped_id);
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(raw_id);
		}
			
        public static void UpdateLeaderBoard(string mapped_id, long score, System.Action<bool> callback)
        {
            string raw_id = instance.MappedIdToRawId(mapped_id);
            // Reports to the resolved raw id, and the callback gets the platform's success flag.
            Social.ReportScore(score, raw_id, callback);
        }
    }
}
