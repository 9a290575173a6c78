/*
 * Reports the CanvasScaler's reference resolution and a uniform scale from that resolution to the
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDisplayScale : MonoBehaviour
{
	[SerializeField] private CanvasScaler _scaler = null;

	// 縮小率を返す
	public Vector2 getDisplayScale()
	{
		float w = Screen.width / _scaler.referenceResolution.x;
		float h = Screen.height / _scaler.referenceResolution.y;
		// The smaller ratio wins: a 540×1920 screen on a 1080×1920 reference gives 0.5.
		float scale = (w> h) ? h : w;

		return new Vector2(scale, scale);
	}

	// 元の大きさを返す
	public Vector2 getDisplayBaseSize()
	{
		float toW = _scaler.referenceResolution.x;
		float toH = _scaler.referenceResolution.y;

		return new Vector2(toW,toH);
	}
}
