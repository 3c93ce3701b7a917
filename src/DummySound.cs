/// <summary>
/// Holds resource paths for background music and sound effects as static strings. Each path joins a
/// BGM or SFX folder prefix with a file name, and the values are computed once during static
/// initialization.
/// </summary>
internal class DummySound{
	/// <summary>
	/// Despite the name this is a relative folder path. Static initializers run in text order, so
	/// this must stay above the fields that use it, and reassigning it later does not change paths
	/// already built.
	/// </summary>
	public static string SERVER_SOUND_BGM_URL = "Sound/BGM/";
	
	public static string BGM_LOBBY_SCENE = SERVER_SOUND_BGM_URL + "5-1_BGM_Lobby";
	public static string BGM_TABLE_SCENE = SERVER_SOUND_BGM_URL + "5-2_BGM_Table";
	public static string BGM_DARK_KNOCK_DIALOG = SERVER_SOUND_BGM_URL + "5-3_BGM_Knock_Window_(run_with_5-2)";
	
	/// <summary>
	/// Same rule as the BGM prefix: it must precede its users, and later changes are not picked up.
	/// </summary>
	public  static string SERVER_SOUND_SFX_URL = "Sound/SFX/";
	
	/// <summary>
	/// Card-handling effects, files numbered 1-1 to 1-7.
	/// </summary>
	public static string SFX_GERD_CARD = SERVER_SOUND_SFX_URL + "1-1_Play_Card";
	public static string SFX_FAAK_CARD = SERVER_SOUND_SFX_URL + "1-2_Deposit_Card";
	public static string SFX_TING_CARD = SERVER_SOUND_SFX_URL + "1-3_Drop_Card";
	public static string SFX_JUA_CARD = SERVER_SOUND_SFX_URL + "1-4_Turn_up_Card";
	public static string SFX_PID_CARD = SERVER_SOUND_SFX_URL + "1-5_Last_Drop";
	public static string SFX_NO_JUA_CARD_LEFT_CARD = SERVER_SOUND_SFX_URL + "1-6_Deck_Empty";
	public static string SFX_MOUSE_ON_CARD = SERVER_SOUND_SFX_URL + "1-7_Card_Browse";
	
	/// <summary>
	/// Interface effects, files numbered 2-1 to 2-7.
	/// </summary>
	public static string SFX_MOUSE_CLICK_BUTTON = SERVER_SOUND_SFX_URL + "2-1_Game_Button";
	public static string SFX_MOUSE_ON_INFO = SERVER_SOUND_SFX_URL + "2-2_Mouse_on_info";
	public static string SFX_PLAYER_LEAVE = SERVER_SOUND_SFX_URL + "2-3_Player_Leave";
	public static string SFX_ALL_PLAYER_LEAVE = SERVER_SOUND_SFX_URL + "2-4_All_Player_Leave";
	public static string SFX_MESSAGE = SERVER_SOUND_SFX_URL + "2-5_Messege";
	public static string SFX_BRING_POPUP = SERVER_SOUND_SFX_URL + "2-6_Pop_up_Window";
	public static string SFX_MOUSE_CLICK_BUTTON_BACK = SERVER_SOUND_SFX_URL + "2-7_Button_Back";

	/// <summary>
	/// Round and turn flow effects, files numbered 3-1 to 3-7.
	/// </summary>
	public static string SFX_MOUSE_CLICK_BUTTON_READY_START = SERVER_SOUND_SFX_URL + "3-1_Ready";
	public static string SFX_START_ROUND = SERVER_SOUND_SFX_URL + "3-2_Round";
	public static string SFX_LEVEL_UP = SERVER_SOUND_SFX_URL + "3-3_Level_Up";
	public static string SFX_TIME_UP = SERVER_SOUND_SFX_URL + "3-4_Times_up";
	public static string SFX_SCORE_ALL = SERVER_SOUND_SFX_URL + "3-5_Final_Round_End";
	public static string SFX_MY_TURN = SERVER_SOUND_SFX_URL + "3-6_Player_Turn";
	public static string SFX_SCORE_ROUND = SERVER_SOUND_SFX_URL + "3-7_Round_End";

	/// <summary>
	/// Call and knock effects, files numbered 4-1 to 4-10; several constant names differ from their
	/// file names, for example SFX_TING_DUMMY loads 4-2_Ting_Mee.
	/// </summary>
	public static string SFX_TING_PEE_HUA = SERVER_SOUND_SFX_URL + "4-1_Ting_Pee_Hua";
	public static string SFX_TING_DUMMY = SERVER_SOUND_SFX_URL + "4-2_Ting_Mee";
	public static string SFX_TING_NGO = SERVER_SOUND_SFX_URL + "4-3_Ting_Stupid";
	public static string SFX_TING_TEM = SERVER_SOUND_SFX_URL + "4-4_Ting_Tem";
	public static string SFX_KNOCK = SERVER_SOUND_SFX_URL + "4-5_Knock";
	public static string SFX_KNOCK_COLOR = SERVER_SOUND_SFX_URL + "4-6_Knock_Color";
	public static string SFX_DARK_KNOCK = SERVER_SOUND_SFX_URL + "4-7_Knock_Dark";
	public static string SFX_DARK_KNOCK_COLOR = SERVER_SOUND_SFX_URL + "4-8_Knock_Dark_Color";
	public static string SFX_WAS_FAAKED_SPETO = SERVER_SOUND_SFX_URL + "4-9_Took_Fak_Speto";
	public static string SFX_TING_PEE_SPETO = SERVER_SOUND_SFX_URL + "4-10_Ting_Pee_Speto";
}
