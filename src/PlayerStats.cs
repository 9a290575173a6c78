/*
 * Keeps the player's HP, rank and coins in PlayerPrefs and on one persistent HUD canvas, and heals
 * 1 HP per TIME_TO_HEAL seconds both while the game runs and for time spent away. One instance
 * survives scene loads: Awake destroys later copies, loads HP and hooks UpdateStats to scene
 * changes so the HUD is redrawn after each load. Start runs TimeHeal once, which credits offline
 * heals and starts SetTimeCount, a self-rescheduling one-second countdown. Update saves the time
 * and HP every frame, and resuming from pause runs TimeHeal again. Coin and rank methods read
 * their current values back from the HUD text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    //自身のインスタンス
    private static PlayerStats _instancePlayerStats;
    //HPから減算していく時間
    public int _healTimeCount = 0;

    //HPのCanvasの参照型の変数
    public Image _playerHPGauge;
    public Text _playerHPNum;
    public Text _playerHealTime;
    /// <summary>
    /// The rank and coin labels also serve as the values that getRank, getHasCoin, rankUp and
    /// addCoin parse back, so they must hold plain integers once UpdateStats has run.
    /// </summary>
    public Text _playerRankNum;
    public Text _playerCoinNum;
    //=========================================
    //プレイヤーの現在のHP
    public static int PLAYER_MAX_HP = 100;
    /// <summary>
    /// Overwritten in Awake by the saved HP, or 30 when nothing is saved.
    /// </summary>
    public static int PLAYER_CURRENT_HP = 70;
    /// <summary>
    /// Seconds needed for each 1 HP of healing.
    /// </summary>
    public static int TIME_TO_HEAL = 30;
    /// <summary>
    /// Seconds until HP is full: the current countdown plus one full TIME_TO_HEAL for each further
    /// missing point.
    /// </summary>
    public static int HEAL_COMPLETE_TIME;
    //　プレイヤーのスタートのHP
    private static int PLAYER_START_HP = 25;

    /// <summary>
    /// Lazily finds the first PlayerStats in the loaded scenes and caches it; it stays null, with
    /// an error logged, if none exists.
    /// </summary>
    public static PlayerStats InstancePlayerStats
    {
        get
        {
            if (_instancePlayerStats == null)
            {
                _instancePlayerStats =
                    (PlayerStats)FindObjectOfType(typeof(PlayerStats));

                if (_instancePlayerStats == null)
                {
                    Debug.LogError(typeof(PlayerStats) + "is nothing");
                }
            }

            return _instancePlayerStats;
        }
    }

    //どの変数よりも最初に呼ばれる
    public void Awake()
    {
        //シングルトン処理
        if (this != InstancePlayerStats)
        {
            //自分自身を消す
            Destroy(this.gameObject);
            // The return keeps a duplicate from marking itself persistent or subscribing to scene
            // changes.
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        Debug.Log("前HP " + PLAYER_CURRENT_HP);
        PLAYER_CURRENT_HP = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_HP, 30);
        Debug.Log("後HP " + PLAYER_CURRENT_HP);

        //シーンを遷移したら更新するメソッドを設定する
        SceneManager.activeSceneChanged += UpdateStats;
    }

    void OnDestroy()
    {
        // Without this, the static scene event would keep calling UpdateStats on a destroyed
        // object.
        SceneManager.activeSceneChanged -= UpdateStats;
    }

    public void UpdateStats(Scene sceneBefore, Scene sceneAfter)
    {
        //最大HPと現在HPの更新
        PLAYER_MAX_HP = PLAYER_START_HP + (PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK) * 5);
        // Max HP is 25 + rank × 5, so rank 3 gives 40, and current HP is clamped into 0..40 before
        // it is saved.
        PLAYER_CURRENT_HP = Mathf.Clamp(PLAYER_CURRENT_HP, 0, PLAYER_MAX_HP);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_HP, PLAYER_CURRENT_HP);

        //HPバーの表示更新
        _playerHPGauge.fillAmount = (float)PLAYER_CURRENT_HP / (float)PLAYER_MAX_HP;

        // For example, 12 / 40 = 0.3, which turns the bar red.
        if (_playerHPGauge.fillAmount <= 0.3f)
        {
            _playerHPGauge.color = Color.red;
        }
        else
        {
            _playerHPGauge.color = Color.green;
        }

        _playerHPNum.text = PLAYER_CURRENT_HP.ToString() + " / " + PLAYER_MAX_HP.ToString();
        _playerRankNum.text = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK).ToString();
        _playerCoinNum.text = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN).ToString();

        //Canvasを表示するかどうか
        if (sceneAfter.name == "MonsterBook_SelectDungeon" || sceneAfter.name == "CreditScene")
        {
            this.GetComponent<Canvas>().enabled = false;
        }
        else
        {
            this.GetComponent<Canvas>().enabled = true;
        }

        //HPの自動回復の時間表示してるかどうか
        if (FindObjectOfType<DungeonCtrl>() != null)
        {
            // Inside a dungeon the countdown label is hidden; when HP is already full outside one,
            // the label's state is left unchanged here.
            _playerHealTime.enabled = false;
        }
        else if (PLAYER_CURRENT_HP < PLAYER_MAX_HP)
        {
            _playerHealTime.enabled = true;
        }
    }

    //ゲームスタート時に回復数のカウントを開始する
    void Start()
    {
        TimeHeal(true);
    }

    void TimeHeal(bool IsStartSetting)
    {
        // Restarts from the saved HP so that offline healing is added to the value saved by the
        // per-frame write; with nothing saved yet, the value Awake loaded stays.
        PLAYER_CURRENT_HP = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_HP, PLAYER_CURRENT_HP);
        //回復数
        int _healCount = TimeTool.getTimeProgress() / TIME_TO_HEAL;
        //経過時間を消費した後の、次の回復までの時間
        _healTimeCount = PlayerPrefs.GetInt("LastHealCount") - (TimeTool.getTimeProgress() % TIME_TO_HEAL);
        Debug.Log("経過時間を消費後の回復必要時間" + _healTimeCount);

        //0以下になってしまったら
        if (_healTimeCount <= 0)
        {
            _healTimeCount = TIME_TO_HEAL + _healTimeCount;
            _healCount++;
            Debug.Log("あまった時間で、前回終了時の回復必要時間もクリアしてさらに回復する。");
        }

        Debug.Log(TimeTool.getTimeProgress() + "秒の時間経過により" + _healCount + "回復");
        Debug.Log("次の回復まで" + _healTimeCount + "秒");
        PLAYER_CURRENT_HP += _healCount;

        UpdateStats(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());
        // For example, max 40, current 35 and countdown 12 give 5 × 30 - 18 = 132 = 12 + 4 × 30.
        HEAL_COMPLETE_TIME = (PLAYER_MAX_HP - PLAYER_CURRENT_HP) * TIME_TO_HEAL - (TIME_TO_HEAL - _healTimeCount);
        Debug.Log("全回復まで" + HEAL_COMPLETE_TIME + "秒");
        if (PLAYER_CURRENT_HP >= PLAYER_MAX_HP)
        {
            _healTimeCount = TIME_TO_HEAL;
            PlayerPrefs.SetInt("LastHealCount", _healTimeCount);
        }


        // Only the call from Start begins the SetTimeCount chain. Every call of SetTimeCount
        // schedules exactly one more, so starting it again on resume would tick twice per second.
        if (IsStartSetting)
        {
            SetTimeCount();
        }
    }

    void Update()
    {
        //ゲーム中に回復する処理
        HPHealingUpdate();
    }

    void HPHealingUpdate()
    {
        // Saved every frame so that the latest moment and HP are in PlayerPrefs whenever the app
        // stops.
        PlayerPrefs.SetInt("LastUnitTime", TimeTool.getNowUnixTime());
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_HP, PLAYER_CURRENT_HP);
    }

    void SetTimeCount()
    {
        DungeonCtrl _dungeonSearch = FindObjectOfType<DungeonCtrl>();

        // Healing is paused while a DungeonCtrl exists; the tick keeps polling each second until
        // it is gone.
        if (_dungeonSearch != null)
        {
            Invoke("SetTimeCount", 1f);
            _playerHealTime.enabled = false;
            return;
        }
        else
        {
            _playerHealTime.enabled = true;

        }



        if (PLAYER_CURRENT_HP >= PLAYER_MAX_HP)
        {
            _playerHealTime.enabled = false;
            HEAL_COMPLETE_TIME = 0;
            _healTimeCount = TIME_TO_HEAL;
            Invoke("SetTimeCount", 1f);
            return;
        }
        else
        {
            // At 0 the countdown grants 1 HP and restarts at TIME_TO_HEAL. It is saved so that
            // TimeHeal can resume from it later.
            _healTimeCount--;

            if (_healTimeCount <= 0)
            {
                PLAYER_CURRENT_HP++;
                PLAYER_CURRENT_HP = Mathf.Clamp(PLAYER_CURRENT_HP, 0, PLAYER_MAX_HP);
                _healTimeCount = TIME_TO_HEAL;
            }

            PlayerPrefs.SetInt("LastHealCount", _healTimeCount);
        }

        //【分：秒】で表示する処理
        string _minutTimer = string.Empty;
        string _secondTimer = string.Empty;

        //1桁の場合は、2桁になるように見かけを整える。
        if (_healTimeCount / 60 < 10)
        {
            // Zero-pads minutes and seconds, so 75 seconds shows as "01：15".
            _minutTimer = "0" + (_healTimeCount / 60).ToString();
        }
        else
        {
            _minutTimer = (_healTimeCount / 60).ToString();
        }
        if (_healTimeCount % 60 < 10)
        {
            _secondTimer = "0" + (_healTimeCount % 60).ToString();
        }
        else
        {
            _secondTimer = (_healTimeCount % 60).ToString();
        }


        _playerHealTime.text = _minutTimer + "：" + _secondTimer;

        Invoke("SetTimeCount", 1f);
        // UpdateStats also clamps and saves HP and redraws the bar after a possible heal.
        UpdateStats(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());

        if (PLAYER_CURRENT_HP >= PLAYER_MAX_HP && _playerHealTime.enabled == true)
        {
            _playerHealTime.enabled = false;
            _healTimeCount = TIME_TO_HEAL;
        }
        else
        {
            _playerHealTime.enabled = true;
        }
        HEAL_COMPLETE_TIME = (PLAYER_MAX_HP - PLAYER_CURRENT_HP) * TIME_TO_HEAL - (TIME_TO_HEAL - _healTimeCount);
    }


    //コインの増減
    public void addCoin(int value)
    {
        int coinNum = int.Parse(_playerCoinNum.text);
        coinNum += value;
        // Caps the total at 0..99999999, so 50 plus -80 stores 0.
        if (coinNum >= 99999999)
        {
            coinNum = 99999999;
        }
        else if (coinNum <= 0)
        {
            coinNum = 0;
        }
        _playerCoinNum.text = coinNum.ToString();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, coinNum);
    }
    //所持コインを解決する処理
    public int getHasCoin()
    {
        // Reads the HUD text rather than PlayerPrefs. int.Parse throws if the text is not an
        // integer.
        int hasCoinNum = int.Parse(_playerCoinNum.text);
        return hasCoinNum;
    }


    //ランクアップ処理
    public void rankUp()
    {
        int rankNum = int.Parse(_playerRankNum.text);
        rankNum++;
        // At the cap, the rank and max HP stay the same, but current HP still gains up to 5 below.
        if (rankNum >= ConstData.CONST_MAX_RANK)
        {
            rankNum = ConstData.CONST_MAX_RANK;
        }
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, rankNum);

        PLAYER_MAX_HP = PLAYER_START_HP + (rankNum * 5);
        // Current HP rises by the same 5 as max HP, so rank 3→4 with 38/40 becomes 43/45.
        PLAYER_CURRENT_HP += 5;
        PLAYER_CURRENT_HP = Mathf.Clamp(PLAYER_CURRENT_HP, 0, PLAYER_MAX_HP);
        UpdateStats(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());
        _playerRankNum.text = rankNum.ToString();
        Debug.Log("ランクアップ:" + rankNum);
    }
    //現在のランクを解決する処理
    public int getRank()
    {
        int currentrank = int.Parse(_playerRankNum.text);
        return currentrank;
    }
    //ランクリセット処理
    public void rankReset(int newRank)
    {
        _playerRankNum.text = newRank.ToString();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, newRank);

        PLAYER_MAX_HP = PLAYER_START_HP + (newRank * 5);
        // A reset always refills HP to the new maximum.
        PLAYER_CURRENT_HP = PLAYER_MAX_HP;

        UpdateStats(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());
    }

    //中断時にデータを保存し、再開時に経過時間分を回復する
    void OnApplicationPause(bool IsPause)
    {
        if (IsPause)
        {
            // Flushes PlayerPrefs, including the per-frame HP and time and the countdown, to
            // storage before the app may be suspended.
            PlayerPrefs.Save();
            Debug.Log("ポーズ時次の回復まで" + PlayerPrefs.GetInt("LastHealCount"));
            HEAL_COMPLETE_TIME = (PLAYER_MAX_HP - PLAYER_CURRENT_HP) * TIME_TO_HEAL - (TIME_TO_HEAL - _healTimeCount);
        }
        else
        {
            // Offline healing is credited on resume only outside a dungeon. It passes false
            // because the SetTimeCount chain is still scheduled.
            if (!FindObjectOfType<DungeonCtrl>())
            {
                TimeHeal(false);
            }
        }
    }


}
