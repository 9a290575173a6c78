/*
 * Runs scene changes behind a fading image, using one instance that persists across loads.
 * LoadLevel sets isFading and starts transScene. It raises the alpha from 0 to 1, loads the scene,
 * lowers the alpha back to 0 and only then clears isFading, so any request made in that span is
 * dropped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// シーン遷移のフェード。フェードアウト→シーン読み込み→フェードインの間 isFading が true になる
/// </summary>
public class FadeManager : MonoBehaviour
{
	private static FadeManager _instance;

	//フェード中か否か
	public bool isFading = false;

	//暗転に使う画像（無ければ暗転は描かない）
	[SerializeField]
	private Image _fadeImage;

	public static FadeManager Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = (FadeManager)FindObjectOfType(typeof(FadeManager));
				if( _instance == null )
				{
					Debug.LogError(typeof(FadeManager) + "is nothing");
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		// A copy that comes with a newly loaded scene finds the kept instance and destroys itself.
		if( this != Instance )
		{
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// fadeOutTime秒で暗転してからシーンを読み込み、fadeInTime秒で明ける。フェード中の依頼は受けない
	/// </summary>
	public void LoadLevel( string sceneName, float fadeOutTime, float fadeInTime )
	{
		if( isFading )
		{
			return;
		}
		isFading = true;
		StartCoroutine(transScene(sceneName, fadeOutTime, fadeInTime));
	}

	private IEnumerator transScene( string sceneName, float fadeOutTime, float fadeInTime )
	{
		float time = 0;
		while( time < fadeOutTime )
		{
			setAlpha(time / fadeOutTime);
			time += Time.deltaTime;
			yield return null;
		}
		setAlpha(1);
		SceneManager.LoadScene(sceneName);
		// Waits one frame after LoadScene so the fade-in begins with the new scene in place.
		yield return null;

		time = 0;
		while( time < fadeInTime )
		{
			setAlpha(1 - time / fadeInTime);
			time += Time.deltaTime;
			yield return null;
		}
		setAlpha(0);
		isFading = false;
	}

	private void setAlpha( float alpha )
	{
		// Without an image the timing still runs, so isFading still lasts through both fades.
		if( _fadeImage == null )
		{
			return;
		}
		Color color = _fadeImage.color;
		color.a = alpha;
		_fadeImage.color = color;
	}
}
