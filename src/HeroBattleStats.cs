/*
 * Holds the hero's battle numbers and keeps them in step with the equipped items, PlayerPrefs and
 * the weapon and armor windows on DungeonCtrl. Start reads max HP, equips the weapon and armor
 * whose inventory indices are stored in PlayerPrefs, then draws the status icons. GetWeaponStats
 * and GetArmorStats turn an index into power or defence, element and window text, falling back to
 * the Weapon00 or Armor00 resource and index 999 when the index is past the list. ConsumeWeapon
 * and ConsumeArmor remove one durability point through the inventory bag and revert to that
 * fallback once it reaches zero. CheckCondition lays out up to three status icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroBattleStats : MonoBehaviour
{

	public GameObject _equipWeapon;		//現在装備する武器

	public GameObject _equipArmor;		//現在装備する防具

	public int _MaxHP;					//データセットしたPlayerのMAXHP値を入れる

	public int _HP;						//ステータスマネージャーからポイントをもらう

	public int _power;					//武器の情報から攻撃力を持ってくる

	public int _defence;				//防具の情報から防御力を持ってくる

	/// <summary>
	/// ArmorStats._elementType is converted by its int value, so the order of these members must
	/// line up with that enum's order.
	/// </summary>
	public enum ElementType
	{
		Normal,
		Fire,
		Water,
		Wood,
	}


	public ElementType _elementType_Defence;//防具から防御時の属性を持ってくる

	[HideInInspector]
	public bool _isPoison;				//毒状態か

	[HideInInspector]
	public bool _isParalyzed;			//麻痺状態か

	[HideInInspector]
	public bool _isConfusion;			//混乱状態か

	[HideInInspector]
	public GameObject _weaponEffect;	//武器の攻撃エフェクト情報から持ってくる

	public Transform _handPosition;		//装備した武器を持つ場所

	/// <summary>
	/// Only one instance is held at a time: GetWeaponStats destroys the previous one before making
	/// the next, and ConsumeWeapon destroys it when the weapon breaks.
	/// </summary>
	private GameObject _weaponObject;   //装備した武器のオブジェクト生成用


	[HideInInspector]
	public PlayerInventory _myInventory;//武器操作のためにインベントリーを持ってくる

	[HideInInspector]
	public DungeonCtrl _myDungeonCtrl;	//ステータスウインドウ操作のためにダンジョンコントローラーを持ってくる

	/// <summary>
	/// 999 means bare hands; the equip and consume methods write this field and the matching
	/// PlayerPrefs key together.
	/// </summary>
	public int _equipWeaponInventoryNum;//インベントリーのどのインデックスか記憶

	public int _equipArmorInventoryNum;//インベントリーのどのインデックスか記憶

	void Start ()
	{
		// Both references must be found before the equip calls below, which read the inventory
		// lists and the DungeonCtrl windows.
		_myInventory = FindObjectOfType<PlayerInventory>().GetComponent<PlayerInventory>();
		_myDungeonCtrl = FindObjectOfType<DungeonCtrl>();

		//MAXHPを取得してくる
		_MaxHP = PlayerStats.PLAYER_MAX_HP;

		//武器情報を持ってくる
		GetWeaponStats(PlayerPrefs.GetInt("EquipWeaponInventoryNum", 0));

		//防具情報を持ってくる
		GetArmorStats(PlayerPrefs.GetInt("EquipArmorInventoryNum", 0));

		// Runs last so the icons match the current status flags, which are false unless another
		// script has set them.
		CheckCondition();
	}

	/// <summary>武器を装備</summary>
	public void GetWeaponStats(int ListNum)
	{
		//現在装備中の武器オブジェクト削除
		if(_weaponObject != null)
		Destroy(_weaponObject);



		//現在装備に設定
		PlayerPrefs.SetInt("EquipWeaponInventoryNum", ListNum);
		// The requested index is stored first and then replaced with 999 below if it falls past
		// the list.
		_equipWeaponInventoryNum = ListNum;


		//武器を持つ
		if(ListNum < _myInventory._weaponList.Count)
		{
			//リストの武器情報を取得
			_equipWeapon = _myInventory._weaponList[ListNum].ItemObject;

			//リストの耐久値を取得
			_equipWeapon.GetComponent<WeaponStats>().Durable = _myInventory._weaponList[ListNum].Durable;

			//ウインドウを更新
			_myDungeonCtrl._weaponWindow.transform.Find("Text").GetComponent<Text>().text = _equipWeapon.GetComponent<BaseItemStats>().Name;
			_myDungeonCtrl._weaponWindow.transform.Find("Num").GetComponent<Text>().text = "：" + _equipWeapon.GetComponent<WeaponStats>().Durable.ToString();

			// A weapon with two or fewer uses left shows the near-break marker.
			if(_equipWeapon.GetComponent<WeaponStats>().Durable <= 2)
			_myDungeonCtrl._weaponWindow.transform.Find("NearBreak").gameObject.SetActive(true);
			else
			_myDungeonCtrl._weaponWindow.transform.Find("NearBreak").gameObject.SetActive(false);
		}
		//素手になる
		else
		{
			PlayerPrefs.SetInt("EquipWeaponInventoryNum", 999);
			_equipWeaponInventoryNum = 999;
			// Example: passing 999 with five weapons fails the bounds check and ends here, which
			// is why 999 also serves as the unequip request.
			_equipWeapon = Resources.Load ("Weapon00") as GameObject;

			//ウインドウを更新
			_myDungeonCtrl._weaponWindow.transform.Find("Text").GetComponent<Text>().text = _equipWeapon.GetComponent<BaseItemStats>().Name;
			// Bare hands have no durability, so the window shows infinity.
			_myDungeonCtrl._weaponWindow.transform.Find("Num").GetComponent<Text>().text = "：∞";

			_myDungeonCtrl._weaponWindow.transform.Find("NearBreak").gameObject.SetActive(false);
		}

		//_equipWeaponの武器を攻撃力に採用
		_power = _equipWeapon.GetComponent<WeaponStats>()._power;

		//そのエフェクトを武器に設定
		_weaponEffect = _equipWeapon.GetComponent<WeaponStats>()._weaponEffect;

		//ハンドポジションに装備した武器を生成
		_weaponObject = Instantiate(_equipWeapon, _handPosition.position, Quaternion.identity, _handPosition);
	}

	/// <summary>武器を消費する</summary>
	public bool ConsumeWeapon()
	{
		// With bare hands (999), this check and the window check below both fail, so nothing is
		// consumed and false is returned.
		if(PlayerPrefs.GetInt("EquipWeaponInventoryNum") < _myInventory._weaponList.Count)
		{
			// The old value is captured before the bag call, which receives both the old and the
			// new value (old − 1).
			int old = _myInventory._weaponList[_equipWeaponInventoryNum].Durable;

			Debug.Log("武器消耗:" + "Old:" + old +  "Inventry:" + _myInventory._weaponList[_equipWeaponInventoryNum].Durable + "equipWeaponIndex:" + _equipWeaponInventoryNum);
			//リストの耐久値を1減らす
			_myInventory._weaponBag.updateDurableItem(_equipWeaponInventoryNum, old, old - 1, ConstData.ITEM_KIND.WEAPON);


			//リストの中の武器が壊れた時
			if(_myInventory._weaponList[_equipWeaponInventoryNum].Durable <= 0)
			{
				//壊れた武器を消す
				_myInventory._weaponBag.removeDurableItemInBagIndex(_equipWeaponInventoryNum, ConstData.ITEM_KIND.WEAPON);

				//オブジェクトを削除
				Destroy (_weaponObject);

				//武器を素手にする
				_equipWeapon = Resources.Load ("Weapon00") as GameObject;
				//現在装備に設定
				PlayerPrefs.SetInt("EquipWeaponInventoryNum", 999);
				_equipWeaponInventoryNum = 999;

				//素手の武器を攻撃力に採用
				_power = _equipWeapon.GetComponent<WeaponStats>()._power;
				_weaponEffect = _equipWeapon.GetComponent<WeaponStats>()._weaponEffect;

				//ウインドウを更新
				_myDungeonCtrl._weaponWindow.transform.Find("Text").GetComponent<Text>().text = _equipWeapon.GetComponent<BaseItemStats>().Name;
				_myDungeonCtrl._weaponWindow.transform.Find("Num").GetComponent<Text>().text = "：∞";

				_myDungeonCtrl._weaponWindow.transform.Find("NearBreak").gameObject.SetActive(false);

				// True tells the caller that the weapon broke on this call; every other path
				// returns false.
				return true;
			}
		}

		//装備中の武器の情報をウィンドウに通知
		if(_equipWeaponInventoryNum < _myInventory._weaponList.Count)
		{
			//ウインドウを更新
			_myDungeonCtrl._weaponWindow.transform.Find("Text").GetComponent<Text>().text = _equipWeapon.GetComponent<BaseItemStats>().Name;
			// Durability is read back from the list after the bag update rather than from the
			// WeaponStats component.
			_myDungeonCtrl._weaponWindow.transform.Find("Num").GetComponent<Text>().text = "：" + _myInventory._weaponList[_equipWeaponInventoryNum].Durable.ToString();

			//耐久値が残り２以下になったらウインドウ表示
			if(_myInventory._weaponList[_equipWeaponInventoryNum].Durable <= 2)
			_myDungeonCtrl._weaponWindow.transform.Find("NearBreak").gameObject.SetActive(true);
			else
			_myDungeonCtrl._weaponWindow.transform.Find("NearBreak").gameObject.SetActive(false);

		}

		return false;
	}


	/// <summary>防具を装備</summary>
	public void GetArmorStats(int ListNum)
	{
		// Mirrors GetWeaponStats, except that armor has no held model, so nothing is instantiated
		// or destroyed.
		PlayerPrefs.SetInt("EquipArmorInventoryNum", ListNum);
		_equipArmorInventoryNum = ListNum;

		_equipArmorInventoryNum = ListNum;

		//防具を持つ
		if(ListNum < _myInventory._armorList.Count)
		{
			//リストの防具情報を取得
			_equipArmor = _myInventory._armorList[ListNum].ItemObject;

			//リストの防具の耐久値を取得
			_equipArmor.GetComponent<ArmorStats>().Durable = _myInventory._armorList[ListNum].Durable;

			//ウインドウを更新
			_myDungeonCtrl._armorWindow.transform.Find("Text").GetComponent<Text>().text = _equipArmor.GetComponent<BaseItemStats>().Name;
			_myDungeonCtrl._armorWindow.transform.Find("Num").GetComponent<Text>().text = "：" + _equipArmor.GetComponent<ArmorStats>().Durable.ToString();
			if(_equipArmor.GetComponent<ArmorStats>().Durable <= 2)
			_myDungeonCtrl._armorWindow.transform.Find("NearBreak").gameObject.SetActive(true);
			else
			_myDungeonCtrl._armorWindow.transform.Find("NearBreak").gameObject.SetActive(false);
		}
		//素手になる
		else
		{
			PlayerPrefs.SetInt("EquipArmorInventoryNum", 999);
			_equipArmorInventoryNum = 999;
			_equipArmor = Resources.Load ("Armor00") as GameObject;

			//ウインドウを更新
			_myDungeonCtrl._armorWindow.transform.Find("Text").GetComponent<Text>().text = _equipArmor.GetComponent<BaseItemStats>().Name;
			_myDungeonCtrl._armorWindow.transform.Find("Num").GetComponent<Text>().text = "：∞";

			_myDungeonCtrl._armorWindow.transform.Find("NearBreak").gameObject.SetActive(false);
		}

		//_equipArmorの防具を防御力に採用
		_defence = _equipArmor.GetComponent<ArmorStats>()._defence;

		//_equipArmorの防具の属性を取得
		_elementType_Defence = (ElementType)System.Enum.ToObject(typeof(ElementType), (int)_equipArmor.GetComponent<ArmorStats>()._elementType);
	}

	/// <summary>防具を消費する</summary>
	public bool ConsumeArmor()
	{
		// With bare armor (999), both bounds checks fail, so nothing is consumed and false is
		// returned.
		if(PlayerPrefs.GetInt("EquipArmorInventoryNum") < _myInventory._armorList.Count)
		{
			int old = _myInventory._armorList[_equipArmorInventoryNum].Durable;

			Debug.Log("防具消耗:" + "Old:" + old +  "Inventry:" + _myInventory._armorList[_equipArmorInventoryNum].Durable + "equipArmorIndex:" + _equipArmorInventoryNum);
			//リストの耐久値を1減らす
			_myInventory._armorBag.updateDurableItem(_equipArmorInventoryNum, old, old - 1, ConstData.ITEM_KIND.ARMOR);

			//リストの中の防具が壊れた時
			if(_myInventory._armorList[_equipArmorInventoryNum].Durable <= 0)
			{
				//壊れた防具を消す
				_myInventory._armorBag.removeDurableItemInBagIndex(_equipArmorInventoryNum, ConstData.ITEM_KIND.ARMOR);


				//防具を素手にする
				_equipArmor = Resources.Load ("Armor00") as GameObject;
				//現在装備に設定
				PlayerPrefs.SetInt("EquipArmorInventoryNum", 999);
				_equipArmorInventoryNum = 999;

				//素手の防具を防御力に採用
				_defence = _equipArmor.GetComponent<ArmorStats>()._defence;
				// The element is converted by its int value into this class's ElementType.
				_elementType_Defence = (ElementType)System.Enum.ToObject(typeof(ElementType), (int)_equipArmor.GetComponent<ArmorStats>()._elementType);

				//ウインドウを更新
				_myDungeonCtrl._armorWindow.transform.Find("Text").GetComponent<Text>().text = _equipArmor.GetComponent<BaseItemStats>().Name;
				_myDungeonCtrl._armorWindow.transform.Find("Num").GetComponent<Text>().text = "：∞";

				_myDungeonCtrl._armorWindow.transform.Find("NearBreak").gameObject.SetActive(false);

				// True tells the caller that the armor broke on this call.
				return true;
			}
		}

		//装備中の防具の情報をウィンドウに通知
		if(_equipArmorInventoryNum < _myInventory._armorList.Count)
		{
			//ウインドウを更新
			_myDungeonCtrl._armorWindow.transform.Find("Text").GetComponent<Text>().text = _equipArmor.GetComponent<BaseItemStats>().Name;
			_myDungeonCtrl._armorWindow.transform.Find("Num").GetComponent<Text>().text = "：" + _myInventory._armorList[_equipArmorInventoryNum].Durable.ToString();

			//耐久値が残り２以下になったらウインドウ表示
			if(_myInventory._armorList[_equipArmorInventoryNum].Durable <= 2)
			_myDungeonCtrl._armorWindow.transform.Find("NearBreak").gameObject.SetActive(true);
			else
			_myDungeonCtrl._armorWindow.transform.Find("NearBreak").gameObject.SetActive(false);
		}

		return false;
	}

	/// <summary>自身の状態異常を確認する</summary>
	public void CheckCondition()
	{
		// Each Find path must match the child names exactly as spelled in the hierarchy.
		GameObject Condition = transform.Find("ConditonFrame").gameObject;

		Transform slotL = transform.Find("ConditonFrame/Slot_Left");
		Transform slotM = transform.Find("ConditonFrame/Slot_Middle");
		Transform slotR = transform.Find("ConditonFrame/Slot_Right");

		GameObject _poison = transform.Find("ConditonFrame/Poison").gameObject;
		GameObject _paralyze = transform.Find("ConditonFrame/Paralyze").gameObject;
		GameObject _confuse = transform.Find("ConditonFrame/Confuse").gameObject;

		// Everything is hidden first so that icons from an earlier call don't stay visible.
		slotL.gameObject.SetActive(false);
		slotM.gameObject.SetActive(false);
		slotR.gameObject.SetActive(false);

		_poison.SetActive(false);
		_paralyze.SetActive(false);
		_confuse.SetActive(false);


		int conditionCount = 0;

		int _poisonNum = _isPoison == true ? 1 : 0;
		int _paralyzeNum = _isParalyzed == true ? 1 : 0;
		int _confuseNum = _isConfusion == true ? 1 : 0;

		// The count picks the layout: one effect takes the middle slot, two take left and right,
		// and three fill left, middle and right.
		conditionCount = _poisonNum + _paralyzeNum + _confuseNum;

		if(conditionCount > 0)
		{
			Condition.SetActive(true);

			switch(conditionCount)
			{
				//条件が１つの場合
			case 1:
				if(_isPoison)
				{
					_poison.SetActive(true);
					_poison.transform.position = slotM.position;
				}

				if(_isParalyzed)
				{
					_paralyze.SetActive(true);
					_paralyze.transform.position = slotM.position;
				}

				if(_isConfusion)
				{
					_confuse.SetActive(true);
					_confuse.transform.position = slotM.position;
				}

				break;

				//条件が２つの場合
			case 2:
				// When the count is 2, exactly one of these three pairs holds, and the effect
				// earlier in the order poison, paralysis, confusion goes left.
				if(_isPoison && _isParalyzed)
				{
					_poison.SetActive(true);
					_poison.transform.position = slotL.position;

					_paralyze.SetActive(true);
					_paralyze.transform.position = slotR.position;
				}

				if(_isPoison && _isConfusion)
				{
					_poison.SetActive(true);
					_poison.transform.position = slotL.position;

					_confuse.SetActive(true);
					_confuse.transform.position = slotR.position;
				}


				if(_isParalyzed && _isConfusion)
				{
					_paralyze.SetActive(true);
					_paralyze.transform.position = slotL.position;

					_confuse.SetActive(true);
					_confuse.transform.position = slotR.position;
				}
				break;

				//３つ状態異常にかかってる場合
			case 3:
				_poison.SetActive(true);
				_poison.transform.position = slotL.position;

				_paralyze.SetActive(true);
				_paralyze.transform.position = slotM.position;

				_confuse.SetActive(true);
				_confuse.transform.position = slotR.position;
				break;
			}
		}
		else
		{
			// With no active effect, the whole frame is hidden.
			Condition.SetActive(false);
		}
	}
}
