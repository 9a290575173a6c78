/*
 * Base for windows that list the materials and coins a purchase needs. Each time the object is
 * enabled it starts the subclass's createMaterialDatas coroutine. Subclasses use the helpers here
 * to fill rows, mark any shortfall in red, and set _create when everything is affordable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseMaterialDataCreator : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	protected GameObject _materialPrefab;
	[SerializeField]
	protected GameObject _materialParent;

	[SerializeField]
	protected Text _paymentText;
	[SerializeField]
	protected Text _goldText;

	[SerializeField]
	protected BagHandler _bagHandler;

	[SerializeField]
	protected BaseTempData _tempData;

	/// <summary>
	/// Set by subclasses once the coin and material checks both pass; read through Create.
	/// </summary>
	protected bool _create = false;
	#endregion フィールド変数

	#region プロパティ
	public bool Create { get { return _create; } }
	#endregion プロパティ

	#region 関数
	private void OnEnable()
	{
		// Started by name from OnEnable, so the listing is rebuilt every time the window is shown.
		StartCoroutine("createMaterialDatas");
	}

	protected abstract IEnumerator createMaterialDatas();

	/// <summary>
	/// Returns true when the stored coin total covers money. For example, 500 held against a cost
	/// of 800 returns false and turns both texts red. On success both colors are set back to white,
	/// because the texts are reused between listings.
	/// </summary>
	protected bool updateCoinInfo(int money)
	{
		_paymentText.text = money.ToString();
		int playerCoin = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN);
		if(playerCoin < money)
		{
			_paymentText.color = Color.red;
			_goldText.color = Color.red;
			return false;
		}
		_paymentText.color = Color.white;
		_goldText.color = Color.white;
		return true;
	}

	/// <summary>
	/// Expects child objects named NameText, UseText and HaveText. It returns false and turns the
	/// whole row red when useNum exceeds haveNum, for example when 3 are needed and 2 are held.
	/// </summary>
	protected bool setInfoToPrefab(GameObject prefab, string name, int useNum, int haveNum)
	{
		// Setting Name
		Text nameText = prefab.transform.Find("NameText").gameObject.GetComponent<Text>();
		nameText.text = name;

		// Setting UseNum
		Text useText = prefab.transform.Find("UseText").gameObject.GetComponent<Text>();
		useText.text = useNum.ToString();

		// Setting HaveNum
		Text haveText = prefab.transform.Find("HaveText").gameObject.GetComponent<Text>();
		haveText.text = haveNum.ToString();

		if(useNum > haveNum)
		{
			nameText.color = Color.red;
			useText.color = Color.red;
			haveText.color = Color.red;
			return false;
		}

		return true;
	}

	/// <summary>
	/// Components are checked in order. Anything without tool, weapon or armor stats is classed as
	/// a material.
	/// </summary>
	protected ConstData.ITEM_KIND getDataKind(GameObject obj)
	{
		AttackToolStats atks = obj.GetComponent<AttackToolStats>();
		if(atks)
			return ConstData.ITEM_KIND.TOOL;

		// 道具
		HealToolStats hts = obj.GetComponent<HealToolStats>();
		if(hts)
			return ConstData.ITEM_KIND.TOOL;

		WeaponStats ws = obj.GetComponent<WeaponStats>();
		if(ws)
			return ConstData.ITEM_KIND.WEAPON;

		ArmorStats ams = obj.GetComponent<ArmorStats>();
		if(ams)
			return ConstData.ITEM_KIND.ARMOR;
		
		return ConstData.ITEM_KIND.MATERIAL;
	}
	#endregion 関数
}
