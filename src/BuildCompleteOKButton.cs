/*
 * Closes the build-complete dialog through the VisibleGameObject on the same object. It first
 * opens the mission window when BuildConfirmYesButton has set MissionResult to true.
 */
using UnityEngine;

public class BuildCompleteOKButton : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	private GameObject _missionWindow;

	private bool _missionResult;

	private VisibleGameObject _visible;
	#endregion フィールド変数

	#region プロパティ
	public bool MissionResult { set { _missionResult = value; } }
	#endregion プロパティ

	#region 関数
	private void Awake()
	{
		_visible = GetComponent<VisibleGameObject>();
	}

	public void clickBuildCompleteOKButton()
	{
		if(_missionResult)
		{
			_missionWindow.SetActive(true);
		}	
		_visible.changeVisible();
	}
	#endregion 関数
}
