/*
 * Keeps one persistent reward-video controller that plays a video on request and reacts to the
 * status callbacks the video utility sends back. Awake resolves the singleton, finds the utility
 * object by name, initializes it and registers this game object as the callback target, so
 * playMovieReward works only after that setup. A finished video restores the player's HP to
 * maximum, refreshes stats and opens a heal window. A failure registers this object as the
 * callback target again, and closing the video requests a fresh AdMob banner.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AdfurikunMovieRewardManager : MonoBehaviour
{
    private AdfurikunMovieRewardUtility _movieRewardAd;
    /// <summary>
    /// Set to true only by a PREPARE_SUCCESS callback and cleared by FINISH or NONE; START and
    /// CLOSE leave it unchanged, and getRewardOK reads it.
    /// </summary>
    private bool _isRewardOK = false;


    private static AdfurikunMovieRewardManager _instanceAdfurikun;
    public static AdfurikunMovieRewardManager InstanceAdfurikun
    {
        get
        {
            if (_instanceAdfurikun == null)
            {
                _instanceAdfurikun = (AdfurikunMovieRewardManager)FindObjectOfType(typeof(AdfurikunMovieRewardManager));

                if (_instanceAdfurikun == null)
                {
                    Debug.LogError(typeof(AdfurikunMovieRewardManager) + "is nothing");
                }
            }

            return _instanceAdfurikun;
        }
    }

    public void Awake()
    {
        // The getter caches whichever instance it finds first, so a later duplicate, such as one
        // brought in by a new scene, destroys its own game object and skips the setup below.
        if (this != InstanceAdfurikun)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);

		// Requires a scene object with exactly this name that carries the utility component;
		// GameObject.Find returns null otherwise, and GetComponent then throws.
		_movieRewardAd = GameObject.Find( "AdfurikunMovieRewardUtility" ).GetComponent<AdfurikunMovieRewardUtility>();

		_movieRewardAd.initializeMovieReward();
		// Registers this object as the receiver of the status callbacks handled by
		// MovieRewardCallback.
		_movieRewardAd.setMovieRewardSrcObject( gameObject );
	}

	public void playMovieReward()
	{
		// 再生
		_movieRewardAd.playMovieReward();
	}

	//call back( context )
	void MovieRewardCallback( ArrayList vars )
	{
		// ステータス
		int adfmovieStatus = (int)( vars[ 0 ] );
		string appID = (string)( vars[ 1 ] );
		string adnetworkKey = (string)( vars[ 2 ] );

		// ステータス区分
		switch( adfmovieStatus )
		{
		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_SUCCESS:
			// 準備OK
			_isRewardOK = true;
			Debug.Log ("動画 準備完了");
			break;

		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.START:
			// 再生開始
			Debug.Log ("動画 再生");
			break;

		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISH:
			// 報酬付与
			_isRewardOK = false;
			Screen.orientation = ScreenOrientation.Portrait;

			// 回復
			PlayerStats.PLAYER_CURRENT_HP = PlayerStats.PLAYER_MAX_HP;
			PlayerStats.InstancePlayerStats.UpdateStats(UnityEngine.SceneManagement.SceneManager.GetActiveScene(), UnityEngine.SceneManagement.SceneManager.GetActiveScene());
			GameObject.Find ("Canvas").transform.Find("FullHealWindow").gameObject.SetActive(true);

			Debug.Log ("動画 再生完了");
			break;

		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.NONE:
			// 失敗
			Screen.orientation = ScreenOrientation.Portrait;
			_isRewardOK = false;
			
			// リロード
			_movieRewardAd.setMovieRewardSrcObject( this.gameObject );
			Debug.Log ("動画 再生失敗");
			break;
		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
			//動画ホーム画面を閉じたとき
			Screen.orientation = ScreenOrientation.Portrait;
			Debug.Log ("動画を閉じた");
			AdmobManager.InstanceAdmob.requestAdMobBanner();
			break;

		default:
			break;
		}
	}

	public bool getRewardOK()
	{
		return _isRewardOK;
	}
}
