/*
 * Holds one static screen state that any code reads with getState or sets with changeState. Start
 * moves it to READY.
 */
using UnityEngine;

public class State : MonoBehaviour 
{
	public enum STATE_KIND
	{
		NONE,
		READY,
		MANSION_INIT,
		MANSION_START,
		MANSION_BUILD,
		MANSION_BUILD_DETAIL,
		MANSION_MENU,
		MANSION_SHOP_ENTER,
		MANSION_SHOP_WEAPON,
		MANSION_SHOP_ARMOR,
		MANSION_SHOP_TOOL,
		MANSION_SHOP_COMPOSITION,
		MANSION_SHOP_PAWN,
        MANSION_SHOP_SMITH,
	}

	/// <summary>
	/// Static, so the value outlives scene loads and is shared by every State component.
	/// </summary>
	private static STATE_KIND _state = STATE_KIND.NONE;

	// Use this for initialization
	void Start () {
		_state = STATE_KIND.READY;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static STATE_KIND getState()
	{
		return _state;
	}

	public static void changeState( STATE_KIND state )
	{
		_state = state;
	}

}
