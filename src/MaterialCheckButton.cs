/*
 * Records whether materials were checked. A click succeeds only when the creator's Create flag is
 * set, and may also toggle visibility; Check reports the last result.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaterialCheckButton : MonoBehaviour {

	[SerializeField] private BaseMaterialDataCreator _materialCreator = null;

	private VisibleGameObject _visible = null;

	private bool _check;

	// 資材
	public bool Check
	{
		get{return _check;}
	}

	// 表示するかのフラグ
	[SerializeField] private bool _visibleExecute = false;

	// Use this for initialization
	void Awake () 
	{
		_check = false;
		_visible = GetComponent<VisibleGameObject>();
	}

	public void clickMaterialCheckButton()
	{
		if(!_materialCreator.Create)
		{
			_check = false;
			return;
		}

		if(_visibleExecute)
		{
			_visible.changeVisible();
		}
		_check = true;
	}

	public void changeCheckVisible()
	{
		// Toggles visibility regardless of Create or _visibleExecute.
		_visible.changeVisible();
	}
}
