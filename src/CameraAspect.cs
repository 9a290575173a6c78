/*
 * Fits the camera viewport to the _sizeH:_sizeW height-to-width ratio once at startup, centred on
 * screen, then removes this component.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour {

	public float _sizeH = 1136f;
	public float _sizeW=  640f;

	private void Awake()
	{
		var c = gameObject.GetComponent<Camera>();
		var targetHeightPer = this._sizeH / this._sizeW;
		float heightPer = (float)Screen.height / (float)Screen.width;
		
		float rectHeight;
		
		// For a 768x1024 screen, the target 1.775 exceeds 1.333, so the width becomes 0.751 with
		// bars at the sides.
		if (targetHeightPer > heightPer)
		{
			rectHeight = heightPer / targetHeightPer;
			c.rect = new Rect((1.0f - rectHeight) * 0.5f, 0, rectHeight, 1.0f);
		}
		else
		{
			rectHeight = targetHeightPer / heightPer;
			c.rect = new Rect(0, (1.0f - rectHeight) * 0.5f, 1.0f, rectHeight);
		}
		Destroy(this);
	}
}
