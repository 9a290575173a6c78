/*
 * Spawns a cloud every 15 seconds once Parent has been set, checking each frame until then. Each
 * cloud is a small, normal or big prefab, placed under Parent at a random height and given the
 * shared GameDisplayScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCloudCreator : MonoBehaviour
{
	[SerializeField] GameObject _cloudBigObject = null;
	[SerializeField] GameObject _cloudSmallObject = null;
	[SerializeField] GameObject _cloudNormalObject = null;
	GameObject _parent = null;

	public GameObject Parent
	{
		set { _parent = value; }
	}

	[SerializeField] GameDisplayScale _scaler = null;
	
	void Start()
	{
		StartCoroutine("createClouds");
	}

	IEnumerator createClouds()
	{
		while (true)
		{
			if (_parent == null)
			{
				yield return null;
				continue;
			}

			float random = Random.Range(0f, 1f);
			createCloud(random);
			yield return new WaitForSeconds(15);
		}
	}

	void createCloud(float r)
	{
		GameObject cloudObject = _cloudBigObject;
		// r up to 0.4 gives small, up to 0.8 normal, and the rest big, which is roughly 40, 40 and
		// 20 percent.
		if (r <= 0.4f)
		{
			cloudObject = _cloudSmallObject;
		}
		else if (r <= 0.8f)
		{
			cloudObject = _cloudNormalObject;
		}
		GameObject newCloud = 
				GameObject.Instantiate(cloudObject, _parent.transform);

		// 一番下にしたら一番前に表示される
		newCloud.transform.SetParent(_parent.transform);
		newCloud.transform.SetAsFirstSibling();

		// 座標調整
		Vector3 pos = newCloud.transform.localPosition;
		float yPos = Random.Range(0, calcMaxHeight());
		pos.y = yPos;
		newCloud.transform.localPosition = pos;

		// ディスプレイスケール設定
		GameCloud cloud = newCloud.GetComponent<GameCloud>();
		cloud.DisplayScale = _scaler;
	}

	// 地上から雲OBJを追加していく高さ計算
	float calcMaxHeight()
	{
		int floor = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_FLOOR);
		floor++;

		Vector2 baseSize = _scaler.getDisplayBaseSize();

		// 1マス108
		float maxHeight = floor * 108f;
		// Height grows by 108 per floor, one floor above the stored count, but never drops below
		// half the reference height. For example, 3 floors give 4 × 108 = 432, which is raised to
		// 960 for a reference height of 1920.
		maxHeight = maxHeight <= (baseSize.y / 2) ? (baseSize.y / 2) : maxHeight;
		return maxHeight;
	}
}
