/*
 * Shared constants: room, item, shop and tutorial-stage enums, plus floor layout numbers and
 * starting gold.
 */
using UnityEngine;

public static class ConstData 
{
	public static int CONST_MAX_RANK = 99;
	public enum ROOM_KIND
	{
		NORMAL_HOUSE = 0,
		WEAPON,
		ARMOR,
		TOOL,
		COMPOSITION,
		PAWN,
		SMITH,
		BIG_HOUSE,
		CELEB_HOUSE,
		FLOOR,
	}
	public static float SIZE_WIDTH_FLOOR = 92.5f;
	public static float POS_X_START_FLOOR = -232.5f;
	public static float POS_Y_START_FLOOR = -9.2f;
	public static int NUM_FLOOR_ROOM = 6;
	public static int NUM_INIT_GOLD = 100;
	public enum ITEM_KIND
	{
		WEAPON,
		ARMOR,
		TOOL,
		MATERIAL
	}
	public enum SHOP_KIND
	{
		DEFAULT = 0,
		COMPOSITION,
		PAWN,
		SMITH,
	}
	/// <summary>
	/// Values run from 0 to 5 and serve both as saved tutorial progress and as indexes into
	/// GameTutorialManager's actor list; END stops its stage loop.
	/// </summary>
	public enum TUTORIAL_BASE
	{
		WELCOME,
		MISSION,
		BUILD,
		DUNGEON,
		RETURN,
		END,
	}
}
