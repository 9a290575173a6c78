/*
 * Holds the move touch area, set in the Inspector or by MansionRoomCreator, and gives it the room
 * to move when the Move button calls sendRoomObject.
 */
using UnityEngine;

public class MansionMoveAccessor : MonoBehaviour {

	//EventSystemのObjectを入力
	[SerializeField]
	MoveTouchArea _touchArea;

	//Accessor値にアクセスするためのパブリック関数
	public MoveTouchArea TouchArea{
		set{ _touchArea = value; }
	}

	/// <summary>
	/// Moveボタンで利用するメソッド。
	/// MoveTouchAreaの利用する値をセットする。
	/// </summary>
	/// <param name="room">Room.</param>
	public void sendRoomObject(GameObject room){
		_touchArea.TargetRoom = room;
	}
}
