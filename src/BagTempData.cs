/*
 * Holds the data for an equipment swap: the old equipment with its durability, and the new
 * equipment with its durability and bag index. Other components read and write it through plain
 * properties. BagProductWindowCreator clears the old pair each time it builds a window.
 */
using UnityEngine;

public class BagTempData : BaseTempData
{
	#region フィールド変数
	[SerializeField]
	private GameObject _oldEquipment;
	[SerializeField]
	private int _oldDurable;
	[SerializeField]
	private GameObject _newEquipment;
	[SerializeField]
	private int _newDurable;
	[SerializeField]
	private int _newIndex;
	#endregion フィールド変数

	#region プロパティ
	public GameObject OldEquipment { get { return _oldEquipment; } set { _oldEquipment = value; } }
	public int OldDurable { get { return _oldDurable; } set { _oldDurable = value; } }
	public GameObject NewEquipment { get { return _newEquipment; } set { _newEquipment = value; } }
	public int NewDurable { get { return _newDurable; } set { _newDurable = value; } }
	public int NewIndex { get { return _newIndex; } set { _newIndex = value; } }
	#endregion プロパティ
}
