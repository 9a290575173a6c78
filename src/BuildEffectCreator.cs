/*
 * Spawns build-animation effects from a prefab list by fixed slot: 0 is smoke, 1 shine, 2 and 3
 * hammer, and 4 old man.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildEffectCreator : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	private List<GameObject> _effectPrefabList;

	[SerializeField]
	private GameObject _effectParent;
	[SerializeField]
	private GameObject _oldmanPrent;
	#endregion フィールド変数

	#region プロパティ
	public GameObject EffectParent { set { _effectParent = value; } }
	public GameObject OldmanParent { set { _oldmanPrent = value; } }
	#endregion プロパティ

	#region 関数
	public void createBuildSmokeEffect(GameObject room, Vector2 pos)
	{
		createBuildEffect(room, pos, 0, _effectParent);
	}

	public void createBuildShineEffect(GameObject room, Vector2 pos)
	{
		createBuildEffect(room, pos, 1, _effectParent);
	}

	public void createBuildHammerEffect(GameObject room, Vector2 pos)
	{
		int index = 2;
		// Slot 3 is used at or right of x = 0 and slot 2 to its left; the hammer is placed 24
		// units lower than pos.
		if(pos.x >= 0f) index = 3;
		pos = new Vector2(pos.x, pos.y-24);
		createBuildEffect(room, pos, index, _effectParent);
	}

	public void createBuildOldmanEffect(GameObject room, Vector2 pos, float scale)
	{
		GameObject oldman = createBuildEffect(room, pos, 4, _oldmanPrent);
		Vector3 newScale = oldman.transform.localScale;
		// Only the x scale is replaced, so passing -1, for example, mirrors the old man
		// horizontally.
		newScale.x = scale;
		oldman.transform.localScale = newScale;
	}

	private GameObject createBuildEffect(GameObject room, Vector2 pos, int index, GameObject parent)
	{
		// Created under room so that pos is applied relative to the room. It is then reparented to
		// parent, and SetParent keeps the world position by default, so the effect stays where it
		// was placed.
		GameObject effect = GameObject.Instantiate(_effectPrefabList[index], room.transform);
		effect.transform.SetParent(room.transform);
		effect.transform.localPosition = pos;
		effect.transform.SetParent(parent.transform);
		return effect;
	}
	#endregion 関数
}
