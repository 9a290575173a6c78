/*
 * Runs the construction animation for a room and blocks the menu while it plays.
 * startBuildAnimation shows _menuGuard and sets Animation, which BuildTouchArea checks to pause
 * placement. It then starts a coroutine that launches the room's effect and old-man animations,
 * plus the floor animation for a remodel, and waits for their callbacks before calling back the
 * yes button. resetRentTime pushes the room's UpdateTime forward from now.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildTouchRoomAccessor : MonoBehaviour 
{
	[SerializeField] private GameObject _roomPrefab = null;	// 部屋
	[SerializeField] private GameObject _menuGuard = null;
	private bool _animation = false;

	// 部屋の設定
	public GameObject RoomPrefab
	{
		set{_roomPrefab = value; }
	}


	public bool Animation
	{
		get{return _animation; }
	}
	
	// Use this for initialization
	void Awake()
	{
		_animation = false;
	}

	// 建設開始
	public void startBuildAnimation(BuildConfirmYesButton yesButton, GameObject room = null)
	{
		// finishedCount counts finished animations; the coroutine waits until it reaches 3. A new build
		// runs two animations, so it starts at 1; a remodel adds a third floor animation and
		// starts at 0.
		int finishedCount = 1;
		if(room != null)
		{
			_roomPrefab = room;
			// 1つ下に移動させて工事完了時の「下」移動に対応させる
			RectTransform prefabRect = _roomPrefab.GetComponent<RectTransform>();
			Vector3 pos = _roomPrefab.transform.localPosition;
			pos.y -= prefabRect.sizeDelta.y;
			_roomPrefab.transform.localPosition = pos;

			// リフォーム時は勝手に加算されるので
			finishedCount = 0;
		}
		_menuGuard.SetActive(true);
		_animation = true; 
		StartCoroutine(startBuildAnimationCoroutine(yesButton, finishedCount));
	}


	private IEnumerator startBuildAnimationCoroutine(BuildConfirmYesButton yesButton,int finishedCount)
	{

		bool move = false;
		float sec = 3;
		string soundName = "tonkachi" ;
		// A finishedCount of 0 marks a remodel: six-second animations, movement enabled and the
		// alternate sound.
		if(finishedCount<=0)
		{
			sec = 6f;
			move = true;
			soundName = "tonkachi2";
		}


		Debug.Log("RoomPrefab:" + _roomPrefab);

		if(_roomPrefab)
		{
			BaseMansionRoom room = _roomPrefab.GetComponent<BaseMansionRoom>();
			Debug.Log("コルーチンスタート:");

			if(finishedCount<=0)
			{
				MansionFloor floor = room.GetComponent<MansionFloor>();
				floor.StartCoroutine(floor.createBuildAnimation(
				r => {
					// The callbacks capture the coroutine's finishedCount, so their increments are
					// what WaitUntil sees.
					finishedCount++;
				},sec));
			}
			
			room.StartCoroutine(room.createBuildEffectAnimation(
			r => 
			{
				finishedCount++;
			}, sec , 2.5f, move));

			room.StartCoroutine(room.createBuildOldmanAnimation(
			r => 
			{
				finishedCount++;
			}, sec, move));

			SoundManager.Instance.ManagerSE.playSoundEffect(soundName);
			Debug.Log("コルーチンROOMスタート:");


			yield return new WaitUntil(()=>{
				return finishedCount >= 3;
			});



			Debug.Log("コルーチン終了:");

			yesButton.callBackBuildRoomEffectEnd();
		}

		// The guard and flag are cleared even when no room was set; in that case the wait and the
		// yes-button callback are skipped.
		_menuGuard.SetActive(false);
		_animation =false;
		Debug.Log("BuildAnimeEnd:");
		yield return null;
	}

	// 宿泊時間リセット
	public void resetRentTime()
	{
		if(!_roomPrefab)
		{
			return;
		}

		MansionHouseRoom room = _roomPrefab.GetComponent<MansionHouseRoom>();
		if(!room)
		{
			return;
		}

		// Example: with a current time of 1000 and UpdateTimeSpace 60, UpdateTime becomes 1060.
		room.UpdateTime = TimeTool.getNowUnixTime() + room.UpdateTimeSpace;
	}
}
