/*
 * Each time the object is enabled, shows the current build name from BuildTempData in the Text
 * fetched once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildTitleText : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	private BuildTempData _tempData;

	private Text _titleText;
	#endregion フィールド変数
	
	#region 関数
	private void Awake()
	{
		_titleText = gameObject.GetComponent<Text>();
	}

	private void OnEnable()
	{
		_titleText.text = _tempData.BuildName;
	}
	#endregion 関数
}
