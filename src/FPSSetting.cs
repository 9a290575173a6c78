/*
 * Sets a 60 FPS target and turns vsync off so that target applies.
 */
using UnityEngine;

public class FPSSetting : MonoBehaviour
{
    private void Awake()
	{
		//縦同期用パラメータ、画面更新と同期して処理を繰り返す。
		QualitySettings.vSyncCount = 0;
		
		//フレームレート
        Application.targetFrameRate = 60;
	}
}
