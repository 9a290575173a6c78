/*
 * Moves a cloud sideways across the screen and destroys it once it is 100 units past the far edge.
 * Start picks a random direction and a speed of 3 to 10 units per second, and DisplayScale must be
 * set before Start runs.
 */
using UnityEngine;

public class GameCloud : MonoBehaviour
{
	GameDisplayScale _displayScale;

	bool _rightMove = true;

	float _cloudSpeed = 30;

	public GameDisplayScale DisplayScale
	{
		set { _displayScale = value; }
	}

	// Use this for initialization
	void Start ()
	{
		_rightMove = Random.Range(0f,1f )< 0.5f ? true : false;
		_cloudSpeed = Random.Range(3f, 10f);
		float baseW = _displayScale.getDisplayBaseSize().x;
		RectTransform rect = gameObject.GetComponent<RectTransform>();
		Vector3 startPos = transform.localPosition;
		startPos.x = baseW / 2f + rect.sizeDelta.x / 2f;
		if (_rightMove)
		{
			// The cloud starts just past the edge it moves away from: with base width 1080 and
			// cloud width 200, a rightward cloud starts at -640.
			startPos.x = -baseW / 2f - rect.sizeDelta.x / 2f;
		}
		transform.localPosition = startPos;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float speed = _cloudSpeed * Time.deltaTime;
		if (!_rightMove)
		{
			speed *= -1;
		}
		Vector3 pos = transform.localPosition;
		pos.x += speed;
		transform.localPosition = pos;

		// 画面端まで来たら消す
		float baseW = _displayScale.getDisplayBaseSize().x;
		if (speed < 0)
		{
			if (-baseW / 2f - 100f > transform.localPosition.x)
			{
				DestroyObject(gameObject);
			}
		}
		else if (speed > 0)
		{
			if (baseW / 2f + 100f < transform.localPosition.x)
			{
				DestroyObject(gameObject);
			}
		}
	}
}
