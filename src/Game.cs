/*
 * Holds the client's server settings and one shared Game instance that owns the current GameState.
 * Static getters choose master-server, web and app addresses from serverType, and an environment
 * variable can override the master-server pair. The two Config methods wrap those values for the
 * network layer. The instance stores one GameState through SetRemote, pumps it with
 * ProcessNetworkEvents, and ClearRemote disconnects and drops it.
 */
using UnityEngine;
using GameUtility;

internal class Game 
{
    private const string MASTER_SERVER_HOST_ALPHA = "203.0.113.10";
    private const int MASTER_SERVER_PORT_ALPHA = 10004;

    private const string SERVER_URL_ALPHA = "https://alpha.studio.example/dummy/";
    private const string FACEBOOK_APP_URL_ALPHA = "https://apps.facebook.com/dummythai/";

    private const string MASTER_SERVER_HOST_BETA = "dummy-server.studio.example";
    private const int MASTER_SERVER_PORT_BETA = 20004;

    private const string SERVER_URL_BETA = "https://dummy-beta.studio.example/dummy/";
    private const string FACEBOOK_APP_URL_BETA = "https://dummy-beta.studio.example/dummy/";

    private const string MASTER_SERVER_HOST_RELEASE = "dummy-server.studio.example";
    private const int MASTER_SERVER_PORT_RELEASE = 10004;

    private const string SERVER_URL_RELEASE = "https://dummy-game.studio.example/dummy/";
    private const string FACEBOOK_APP_URL_RELEASE = "https://apps.facebook.com/dummyrummy_th/";

    public const string ASSET_BUNDLES_URL = "AssetBundles/asset_bundles.txt";

    public const int MINIMUM_CHIP_MULTIPLIER = 30;
    public const int MAXIMUM_INBOX = 50;
    public const bool ENABLED_MANUAL_SORT_CARD = true;


    public static int SERVERID;
    public static int MAX_NUM_USER_IN_CHANNEL;
    public static string PROTOCAL_VERSION;
    public static string GAME_CLIENT_VERSION;
    public static OSType OS_TYPE;
    public static bool IS_REDIRECT_BETA;

    private static string host;
    /// <summary>
    /// The default RaltenixCloud is neither Beta nor Release, so until this is changed every getter
    /// below returns the alpha values.
    /// </summary>
    public static ServerType serverType = ServerType.RaltenixCloud;

    public static int SERVER_PORT;

    public static string SERVER_HOST;

    /// <summary>
    /// The setting DUMMY_MASTER_SERVER ("host:port"), when set, gives the master server's address.
    /// </summary>
    private static string MASTER_SERVER_SETTING {
        // The variable is read again on every access, so a change is seen by the next getter call;
        // null means it is unset.
        get { return System.Environment.GetEnvironmentVariable("DUMMY_MASTER_SERVER"); }
    }

    /// <summary>
    /// All four getters share one rule: Beta, then Release, else alpha. A new ServerType must be
    /// added to each of them, or it silently falls back to alpha. The two master-server getters
    /// take DUMMY_MASTER_SERVER first.
    /// </summary>
    public static string MASTER_SERVER_HOST {
        get{
            if (MASTER_SERVER_SETTING != null) {
                // Takes the text before the first colon, so "h:9000" gives "h"; a value with no
                // colon is returned whole.
                return MASTER_SERVER_SETTING.Split(':')[0];
            }
            if (serverType == ServerType.Beta) {
                return MASTER_SERVER_HOST_BETA;
            } else if (serverType == ServerType.Release) {
                return MASTER_SERVER_HOST_RELEASE;
            } 

            return MASTER_SERVER_HOST_ALPHA;
        }
    }
    
    public static int MASTER_SERVER_PORT {
        get{
            if (MASTER_SERVER_SETTING != null) {
                // "h:9000" gives 9000. With no colon there is no index 1 and an
                // IndexOutOfRangeException is thrown; a non-numeric port makes int.Parse throw a
                // FormatException.
                return int.Parse(MASTER_SERVER_SETTING.Split(':')[1]);
            }
            if (serverType == ServerType.Beta) {
                return MASTER_SERVER_PORT_BETA;
            } else if (serverType == ServerType.Release) {
                return MASTER_SERVER_PORT_RELEASE;
            }

            return MASTER_SERVER_PORT_ALPHA;
        }
    }
    
    public static string SERVER_URL {
        get{
            if (serverType == ServerType.Beta) {
                return SERVER_URL_BETA;
            } else if (serverType == ServerType.Release) {
                return SERVER_URL_RELEASE;
            }

            return SERVER_URL_ALPHA;
        }
    }

    public static string FACEBOOK_APP_URL{
        get{
            if (serverType == ServerType.Beta) {
                return FACEBOOK_APP_URL_BETA;
            } else if (serverType == ServerType.Release) {
                return FACEBOOK_APP_URL_RELEASE;
            }

            return FACEBOOK_APP_URL_ALPHA;
        }
    }
    


	/// <summary>
	/// Built once when the class is first used; GetInstance and Instance return this same object.
	/// </summary>
	static private Game _Instance = new Game ();
	public static Game GetInstance() { return _Instance; }

    public static Game Instance
    {
        get { return _Instance; }
    }
	
	/// <summary>
	/// SERVER_HOST and SERVER_PORT are read at call time; left unassigned they are null and 0.
	/// </summary>
	public Packet.Config GetNetworkConfig() {
        return new Packet.Config(Game.SERVER_HOST,Game.SERVER_PORT);
    }

    /// <summary>
    /// Each call builds a new Config, so it follows the current serverType and environment
    /// override.
    /// </summary>
    public Packet.Config GetMasterServerNetworkConfig() {
        return new Packet.Config(Game.MASTER_SERVER_HOST, Game.MASTER_SERVER_PORT);
    }

    private GameState _gameState;
    
    public void SetRemote(GameState gameState)
    {
		_gameState = gameState;
    }
	
    public GameState GetRemote()
    {
    	return _gameState;	
    }

    public void ClearRemote(){
        GameState gameState = GetRemote ();
        if (gameState != null) {
            // Disconnect runs only when the state reports a connection, but the reference is
            // dropped either way, so a second call finds null and does nothing.
            if (gameState.Connected()) {
                gameState.Disconnect();
            }
			
            SetRemote(null);
        }
    }

    public void ProcessNetworkEvents()
    {
        GameState gameState = GetRemote();
        // With no state stored, the call returns without processing anything.
        if (gameState != null )
        {
            gameState.ProcessEvents();
        }
    }
}
