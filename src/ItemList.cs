/*
 * A ScriptableObject asset that holds four inspector-ordered lists of item prefabs for weapons,
 * armor, tools and materials. Each list is serialized privately and exposed through a get-only
 * property. The property returns the list itself, so callers can still add or remove entries.
 */
using UnityEngine;
using System.Collections.Generic;
using SubjectNerd.Utilities;

/// <summary>アイテムリスト</summary>
public class ItemList : ScriptableObject {

	/// <summary>武器リスト</summary>
	[Reorderable]
    [SerializeField]
    private List<GameObject> _weaponList = new List<GameObject>(); 
    public List<GameObject> WeaponList { get { return _weaponList; } }

	/// <summary>防具リスト</summary>
	[Reorderable]
    [SerializeField]
    private List<GameObject> _armorList = new List<GameObject>(); 
    public List<GameObject> ArmorList { get { return _armorList; } }

	/// <summary>アイテムリスト</summary>
	[Reorderable]
    [SerializeField]
    private List<GameObject> _toolList = new List<GameObject>(); 
    public List<GameObject> ToolList { get { return _toolList; } }

	/// <summary>素材リスト</summary>
	[Reorderable]
    [SerializeField]
    private List<GameObject> _materialList = new List<GameObject>(); 
    public List<GameObject> MaterialList { get { return _materialList; } }
}
