/// <summary>
/// Each value is the PlayerPrefs key under which a setting is saved. Changing a string makes
/// existing saves read as missing, and GetInt returns 0 for them.
/// </summary>
public static class DataKey
{
	public static string DATAKEY_INT_GAME_VERSION = "BaibaiDatakeyIntGameVersion";
	public static string DATAKEY_INT_PLAYER_HP = "BaibaiDatakeyIntPlayerHp";
	public static string DATAKEY_INT_PLAYER_COIN = "BaibaiDatakeyIntPlayerCoin";
	public static string DATAKEY_INT_PLAYER_RANK = "BaibaiDatakeyIntPlayerRank";
	public static string DATAKEY_INT_MANSION_FLOOR = "BaibaiDatakeyIntMansionFloor";
	public static string DATAKEY_INT_MANSION_ENTRANCE_LEVEL = "BaibaiDatakeyIntMansionEntranceLevel";
	public static string DATAKEY_INT_SOUND = "BaibaiDatakeyIntSound";
	public static string DATAKEY_INT_NOTICE = "BaibaiDatakeyIntNotice";
	public static string DATAKEY_INT_CREATE_RENT_TIME = "BaibaiDatakeyIntCreateRentTime";
	/// <summary>
	/// The stored key is the string, not the field name, so the two differ here.
	/// </summary>
	public static string DATAKEY_INT_CREATE_ACHIEVEMENT = "BaibaiDatakeyIntCreateAchievementSave";
	public static string DATAKEY_INT_START_EQUIPMENT = "BaibaiDatakeyIntStartEquipment";
	public static string DATAKEY_INT_ACHIEVE_COMPOSITION_NUM = "BaibaiDatakeyIntAchieveCompositionNum";
	public static string DATAKEY_INT_ACHIEVE_ENEMY_NUM = "BaibaiDatakeyIntAchieveEnemyNum";
	public static string DATAKEY_INT_VIEW_TITLE = "BaibaiDatakeyIntViewTitle";
	public static string DATAKEY_INT_TUTORIAL_BASE = "BaibaiDatakeyIntTutorialBase";
	public static string DATAKEY_INT_TUTORIAL_RANK = "BaibaiDatakeyIntTutorialRank";
}
