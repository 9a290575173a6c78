/*
 * Menu shown during placement. Decide runs the confirm-yes sequence of the BuildConfirmYesButton
 * on the same object, but only when the touch area holds a room prefab and is not layered. Cancel
 * clears the touch area and toggles visibility.
 */
using UnityEngine;

public class BuildInMenuButton : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	private BuildTouchArea _touchArea;
	
	private VisibleGameObject _visible;
	private BuildConfirmYesButton _yesButton;
	#endregion フィールド変数
	
	#region 関数
	private void Awake()
	{
		_visible = GetComponent<VisibleGameObject>();
		_yesButton = GetComponent<BuildConfirmYesButton>();
	}

	public void clickDecideButton()
	{
		if(_touchArea.Layered || ! _touchArea.hasRoomPrefab()) return;
		_yesButton.clickBuildConfirmYesButton();
	}

	public void clickCancelButton()
	{
		_touchArea.deleteData(true);
		_visible.changeVisible();
	}
	#endregion 関数
}
