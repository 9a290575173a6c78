/*
 * Owns a single persistent banner ad and interstitial ad, creates them in Awake, and rebuilds them
 * when the app resumes. It also quits the app on the back key when no dungeon is active. Both
 * request methods return early while their view exists, so a caller that wants a fresh ad must
 * destroy the view and set the field to null first, as requestAdMobBanner and the interstitial
 * event handlers do. Closing or clicking an interstitial tears it down and loads the next one,
 * while a load failure only clears it, which leaves showInterstitial doing nothing until the next
 * request.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {
	public string _iosBannerUnitId;
	public string _iosInterstitialUnitId;
	public string _androidBannerUnitId;
	public string _androidInterstitialUnitId;

	private BannerView _bannerView;
	private InterstitialAd _interstitialView;

	private static AdmobManager _instanceAdmob;

	public static AdmobManager InstanceAdmob
	{
		get
		{
			if (_instanceAdmob == null)
			{
				_instanceAdmob = (AdmobManager)FindObjectOfType(typeof(AdmobManager));
				
				if (_instanceAdmob == null)
				{
					Debug.LogError(typeof(AdmobManager) + "is nothing");
				}
			}
			
			return _instanceAdmob;
		}
	}
	
	public void Awake()
	{
		// Duplicates destroy themselves before reaching the ad requests, so the surviving instance
		// is the only one that creates a banner and an interstitial.
		if (this != InstanceAdmob)
		{
			Destroy(this.gameObject);
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);
		
		requestBanner();
		requestInterstitial();
	} 

	void Update()
	{

		//BACKキー
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{

			// While a DungeonCtrl exists in the scene, the back key is ignored.
			DungeonCtrl dungeonCtrl = FindObjectOfType<DungeonCtrl>();
			if (dungeonCtrl != null)
			{
				return;
			}


			// Recomputed before the notification is registered, so it uses the current HP. Example:
			// max 10, current 7, TIME_TO_HEAL 60, _healTimeCount 45 gives 3*60 - (60-45) = 165.
			PlayerStats.HEAL_COMPLETE_TIME = (PlayerStats.PLAYER_MAX_HP - PlayerStats.PLAYER_CURRENT_HP) * (PlayerStats.TIME_TO_HEAL) - (PlayerStats.TIME_TO_HEAL - PlayerStats.InstancePlayerStats._healTimeCount);

			//回復通知　
			if (PlayerStats.HEAL_COMPLETE_TIME > 0)	//回復中じゃなかったら通知しない
			{
				//OPTIONS画面で設定ができる
				if (PlayerPrefs.GetInt(DataKey.DATAKEY_INT_NOTICE) == 1)
					UniLocalNotification.Register(PlayerStats.HEAL_COMPLETE_TIME, "たいりょく が ぜんかいふく した!", "勇者のマンション");
			}
			// Saved before Application.Quit so preferences written during this session are written
			// to disk.
			PlayerPrefs.Save();

			Debug.Log("ポーズ時次の回復まで" + PlayerPrefs.GetInt("LastHealCount"));

			//アプリを終了
			Application.Quit();
			return;
		}
	}

	void OnDestroy()
	{
		Debug.Log("AdMob OnDestroy banner:" + _bannerView + " interstitial:" + _interstitialView);
		
		if (_bannerView != null)
		{
			_bannerView.Destroy();
			_bannerView = null;
		}
		
		if (_interstitialView != null)
		{
			_interstitialView.Destroy();
			_interstitialView = null;
		}
	}

	/// <summary>
	/// Both pausing and resuming destroy the current ads through OnDestroy. On resume the views are
	/// therefore null, so both requests run again and the app gets fresh ads each time it returns.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus) {
			Debug.Log("AdMobバック banner:" + _bannerView + " interstitial:" + _interstitialView);
			
			OnDestroy();
		} else {
			Debug.Log("AdMob復帰 banner:" + _bannerView + " interstitial:" + _interstitialView);
			
			OnDestroy();
			
			if (_bannerView == null)
			{
				requestBanner();
			}
			
			if (_interstitialView == null)
			{
				requestInterstitial();
			}
		}
	}

	private void requestBanner()
	{
		if (_bannerView != null)
		{
			return;
		}

		Debug.Log ("AdMobリクエスト　バナー");
		
		var unitId = _androidBannerUnitId;
		
		// The smart banner is placed at the bottom and loads at once; its loaded and failed
		// handlers only write to the log.
		_bannerView = new BannerView(unitId, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		_bannerView.LoadAd(request);
		_bannerView.OnAdLoaded += this.HandleBannerLoaded;
		_bannerView.OnAdFailedToLoad += this.HandleBannerFailedToLoad;
	}
	
	private void requestInterstitial()
	{
		if (_interstitialView != null)
		{
			return;
		}

		Debug.Log ("AdMobリクエスト　インター");
		
		var unitId = _androidInterstitialUnitId;
		
		_interstitialView = new InterstitialAd(unitId);
		AdRequest request = new AdRequest.Builder().Build();
		_interstitialView.LoadAd(request);
		
		_interstitialView.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		_interstitialView.OnAdClosed += this.HandleInterstitialClosed;	//インター
		_interstitialView.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		_interstitialView.OnAdLoaded += this.HandleInterstitialLoaded;
	}


	// フルスクリーン広告表示（再生できない場合は何もしない）
	public void showInterstitial()
	{
		// Nothing is queued, so a call made before the ad has loaded is simply dropped.
		if (_interstitialView != null && _interstitialView.IsLoaded())
		{
			_interstitialView.Show();
		}
	}

	
	/// <summary>
	/// Destroys the existing banner first to force a new one, because requestBanner returns early
	/// while a view exists.
	/// </summary>
	public void requestAdMobBanner()
	{
		if (_bannerView != null)
		{
			_bannerView.Destroy();
			_bannerView = null;
		}

		requestBanner ();	
	}

	/// <summary>
	/// Does nothing while an interstitial already exists, because requestInterstitial returns
	/// early.
	/// </summary>
	public void requestAdMob()
	{
		requestInterstitial ();  	
	}

	// 広告を閉じる時
	void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		Debug.Log("AdMob Closed");
		
		if (_interstitialView != null)
		{
			_interstitialView.Destroy();
			_interstitialView = null;
		}

		requestInterstitial();
	}
	
	void HandleInterstitialFailedToLoad(object sender, System.EventArgs args)
	{
		Debug.Log("AdMob FailedToLoad");
		
		// Clears the field without requesting again, so no interstitial is available until the app
		// resumes or requestAdMob is called.
		if (_interstitialView != null)
		{
			_interstitialView.Destroy();
			_interstitialView = null;
		}
	}

	// 広告クリック時
	void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		Debug.Log("AdMob LeftApplication");
		
		if (_interstitialView != null)
		{
			_interstitialView.Destroy();
			_interstitialView = null;
		}

		requestInterstitial ();	//リクエストし直します
	}
	
	void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("AdMob インターLoaded");
	}

	void HandleBannerLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("AdMob バナーLoaded");
	}
	
	void HandleBannerFailedToLoad(object sender, System.EventArgs args)
	{
		Debug.Log("AdMob バナーFailedToLoad");
	}
}
