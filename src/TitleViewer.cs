/*
 * Shows the title view on first run only. The flag is seeded to 0 and set to 1 once the view is
 * shown.
 */
using UnityEngine;

public class TitleViewer : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		var isViewKey = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_VIEW_TITLE);
		if ( isViewKey == 0 )
		{
			_titleVisible.changeVisibleInTitle(true);
			PlayerPrefs.SetInt(DataKey.DATAKEY_INT_VIEW_TITLE, 1);
		}
	}

	[SerializeField]
	private TitleVisibleChanger _titleVisible;


}
