/*
 * Runs one dungeon run as a single MonoBehaviour whose progress is driven by coroutines and by UI
 * button handlers. Start caches the UI and launches StartDungeon, which builds the hero and
 * background for the current area and hands off to CheckEncounter; GoToNextWave then moves through
 * waves and areas, scrolling the background with GainGround and spawning the next encounter
 * through EncounterEvent. A battle turn runs AttackHeroToMonster, then AfterHeroAction, then
 * AttackMonsterToHero, and WithdrawDungeon ends the run once hero HP reaches 0. The fields for the
 * current hero, monster, box, human and sign board, along with isChoicePhase and the carried hero
 * HP and status, are shared by all of these. Progress is saved in PlayerPrefs keys built from
 * _dungeonNum: warp gates guard areas 4 and 7, and area 9 is the goal.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DungeonCtrl : MonoBehaviour {

	/// <summary>
	/// The numeric order matters: attack and defence elements are stored elsewhere as ints and
	/// converted with Enum.ToObject, so 0 is Normal, 1 Fire, 2 Water and 3 Wood. CalElementRate
	/// turns a pair of these into a damage multiplier.
	/// </summary>
	public enum ElementType{
		Normal,
		Fire,
		Water,
		Wood
	}

	/// <summary>
	/// Shown as the title image at the start of every area, scaled to three times its native size.
	/// </summary>
	public Sprite _dungeonName;

	//クエストクリア情報管理　Questクリア用
	public char _dungeonNum;

	/// <summary>
	/// _dungeonBGM plays when the dungeon opens and again after a battle, a purchase or a cancelled
	/// purchase. The battle intro and loop start together when a monster appears, and the win and
	/// lose jingles are awaited before the flow continues.
	/// </summary>
	public AudioClip _dungeonBGM;
	public AudioClip _dungeonBattleBGM;
	public AudioClip _dungeonBattleIntro;
	public AudioClip _dungeonJingleWin;
	public AudioClip _dungeonJingleLose;
	public AudioClip _pedlarBGM;

	/// <summary>
	/// Goal reward handed out at area 9 through GetItem. It is given only while the goal has not
	/// been recorded as reached.
	/// </summary>
	public GameObject _treasureDX;

	/// <summary>
	/// Loaded in Start from the "Dungeon{num}ReachedGoal" key. When true, the goal monolith's box
	/// is hidden and the reward is not given again.
	/// </summary>
	private bool _isReachedDungeonGoal = false;

	/// <summary>
	/// Indexed by warp point number minus one, so warp point 1 reads entry 0 and warp point 2 reads
	/// entry 1. _recommendedRank is indexed by the next area's zero-based index, _currentAreaNum+1.
	/// </summary>
	public int[] _requiredRankToWarp;
	public int[] _recommendedRank;

	/// <summary>
	/// One-based area number the run begins at. It is static, so it keeps its value across scene
	/// loads until something assigns it.
	/// </summary>
	public static int StartArea=1;
	[System.NonSerialized]
	public int _currentWaveNum;
	[System.NonSerialized]
	public int _currentAreaNum;
	[System.NonSerialized]
	public int _currentSetNum;
	/// <summary>
	/// Waves per area, indexed by _currentAreaNum. With a value of 3, waves 0 and 1 hold
	/// encounters, wave 2 shows the end sign, and moving on from there changes the area.
	/// </summary>
	public int[] _area_WaveSetting;

	/// <summary>
	/// Root of the dungeon UI. Start finds its children by path, so renaming a child in the
	/// hierarchy breaks the matching Find call.
	/// </summary>
	public Canvas _uiCanvas;
	private Text _messageText;
	private Image _messageFrame;
	[HideInInspector]
	public GameObject _weaponWindow;
	[HideInInspector]
	public GameObject _armorWindow;
	private Image _dungeonTitle;
	private Image _dungeonAreaNum;
	private Image _areaNumBG;
	private GameObject _battleUI;
	private GameObject _toolUI;
	private GameObject _toolConfirm;
	private GameObject _pedlarConfirm;
	private GameObject _equipUI;
	private Image _MonsterHPBar;
	private GameObject _choiceUI;

	//背景シーン
	public GameObject[] _dungeonBackGroundSet;
	private GameObject _currentDungeonBG;

	//敵選択
	public EncountSelecter _encountSelecter;
	public AreaEncountSetting _monsterSetting;
	public AreaEncountSetting _treasureBoxSetting;
	/// <summary>
	/// Decides, per area, whether an opened box holds an item or coins, and how many coins.
	/// </summary>
	public TorCSetting _treasureOrCoinSetting;
	public GameObject _dungeonPedlar;

	//属性用変数
	[System.NonSerialized]
	public ElementType _defenceElement;
	/// <summary>
	/// _attackElement and _defenceElement are written just before each CalDamage call because
	/// CalDamage and the message code read them from these fields rather than taking them as
	/// arguments.
	/// </summary>
	[System.NonSerialized]
	public ElementType _attackElement;

	//エリア敵用変数
	[System.NonSerialized]
	public GameObject _currentHero;
	/// <summary>
	/// Null whenever no monster is present. CheckEncounterCoroutine chooses its branch by testing
	/// this first, then _treasureBox, then _encountHuman.
	/// </summary>
	[System.NonSerialized]
	public GameObject _currentMonster;

	private EventSystem _myEventSystem;
	/// <summary>
	/// Divisor for the hero's paralysis chance, 50/n percent. Consecutive paralyzed turns give 50%,
	/// then 25%, then about 16.7%. It goes back to 1 whenever the hero acts normally or uses an
	/// attack tool.
	/// </summary>
	private int _heroLastParalyzedNum = 1;
	private AudioSource _myAudioSource;
	/// <summary>
	/// Starts true, so a pedlar result on the first encounter of a scene is skipped. It then
	/// alternates, so two pedlar results in a row never give two pedlars.
	/// </summary>
	private bool _isEncountedPedlar = true;

	//背景遷移
	private RectTransform GroundObject;
	private RectTransform InstGroundObject;
	private RectTransform EnvironmentObject;
	/// <summary>
	/// Environment prefabs that GainGround picks from at random for each new environment piece.
	/// </summary>
	private RectTransform[] EnvironmentObjectPattern;
	private RectTransform InstEnvironmentObject;
	private RectTransform BGObject;
	private RectTransform InstBGObject;
	/// <summary>
	/// Holds whichever prop the hero walks up to: the area end sign, the goal monolith, or the warp
	/// gate from ActivateWarpPoint.
	/// </summary>
	private GameObject NextSignBoard;

	//宝箱
	private GameObject _treasureBox;
	/// <summary>
	/// A box that has already been opened; GoToNextWave slides it off to the left and
	/// DestroyEncounter removes it.
	/// </summary>
	private GameObject _openedBox;

	//人間
	private GameObject _encountHuman;
	/// <summary>
	/// A priest or pedlar already dealt with, kept so it can scroll away like _openedBox before
	/// DestroyEncounter removes it.
	/// </summary>
	private GameObject _encountHuman_Finish;
	/// <summary>
	/// Reset at each StartDungeon and set after any priest meeting, so at most one priest heal is
	/// offered per area.
	/// </summary>
	private bool _isEncountedPriestInArea;
	[HideInInspector]
	public GameObject PedlarItem;

	public PlayerInventory _myInventory;

	private Image _playerHPGauge;
	private Text _playerHPNum;

	/// <summary>
	/// Hero HP and status carried between areas: copied into each new Hero object in StartDungeon
	/// and ActivateWarpPoint, and read back from the old one in GoToNextWave before it is
	/// destroyed. Confusion is not carried over.
	/// </summary>
	private int _heroCurrentHP;
	private bool _heroCurrentPoizon;
	private bool _heroCurrentParalyze;
	/// <summary>
	/// Set to 4 when confusion is inflicted and lowered once per turn; the status clears when the
	/// count reaches 0.
	/// </summary>
	private int _heroConfusionCount;
	private int _monsterConfusionCount;
	/// <summary>
	/// Protection counters from cure items. A cure sets them to 1, a monster's status attack lands
	/// only while the counter is 0 or below, and AfterHeroAction lowers each by one at the end of
	/// every turn. A cure used in battle therefore blocks the very next monster attack and nothing
	/// after it.
	/// </summary>
	private int PoisonVaccine;
	private int ParalyzeVaccine;
	private int ConfusionVaccine;

	/// <summary>
	/// True while the go-on / go-home / equip / tool choice is the active mode rather than the
	/// battle menu. The tool, heal and repair flows use it to decide whether a monster turn
	/// follows.
	/// </summary>
	private bool isChoicePhase;

	[HideInInspector]
	public GameObject WaitingItem;
	[HideInInspector]
	public int WaitingItemIndex;

	void Start () {

		// Marks in the save data that the dungeon has been entered at least once.
		PlayerPrefs.SetInt("FirstEnterDungeon",1);

		// Every path here must match the child names under _uiCanvas exactly, capitalization
		// included, or Find returns null and GetComponent throws.
		_messageText = _uiCanvas.transform.Find("MessageWindow/Text").GetComponent<Text>();
		_messageFrame = _uiCanvas.transform.Find("MessageWindow/Frame").GetComponent<Image>();
		_battleUI = _uiCanvas.transform.Find("BattleUI").gameObject;
		_toolUI = _uiCanvas.transform.Find("ToolWindow").gameObject;
		_toolConfirm = _uiCanvas.transform.Find("ToolConfirm").gameObject;
		_pedlarConfirm = _uiCanvas.transform.Find("PedlarConfirm").gameObject;
		_equipUI = _uiCanvas.transform.Find("EquipWindow").gameObject;
		_MonsterHPBar = _uiCanvas.transform.Find("HPBar").GetComponent<Image>();
		_choiceUI = _uiCanvas.transform.Find("ChooseUI").gameObject;
		_weaponWindow = _uiCanvas.transform.Find("WeaponWIndow").gameObject;
		_armorWindow = _uiCanvas.transform.Find("ArmorWindow").gameObject;
		_dungeonTitle = _uiCanvas.transform.Find("DungeonTitle").GetComponent<Image>();
		_dungeonAreaNum = _uiCanvas.transform.Find("DungeonAreaNum").GetComponent<Image>();
		_areaNumBG = _uiCanvas.transform.Find("AreaNumBG").GetComponent<Image>();

		//エリアBGM開始
		BGMManager.InstanceBGMManager.PlayBGM(_dungeonBGM,0.0f,true);

						//ダンジョンクリア情報ゲット
			string key = "Dungeon"+_dungeonNum.ToString()+"ReachedGoal";
			// GetInt returns 0 for a missing key, so a fresh save counts as not having reached the
			// goal.
			if(PlayerPrefs.GetInt(key)>=1){
				_isReachedDungeonGoal = true;
			}
		//ダンジョン進行情報リセット
		_currentAreaNum = StartArea-1;

		// Input stays off until an encounter resolves and enables it.
		_myEventSystem = FindObjectOfType<EventSystem>().GetComponent<EventSystem>();
		_myEventSystem.enabled = false;
		_myAudioSource = GetComponent<AudioSource>();
		//ダンジョン開始
		_playerHPGauge = FindObjectOfType<PlayerStats>()._playerHPGauge;
		_playerHPNum = FindObjectOfType<PlayerStats>()._playerHPNum;
		// HP is seeded from the shared player value. Poison and paralysis start false because the
		// carried flags have not been set yet.
		_heroCurrentHP = PlayerStats.PLAYER_CURRENT_HP;
		// The coroutine is started by name, so the string must match the method name. StartDungeon
		// runs synchronously up to its first yield before the next line runs.
		StartCoroutine("StartDungeon");
		CheckFrameColorWithHP();
	}

	//========================HP枠============================
	//========================色枠============================
	private void CheckFrameColorWithHP(){
		if ((float)PlayerStats.PLAYER_CURRENT_HP / (float)PlayerStats.PLAYER_MAX_HP <= 0.3f)
		{
			_playerHPGauge.color = Color.red;
			_messageFrame.color = Color.red;
			_messageText.color = Color.red;

			Image weaponframe  = _weaponWindow.transform.Find("Frame").GetComponent<Image>();
			weaponframe .color = Color.red;
			
			Text weaponshadow  = _weaponWindow.transform.Find("Text").GetComponent<Text>();
			weaponshadow  .color = Color.red;
			
			Text weaponnum  = _weaponWindow.transform.Find("Num").GetComponent<Text>();
			weaponnum  .color = Color.red;
			
			Image armorframe  = _armorWindow.transform.Find("Frame").GetComponent<Image>();
			armorframe  .color = Color.red;
			
			Text armorshadow  = _armorWindow.transform.Find("Text").GetComponent<Text>();
			armorshadow  .color = Color.red;
			
			Text armornum  = _armorWindow.transform.Find("Num").GetComponent<Text>();
			armornum  .color = Color.red;
		}
		else
		{
			_playerHPGauge.color = Color.green;
			_messageFrame.color = Color.white;
			_messageText.color = Color.white;

			Image weaponframe  = _weaponWindow.transform.Find("Frame").GetComponent<Image>();
			weaponframe .color = Color.white;
			
			Text weaponshadow  = _weaponWindow.transform.Find("Text").GetComponent<Text>();
			weaponshadow  .color = Color.white;
			
			Text weaponnum  = _weaponWindow.transform.Find("Num").GetComponent<Text>();
			weaponnum  .color = Color.white;
			
			Image armorframe  = _armorWindow.transform.Find("Frame").GetComponent<Image>();
			armorframe  .color = Color.white;
			
			Text armorshadow  = _armorWindow.transform.Find("Text").GetComponent<Text>();
			armorshadow  .color = Color.white;
			
			Text armornum  = _armorWindow.transform.Find("Num").GetComponent<Text>();
			armornum  .color = Color.white;

		}
	}

	/// <summary>
	/// Builds an area: it checks the warp gates, spawns the encounter, the hero and the background,
	/// plays the entrance, and then resolves the encounter. On entering area 4 or 7 whose "_Clear"
	/// key is still 0, it hands over to ActivateWarpPoint and stops, so no encounter is spawned
	/// there.
	/// </summary>
	private IEnumerator StartDungeon(){
		if(_currentAreaNum+1 == 4){
			_currentSetNum = 1;
			string KeyName = "Dungeon"+_dungeonNum+"_1_Clear";
			if(PlayerPrefs.GetInt(KeyName)==0){
				Debug.Log("FirstContact");
				yield return StartCoroutine("ActivateWarpPoint",1);
				yield break;
			}
		}
		if(_currentAreaNum+1 == 7){
			_currentSetNum = 2;
			string KeyName = "Dungeon"+_dungeonNum+"_2_Clear";
			if(PlayerPrefs.GetInt(KeyName)==0){
				yield return StartCoroutine("ActivateWarpPoint",2);
				yield break;
			}
		}
		_isEncountedPriestInArea = false;
		// A box opened in the last wave of the previous area may still exist; it is removed
		// immediately so it does not appear in the new area.
		if(_openedBox!=null){
			DestroyImmediate(_openedBox);
		}

		//ワイプ(暗転)を読み込んで準備
		GameObject Curtain = Instantiate(Resources.Load("SceneChangeCurtain"),GameObject.Find("Canvas_UI").transform) as GameObject;
		// Called with true, before the hero exists, so the encounter keeps its prefab position
		// instead of being placed off screen for a slide-in.
		EncounterEvent(true);
		Animator CurtainAnim = Curtain.GetComponent<Animator>();
		CurtainAnim.Play("SceneChange_Finish",0);

		//ダンジョン名・エリア数表示
		_dungeonTitle.sprite = _dungeonName;
		_uiCanvas.transform.Find("DungeonAreaBG").gameObject.SetActive(true);
		// The area number image is loaded by name from Resources; for example, index 2 loads
		// "Area3".
		_dungeonAreaNum.sprite = Resources.Load<Sprite>("Area"+(_currentAreaNum+1));
		_dungeonTitle.SetNativeSize();
		_dungeonTitle.rectTransform.localScale = Vector3.one*3;
		_dungeonAreaNum.SetNativeSize();
		_dungeonTitle.color = Color.white;
		_dungeonAreaNum.color = Color.white;

		_currentHero = Instantiate(Resources.Load("Hero")) as GameObject;
		HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();
		// Restores the carried HP, poison and paralysis onto the fresh hero instance.
		HeroStats._HP = _heroCurrentHP;
		HeroStats._isPoison = _heroCurrentPoizon;
		HeroStats._isParalyzed = _heroCurrentParalyze;

		// Uses _currentSetNum, which the warp checks above may have just changed.
		_currentDungeonBG = Instantiate(_dungeonBackGroundSet[_currentSetNum]);
		EnvironmentObjectPattern = _currentDungeonBG.GetComponent<DungeonEnviromentSet>().EnviromentPattern;
		GroundObject = _currentDungeonBG.transform.Find("Canvas_Ground/GroundObject").GetComponent<RectTransform>();
		EnvironmentObject = _currentDungeonBG.transform.Find("Canvas_Environment/EnvironmentObject").GetComponent<RectTransform>();
		BGObject = _currentDungeonBG.transform.Find("Canvas_BG/BGObject").GetComponent<RectTransform>();

		
		//開始シーンの勇者演出
		Animator HeroAnimator = _currentHero.GetComponent<Animator>();
		HeroAnimator.Play("Enter");
		// The one-frame wait lets the Animator actually enter the "Enter" state, because
		// WaitForAnimation captures whichever state is current when it is constructed. Without it,
		// the wait could latch onto the previous state and end at once.
		yield return null;
		yield return new WaitForAnimation(HeroAnimator,0);
		yield return new WaitForSeconds(1.35f);

		//敵出現
		CheckEncounter();

		//エリア数表示停止
		_dungeonTitle.color = Color.clear;
		_uiCanvas.transform.Find("DungeonAreaBG").gameObject.SetActive(false);
		_dungeonAreaNum.color = Color.clear;
		_areaNumBG.GetComponentInChildren<Text>().text = "エリア "+(_currentAreaNum+1);
		_areaNumBG.gameObject.SetActive(true);
		_areaNumBG.GetComponent<Animator>().Play("AreaNumBG_Enter");

		Destroy(Curtain);
	}

	/// <summary>
	/// Shows the gate for warp point 1 or 2 and decides whether the hero may pass. Key
	/// "Dungeon{n}_{w}" records that the gate was unlocked, and "Dungeon{n}_{w}_Clear" records that
	/// it was passed. Passing sets the Clear key and restarts StartDungeon, whose check then lets
	/// the area load normally.
	/// </summary>
	private IEnumerator ActivateWarpPoint(int WarpPointNum){

		// Clears any opened box or finished human left over from the previous area.
		DestroyEncounter();
		_areaNumBG.gameObject.SetActive(false);
		// Placed at the same spot used for encounters, (1.5, 0.3).
		NextSignBoard = Instantiate(Resources.Load("EndGate"),new Vector2(1.5f,0.3f),Quaternion.identity) as GameObject;
		string KeyName = "Dungeon"+_dungeonNum+"_"+WarpPointNum;
		// A gate unlocked on an earlier visit is shown already open rather than replaying its
		// unlock animation.
		if(PlayerPrefs.GetInt(KeyName)==1){
			Animator OriginMonolithAnim = NextSignBoard.transform.Find("CheckPointMonolith").GetComponent<Animator>();
			OriginMonolithAnim.Play("CheckPoint_Open",0);
		}
		//ワイプ(暗転)を読み込んで準備
		GameObject Curtain = Instantiate(Resources.Load("SceneChangeCurtain"),GameObject.Find("Canvas_UI").transform) as GameObject;
		Animator CurtainAnim = Curtain.GetComponent<Animator>();
		CurtainAnim.Play("SceneChange_Finish",0);

		_currentHero = Instantiate(Resources.Load("Hero")) as GameObject;
		HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();
		HeroStats._HP = _heroCurrentHP;
		HeroStats._isPoison = _heroCurrentPoizon;
		HeroStats._isParalyzed = _heroCurrentParalyze;

		_currentDungeonBG = Instantiate(_dungeonBackGroundSet[_currentSetNum]);
		EnvironmentObjectPattern = _currentDungeonBG.GetComponent<DungeonEnviromentSet>().EnviromentPattern;
		GroundObject = _currentDungeonBG.transform.Find("Canvas_Ground/GroundObject").GetComponent<RectTransform>();
		EnvironmentObject = _currentDungeonBG.transform.Find("Canvas_Environment/EnvironmentObject").GetComponent<RectTransform>();
		BGObject = _currentDungeonBG.transform.Find("Canvas_BG/BGObject").GetComponent<RectTransform>();

		
		//開始シーンの勇者演出
		Animator HeroAnimator = _currentHero.GetComponent<Animator>();
		HeroAnimator.Play("Enter");
		yield return null;
		yield return new WaitForAnimation(HeroAnimator,0);
		yield return new WaitForSeconds(2.0f);

		//新しいゲートが有効化されていなかったら
		if(PlayerPrefs.GetInt(KeyName)==0){
			PlayerPrefs.SetInt(KeyName,1);
			//アニメーション開始
			Animator GateAnim = NextSignBoard.transform.Find("CheckPointMonolith").GetComponent<Animator>();
			GateAnim.Play("CheckPoint_Start",0);
			GateAnim.gameObject.GetComponent<AudioSource>().Play();
			yield return null;
			_messageText.text = "ワープポイントを解放";
			yield return new WaitForAnimation(GateAnim,0);
			yield return new WaitForSeconds(2.0f);
		}

		// Compares the saved player rank against the gate's requirement. For example, with
		// requirements {3, 6}, a rank-5 player passes gate 1 but is sent home at gate 2.
		if(PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK)>=_requiredRankToWarp[WarpPointNum-1]){
			string GateKeyName = "Dungeon"+_dungeonNum+"_"+WarpPointNum+"_Clear";
			PlayerPrefs.SetInt(GateKeyName,1);
			Animator GateBreak = NextSignBoard.GetComponent<Animator>();
			GateBreak.Play("EndGate_Open");
			yield return null;
			yield return new WaitForAnimation(GateBreak,0);
			
			_currentHero.GetComponent<Animator>().applyRootMotion = true;
			Vector2 HeroDefaultPosition = _currentHero.transform.position;
			Vector2 HeroDesirePosition = new Vector2(4.133804f,HeroDefaultPosition.y);
			_messageText.text = "勇者は 先へと すすんだ";
			float Duration = 0.0f;
			// Vector2.Lerp clamps t, so with t = Duration/1.5 the hero arrives at 1.5 seconds and
			// waits there for the remaining half second.
			while(Duration <= 2.0f){
				_currentHero.transform.position = Vector2.Lerp(HeroDefaultPosition,HeroDesirePosition,Duration/1.5f);
				Duration += Time.deltaTime;
				yield return null;
			}
			CurtainAnim.Play("SceneChange_Start",0);
			yield return null;
			yield return new WaitForAnimation(CurtainAnim,0);

			Destroy(NextSignBoard);
			Destroy(Curtain);
			DestroyImmediate(_currentDungeonBG);
			DestroyImmediate(_currentHero);
			// Not yielded, so this coroutine ends here and the new area runs on its own.
			StartCoroutine("StartDungeon");
		}else{
			_messageText.text = "このゲートをつかうには ちからぶそくだ" + Environment.NewLine + "ひきかえすしかない";
			yield return new WaitForSeconds(2.2f);
			// FinishDungeon reads the hero's HP, which is valid here because the hero was created
			// above.
			FinishDungeon();
		}
	}
	
	/// <summary>
	/// Handler for the go-on button: it closes the pedlar and choice windows and leaves the choice
	/// phase before moving on.
	/// </summary>
	public void GoToNextWave_Button(){
		_pedlarConfirm.SetActive(false);
		_choiceUI.SetActive(false);
		isChoicePhase = false;
		_messageText.text = "勇者は 先へとすすんだ";
		StartCoroutine("GoToNextWave");
	}

	/// <summary>
	/// Advances one wave. The hero walks right, and then either the area changes (curtain, save
	/// hero state, warp checks, StartDungeon) or a new encounter or sign slides in while the
	/// background scrolls. With 3 waves set for the area, presses move to wave 1 (encounter), then
	/// wave 2 (end sign), then wave 3, which changes the area.
	/// </summary>
	private IEnumerator GoToNextWave(){
		_currentWaveNum++;
		GameObject Hero = _currentHero;
		Hero.GetComponent<Animator>().applyRootMotion = true;
		Vector2 HeroDefaultPosition = _currentHero.transform.position;
		Vector2 HeroDesirePosition = new Vector2(4.133804f,HeroDefaultPosition.y);
		Vector2 MonsterDefaultPosition = new Vector2(1.5f,0.3f);
		Vector2 MonsterPopPosition = new Vector2(7.133773f,0.3f);


		float Duration = 0.0f;
		while(Duration <= 2.0f){
			Hero.transform.position = Vector2.Lerp(HeroDefaultPosition,HeroDesirePosition,Duration/1.5f);
			Duration += Time.deltaTime;
			yield return null;
		}
		// Reached only after the end-sign wave, since the end sign appears when the wave number
		// equals the setting minus one.
		if(_currentWaveNum>= _area_WaveSetting[_currentAreaNum]){
			_currentWaveNum = 0;
			_currentAreaNum++;

			//ワイプ(暗転)を読み込んで準備
			GameObject Curtain = Instantiate(Resources.Load("SceneChangeCurtain"),GameObject.Find("Canvas_UI").transform) as GameObject;
			Animator CurtainAnim = Curtain.GetComponent<Animator>();
			CurtainAnim.Play("SceneChange_Start",0);
			yield return null;
			yield return new WaitForAnimation(CurtainAnim,0);
			// The hero's HP and status are read into the carried fields before the hero is
			// destroyed; the next StartDungeon or ActivateWarpPoint restores them.
			DestroyImmediate(_currentDungeonBG);
			_areaNumBG.gameObject.SetActive(false);
			HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();
			_heroCurrentHP = HeroStats._HP;
			_heroCurrentPoizon = HeroStats._isPoison;
			_heroCurrentParalyze = HeroStats._isParalyzed;
			DestroyImmediate(_currentHero);
			Destroy(NextSignBoard);
			Destroy(Curtain);

			// Same warp checks as at the top of StartDungeon, run here after the area index has
			// been incremented.
			if(_currentAreaNum+1 == 4){
				_currentSetNum = 1;
				string KeyName = "Dungeon"+_dungeonNum+"_1_Clear";
				Debug.Log(PlayerPrefs.GetInt(KeyName));
				if(PlayerPrefs.GetInt(KeyName)==0){
					Debug.Log("FirstContact");
					yield return StartCoroutine("ActivateWarpPoint",1);
					yield break;
				}
			}
			if(_currentAreaNum+1 == 7){
				_currentSetNum = 2;
				string KeyName = "Dungeon"+_dungeonNum+"_2_Clear";
				if(PlayerPrefs.GetInt(KeyName)==0){
					yield return StartCoroutine("ActivateWarpPoint",2);
					yield break;
				}
			}

			DestroyEncounter();
			yield return StartCoroutine("StartDungeon");
		}else{
			// Waves before the last spawn an encounter placed off screen. The last wave instead
			// spawns the goal monolith in area 9, or the end sign elsewhere, at the same pop-in
			// spot.
			if(_currentWaveNum < _area_WaveSetting[_currentAreaNum] - 1){
				EncounterEvent(false);
			}else{
				if(_currentAreaNum+1 == 9){
					NextSignBoard = Instantiate(Resources.Load("CheckPointMonolith"),MonsterPopPosition,Quaternion.identity) as GameObject;
					// Once the goal has been reached, the monolith's box is hidden so the reward
					// is not shown again.
					if(_isReachedDungeonGoal){
							NextSignBoard.transform.Find("treasurebox_open").gameObject.SetActive(false);
					}
				}else{
					NextSignBoard = Instantiate(Resources.Load("area_endsign"),MonsterPopPosition,Quaternion.identity) as GameObject;
				}
			}
			
			//背景移動開始
			StartCoroutine("GainGround");

			// The hero walks back from x 4.13 to its start while new props slide from x 7.13 to
			// 1.5. Opened or finished props slide the same distance further left, to 1.5 - (7.13 -
			// 1.5), or about -4.13.
			Duration = 0.0f;
			while(Duration <= 2.0f){
				Hero.transform.position = Vector2.Lerp(HeroDesirePosition,HeroDefaultPosition,Duration/1.5f);
				if(_currentMonster!=null){
					_currentMonster.transform.position = Vector2.Lerp(MonsterPopPosition,MonsterDefaultPosition,Duration/1.5f);
				}
				if(NextSignBoard!=null){
					NextSignBoard.transform.position = Vector2.Lerp(MonsterPopPosition,MonsterDefaultPosition,Duration/1.5f);
				}
				if(_treasureBox!=null){
					_treasureBox.transform.position = Vector2.Lerp(MonsterPopPosition,MonsterDefaultPosition,Duration/1.5f);
				}
				if(_encountHuman!=null){
					_encountHuman.transform.position = Vector2.Lerp(MonsterPopPosition,MonsterDefaultPosition,Duration/1.5f);
				}
				if(_openedBox!=null){
					_openedBox.transform.position = Vector2.Lerp(MonsterDefaultPosition,MonsterDefaultPosition - (MonsterPopPosition - MonsterDefaultPosition),Duration/1.5f);
				}
				if(_encountHuman_Finish!=null){
					_encountHuman_Finish.transform.position = Vector2.Lerp(MonsterDefaultPosition,MonsterDefaultPosition - (MonsterPopPosition - MonsterDefaultPosition),Duration/1.5f);
				}
				Duration += Time.deltaTime;
				
				yield return null;
			}
			// Old props are removed, then the new encounter is resolved. ChoisFinishDungeon(false)
			// resets the choice buttons, and on the end-sign wave it replaces the "nothing here"
			// text that CheckEncounterCoroutine has just written.
			DestroyEncounter();
			CheckEncounter();
			ChoisFinishDungeon(false);

			Hero.GetComponent<Animator>().applyRootMotion = false;
		}
	}

	/// <summary>
	/// Parallax scroll over 1.5 seconds: the ground moves 640 units left, the environment 480 and
	/// the far background 160. Once a layer's current piece reaches x ≤ 0, a new piece is placed
	/// 1284 units to its right and becomes the current piece. The old piece is re-parented under
	/// the new one so it moves with it, and it is destroyed the next time the current piece passes
	/// x ≤ 0.
	/// </summary>
	private IEnumerator GainGround(){
				//背景移動開始
			Vector2 GroundImageFirstPosition = GroundObject.anchoredPosition;
			Vector2 EnvironmentFirstPosition = EnvironmentObject.anchoredPosition;
			Vector2 BGImageFirstPosition = BGObject.anchoredPosition;

			Vector2 GroundImageDesirePosition = new Vector2(GroundImageFirstPosition.x - 640.0f,GroundImageFirstPosition.y);
			Vector2 EnvironmentDesirePosition = new Vector2(EnvironmentFirstPosition.x - 480.0f,EnvironmentFirstPosition.y);
			Vector2 BGImageDesirePosition = new Vector2(BGImageFirstPosition.x - 160.0f,BGImageFirstPosition.y);

			float Duration = 0.0f;
			while(Duration <= 2.0f){
				GroundObject.anchoredPosition = Vector2.Lerp(GroundImageFirstPosition,GroundImageDesirePosition,Duration/1.5f);
				BGObject.anchoredPosition = Vector2.Lerp(BGImageFirstPosition,BGImageDesirePosition,Duration/1.5f);
				EnvironmentObject.anchoredPosition = Vector2.Lerp(EnvironmentFirstPosition,EnvironmentDesirePosition,Duration/1.5f);
				Duration += Time.deltaTime;
				
				yield return null;
			}
			
			//Ground
			if(InstGroundObject!=null){
				if(GroundObject.anchoredPosition.x <= 0.0f){
					DestroyImmediate(InstGroundObject.gameObject);
				}
			}
			if(GroundObject.anchoredPosition.x <= 0.0f && InstGroundObject == null){
				InstGroundObject = GroundObject;
				
				// The copy is made as a child of the old piece so that anchoredPosition 1284 is
				// measured from the old piece. SetParent then moves it up one level while keeping
				// its world position, and the old piece becomes its child.
				GroundObject = Instantiate(GroundObject,InstGroundObject.transform);
				GroundObject.name = InstGroundObject.name;
				GroundObject.anchoredPosition = new Vector2(1284.0f,0.0f);
				GroundObject.transform.SetParent(GroundObject.transform.parent.transform.parent);
				InstGroundObject.transform.SetParent(GroundObject.transform);
				
				// Re-parenting with world position kept can change localScale, so both pieces are
				// reset to a scale of one.
				GroundObject.transform.localScale =  Vector3.one;
				InstGroundObject.transform.localScale =  Vector3.one;
			}
			
			//EnvironmentObject
			if(InstEnvironmentObject!=null){
				if(EnvironmentObject.anchoredPosition.x <= 0.0f){
					// Environment pieces receive a "Setting" broadcast both when they are created
					// and just before they are destroyed. Pieces without a receiver are ignored
					// because DontRequireReceiver is passed.
					InstEnvironmentObject.BroadcastMessage("Setting",SendMessageOptions.DontRequireReceiver);
					DestroyImmediate(InstEnvironmentObject.gameObject);
				}
			}
			if(EnvironmentObject.anchoredPosition.x <= 0.0f && InstEnvironmentObject == null){
				InstEnvironmentObject = EnvironmentObject;
				
				// Random.Range with int arguments excludes the upper bound, so any pattern index
				// from 0 to Length-1 can be chosen.
				EnvironmentObject = Instantiate(EnvironmentObjectPattern[UnityEngine.Random.Range(0,EnvironmentObjectPattern.Length)],InstEnvironmentObject.transform);
				EnvironmentObject.name = InstEnvironmentObject.name;
				EnvironmentObject.anchoredPosition = new Vector2(1284.0f,0.0f);
				EnvironmentObject.transform.SetParent(EnvironmentObject.transform.parent.transform.parent);
				EnvironmentObject.BroadcastMessage("Setting",SendMessageOptions.DontRequireReceiver);
				InstEnvironmentObject.transform.SetParent(EnvironmentObject.transform);
				
				
				EnvironmentObject.transform.localScale =  Vector3.one;
				InstEnvironmentObject.transform.localScale =  Vector3.one;
			}
			
			//BGObject
			if(InstBGObject!=null){
				if(BGObject.anchoredPosition.x <= 0.0f){
					DestroyImmediate(InstBGObject.gameObject);
				}
			}
			if(BGObject.anchoredPosition.x <= 0.0f && InstBGObject == null){
				InstBGObject = BGObject;
				
				BGObject = Instantiate(BGObject,InstBGObject.transform);
				BGObject.name = InstBGObject.name;
				BGObject.anchoredPosition = new Vector2(1284.0f,0.0f);
				BGObject.transform.SetParent(BGObject.transform.parent.transform.parent);
				InstBGObject.transform.SetParent(BGObject.transform);
				
				BGObject.transform.localScale =  Vector3.one;
				InstBGObject.transform.localScale =  Vector3.one;
			}
	}

	/// <summary>
	/// Leaves the choice phase first, so the branches below decide whether to re-enter it.
	/// </summary>
	private void CheckEncounter(){
		isChoicePhase = false;
		StartCoroutine(CheckEncounterCoroutine());
	}

	/// <summary>
	/// Resolves whatever is at the encounter spot, checking in this order: a monster (battle), an
	/// unopened box, a priest or pedlar, and otherwise nothing. Every branch except the pedlar one
	/// ends by enabling input.
	/// </summary>
	IEnumerator CheckEncounterCoroutine(){
		if(_currentMonster!=null){
			BGMManager.InstanceBGMManager.StartBGMWithIntro(_dungeonBattleIntro,_dungeonBattleBGM);

			_myEventSystem.enabled = true;
			_messageText.text = _currentMonster.GetComponent<MonsterStats>()._name + " があらわれた！"
								+ Environment.NewLine + "たたかうしかない！"
								+ Environment.NewLine + "どうする？";

			//操作可能
			_battleUI.SetActive(true);
			_MonsterHPBar.gameObject.SetActive(true);
			SetMonsterHPBar();
			// The first battle on a save shows the first tutorial panel once; the key defaults to
			// 0.
			if(PlayerPrefs.GetInt("isFirstBattleStart",0)==0){
				PlayerPrefs.SetInt("isFirstBattleStart",1);
				GameObject.Find("Canvas_Tutorial").transform.Find("Tutorial1").gameObject.SetActive(true);
			}
		}else if(_treasureBox!=null){
			//アイテム出現
			bool _isTreasure = _treasureOrCoinSetting.IsTreasure(_currentAreaNum);
			// A player with no weapons and rank 2 or lower always gets an item box, and the box
			// holds the starter weapon, matching the override in EncounterEvent.
			if(_myInventory._weaponList.Count == 0 && PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK) <=2){
				_isTreasure = true;
			}
			if(_isTreasure){
				//宝
				GameObject _item = null;
				if(_myInventory._weaponList.Count == 0 && PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK) <=2){
					_item = _myInventory._serviceWeapon;
				}else{
					_item = _treasureBoxSetting.SelectEncounter(_currentAreaNum);
				}
				// GetItem also puts the item's picture on this box, because _treasureBox is still
				// set at this point.
				bool isfull = GetItem(_item);
				_messageText.text = "たからばこだ！"+Environment.NewLine + "勇者は『"+ _item.GetComponent<BaseItemStats>().Name + "』をみつけた";
				if(isfull){
					_messageText.text += Environment.NewLine + "しかしこれはもう持てない・・・";
				}
			}else{
				//お金
				int Value = _treasureOrCoinSetting.GetTreasureCoinValue(_currentAreaNum);
				_messageText.text = "たからばこだ！"+Environment.NewLine + "勇者は " + Value + "コイン を手に入れた";
				// A coin box shows the coin picture instead of an item.
				_treasureBox.transform.Find("treasurebox_open/ItemSprite").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Get_Coin");
				PlayerStats.InstancePlayerStats.addCoin(Value);
			}
			_messageText.text += Environment.NewLine +"このまますすむ？";
			
			Animator treasureBoxAnim = _treasureBox.GetComponentInChildren<Animator>();
			treasureBoxAnim.Play("TreasureBox_Open");

			yield return null;
			yield return new WaitForAnimation(treasureBoxAnim,0);
			// The box is handed to _openedBox so the next wave slides it off and DestroyEncounter
			// removes it. Clearing _treasureBox stops a later CheckEncounter from opening it
			// again.
			_treasureBox.GetComponent<TreasureBoxDelete>()._readyToDelete = true;
			_openedBox = _treasureBox;
			_treasureBox = null;
			yield return new WaitForSeconds(0.5f);

			//操作可能
			_myEventSystem.enabled = true;

			_choiceUI.SetActive(true);
			isChoicePhase = true;

		}else if(_encountHuman!=null){
			// Dispatches on the prefab's tag; only "Priest" and "Pedlar" are handled.
			switch(_encountHuman.tag){
				case "Priest":
				if(_isEncountedPriestInArea){
					_messageText.text = "いのりの力は もうつかえなさそうだ・・・";
					_encountHuman_Finish = _encountHuman;
					_encountHuman = null;
					
				}else{
					_messageText.text = "僧侶と出会った"+Environment.NewLine+"いのりの力で 勇者は かいふくした！";
					//勇者回復
					HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();
					// Full heal: HP set to max and every status cleared. The shared player HP and
					// the gauge are updated before the colour check, which reads the shared value.
					HeroStats._HP = HeroStats._MaxHP;
					HeroStats._isPoison = false;
					HeroStats._isParalyzed = false;
					HeroStats._isConfusion = false;
					HeroStats.CheckCondition();
					PlayerStats.PLAYER_CURRENT_HP = HeroStats._HP;
					_encountHuman_Finish = _encountHuman;
					_encountHuman = null;
					// The gauge and number are looked up again if the cached reference is null;
					// the same guard appears wherever HP changes.
					if(_playerHPGauge==null){
						_playerHPGauge = FindObjectOfType<PlayerStats>()._playerHPGauge;
						_playerHPNum = FindObjectOfType<PlayerStats>()._playerHPNum;
					}
					_playerHPGauge.fillAmount = (float)HeroStats._HP / (float)HeroStats._MaxHP;
					_playerHPNum.text = HeroStats._HP.ToString() + " / " + HeroStats._MaxHP.ToString();
					CheckFrameColorWithHP();
					GameObject Effect = Instantiate(Resources.Load("HealEffect"),_currentHero.transform.position,Quaternion.identity) as GameObject;
					yield return null;
					yield return new WaitForAnimation(Effect.GetComponentInChildren<Animator>(),0);
				}
				//操作可能化
				_myEventSystem.enabled = true;
				_choiceUI.SetActive(true);
				isChoicePhase = true;
				_isEncountedPriestInArea = true;
				break;

				case "Pedlar":
				_messageText.text = "商人と出会った"+Environment.NewLine+"アイテムを売ってくれるようだ";
				_encountHuman_Finish = _encountHuman;
				_encountHuman = null;
				BGMManager.InstanceBGMManager.PlayBGM(_pedlarBGM,0.0f,true);
				// Input and the choice UI are left off here. PedlarTalks enables input, and
				// GetPedlarItem or CanclePedlarItem brings the choice UI back.
				StartCoroutine(PedlarTalks());
				break;
			}
		}else{
			//なんもない
			_messageText.text = "ここには 何もなかった・・・";
			//操作可能
			_myEventSystem.enabled = true;

			_choiceUI.SetActive(true);
			isChoicePhase = true;
		}
	}

	/// <summary>
	/// Fills the pedlar offer window after a two-second pause. The price is 70% of Cost with
	/// integer division; for example, Cost 155 gives 10850/100 = 108. Armor shows defence and
	/// durability. Weapons show power, and show durability only when the item has no
	/// AttackToolStats.
	/// </summary>
	IEnumerator PedlarTalks(){
		yield return new WaitForSeconds(2.0f);
		_pedlarConfirm.SetActive(true);
		Text PedlarText = _pedlarConfirm.transform.Find("MessageWindow/Text").GetComponent<Text>();
		_pedlarConfirm.transform.Find("ItemName").GetComponent<Text>().text = PedlarItem.GetComponent<BaseItemStats>().Name;
		_pedlarConfirm.transform.Find("ItemInfo").GetComponent<Text>().text = PedlarItem.GetComponent<BaseItemStats>().Info;
		_pedlarConfirm.transform.Find("ItemInfo_Stats").GetComponent<Text>().text = String.Empty;
		_pedlarConfirm.transform.Find("ItemInfo_Durable").GetComponent<Text>().text = String.Empty;

		PedlarText.text = PedlarItem.GetComponent<BaseItemStats>().Name + " を "
							+ (PedlarItem.GetComponent<BaseItemStats>().Cost*70/100).ToString() + "G で買わない？"
							+ Environment.NewLine ;
		if(PedlarItem.GetComponent<ArmorStats>()){
			_pedlarConfirm.transform.Find("ItemInfo_Stats").GetComponent<Text>().text = "防御力:"+ PedlarItem.GetComponent<ArmorStats>()._defence;
			_pedlarConfirm.transform.Find("ItemInfo_Durable").GetComponent<Text>().text = "耐久度:" + PedlarItem.GetComponent<ArmorStats>().MaxDurable;
		}
		if(PedlarItem.GetComponent<WeaponStats>()){
			_pedlarConfirm.transform.Find("ItemInfo_Stats").GetComponent<Text>().text = "攻撃力:"+ PedlarItem.GetComponent<WeaponStats>()._power;
			if(!PedlarItem.GetComponent<AttackToolStats>()){
				_pedlarConfirm.transform.Find("ItemInfo_Durable").GetComponent<Text>().text = "耐久度:" + PedlarItem.GetComponent<WeaponStats>().MaxDurable;
			}
		}
		yield return null;

		// The yes and no buttons and input come on one frame after the window is filled.
		_pedlarConfirm.transform.Find("Button_No").gameObject.SetActive(true);
		_pedlarConfirm.transform.Find("Button_Yes").gameObject.SetActive(true);
		//操作可能化
		_myEventSystem.enabled = true;
	}
	/// <summary>
	/// Handles the buy button. The saved coin total is compared with the same 70% price. If the
	/// player can afford it, the item goes to the armor, weapon, material or tool bag, tested in
	/// that order, and the fullness check runs before the add call.
	/// </summary>
	public void GetPedlarItem(){
		_pedlarConfirm.transform.Find("Button_No").gameObject.SetActive(false);
		_pedlarConfirm.transform.Find("Button_Yes").gameObject.SetActive(false);
		_pedlarConfirm.SetActive(false);
		//買えるか判定
		if(PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN) < (PedlarItem.GetComponent<BaseItemStats>().Cost*70/100)){
			Debug.Log("お金が足りない");
			_pedlarConfirm.transform.Find("Button_No").gameObject.SetActive(false);
			_pedlarConfirm.transform.Find("Button_Yes").gameObject.SetActive(false);
			_messageText.text = "・・・お金足りないよ"
				+ " またこんどね";
			// Invoked by method name after two seconds, giving the player time to read the message
			// before the choice UI returns.
			Invoke("SetChoiceUI",2.0f);
			isChoicePhase = true;
			BGMManager.InstanceBGMManager.PlayBGM(_dungeonBGM,0.5f,false);
		}else{
			Debug.Log("商人からものを買った");
			//お金減らしてアイテム追加
			bool isFull = false;
			if(PedlarItem.GetComponent<ArmorStats>()){
				isFull = !_myInventory._armorBag.isAddItem(PedlarItem,1);
				_myInventory._armorBag.addDurableItem(PedlarItem,PedlarItem.GetComponent<ArmorStats>().MaxDurable,ConstData.ITEM_KIND.ARMOR,true);
			}else if(PedlarItem.GetComponent<WeaponStats>() && !PedlarItem.GetComponent<AttackToolStats>()){
				isFull = !_myInventory._weaponBag.isAddItem(PedlarItem,1);
				_myInventory._weaponBag.addDurableItem(PedlarItem,PedlarItem.GetComponent<WeaponStats>().MaxDurable,ConstData.ITEM_KIND.WEAPON,true);
			}else if(PedlarItem.GetComponent<MaterialStatus>()){
				isFull = !_myInventory._materialBag.isAddItem(PedlarItem,1);
				_myInventory._materialBag.addMultipleItem(PedlarItem,1,ConstData.ITEM_KIND.MATERIAL,true);
			}else{
				isFull = !_myInventory._toolBag.isAddItem(PedlarItem,1);
				_myInventory._toolBag.addMultipleItem(PedlarItem,1,ConstData.ITEM_KIND.TOOL,true);
			}
			// A full bag refuses the item, and then no coins are taken.
			if(isFull){
				_messageText.text = "しかしこれはもう持てない・・・";
			}else{
				// The unary minus applies to Cost before the multiply and divide, and integer
				// division truncates toward zero. Cost 155 gives -10850/100 = -108, the same
				// amount as the displayed price.
				PlayerStats.InstancePlayerStats.addCoin(-PedlarItem.GetComponent<BaseItemStats>().Cost*70/100);
				_messageText.text = "『"+PedlarItem.GetComponent<BaseItemStats>().Name+"』 を 手に入れた";
			}
			PedlarItem = null;
			BGMManager.InstanceBGMManager.PlayBGM(_dungeonBGM,0.5f,false);
			//もう一回選択
			isChoicePhase = true;
			Invoke("SetChoiceUI",2.0f);
		}
	}
	/// <summary>
	/// Handles the cancel button: it drops the offer, restores the dungeon BGM and returns to the
	/// choice UI after two seconds.
	/// </summary>
	public void CanclePedlarItem(){
		_pedlarConfirm.transform.Find("Button_No").gameObject.SetActive(false);
		_pedlarConfirm.transform.Find("Button_Yes").gameObject.SetActive(false);
		_pedlarConfirm.SetActive(false);
		PedlarItem = null;
		_messageText.text = "勇者は 買うのをあきらめた";
		BGMManager.InstanceBGMManager.PlayBGM(_dungeonBGM,0.5f,false);
		isChoicePhase = true;
		Invoke("SetChoiceUI",2.0f);
	}

	/// <summary>
	/// Adds one item to the matching bag and returns true when the bag could not take it. The
	/// branch is picked by the runtime type name of the item's BaseItemStats component, so a
	/// subclass not listed by exact name adds nothing, returns false and leaves the picture null.
	/// The chosen picture is then put on any box or goal monolith present.
	/// </summary>
	bool GetItem(GameObject Item){
		Sprite GetItemImage = null;
		bool isFull = false;
		switch(Item.GetComponent<BaseItemStats>().GetType().ToString()){
			case "WeaponStats":
				// Weapons and armor are refused once 99 are held. Stackable items are flagged full
				// when the stack cannot take one more, before the add (which then refuses it).
				if(_myInventory._weaponList.Count >= 99){
					Debug.Log(Item.name + "を入手しようとしたが満杯");
					isFull = true;
					GetItemImage = Item.transform.GetComponentInChildren<SpriteRenderer>().sprite;
				}else{
					Debug.Log(Item.name + "を入手");
					_myInventory._weaponBag.addDurableItem(Item,Item.GetComponent<WeaponStats>().MaxDurable,ConstData.ITEM_KIND.WEAPON,true);
					GetItemImage = Item.transform.GetComponentInChildren<SpriteRenderer>().sprite;
				}
			break;
			
			case "ArmorStats":
				if(_myInventory._armorList.Count >= 99){
					Debug.Log(Item.name + "を入手しようとしたが満杯");
					isFull = true;
					GetItemImage = Resources.Load<Sprite>("Get_Armor");
				}else{
					Debug.Log(Item.name + "を入手");
					_myInventory._armorBag.addDurableItem(Item,Item.GetComponent<ArmorStats>().MaxDurable,ConstData.ITEM_KIND.ARMOR,true);
					GetItemImage = Resources.Load<Sprite>("Get_Armor");
				}
			break;
			
			case "AttackToolStats":
					isFull = !_myInventory._toolBag.isAddItem(Item,1);
					Debug.Log(Item.name + "を入手");
					_myInventory._toolBag.addMultipleItem(Item,1,ConstData.ITEM_KIND.TOOL,true);
					GetItemImage = Resources.Load<Sprite>("Get_Tool");
					if(isFull){
						Debug.Log(Item.name + "を入手しようとしたが満杯");
					}
			break;

			case "HealToolStats":
					isFull = !_myInventory._toolBag.isAddItem(Item,1);
					Debug.Log(Item.name + "を入手");
					_myInventory._toolBag.addMultipleItem(Item,1,ConstData.ITEM_KIND.TOOL,true);
					GetItemImage = Resources.Load<Sprite>("Get_Tool");
					if(isFull){
						Debug.Log(Item.name + "を入手しようとしたが満杯");
					}
			break;

			case "MaterialStatus":
					isFull = !_myInventory._materialBag.isAddItem(Item,1);
					Debug.Log(Item.name + "を入手");
					_myInventory._materialBag.addMultipleItem(Item,1,ConstData.ITEM_KIND.MATERIAL,true);
					GetItemImage = Resources.Load<Sprite>("Get_Tool");
					if(isFull){
						Debug.Log(Item.name + "を入手しようとしたが満杯");
					}
			break;

			case "EscapeTool":
					isFull = !_myInventory._toolBag.isAddItem(Item,1);
					Debug.Log(Item.name + "を入手");
					_myInventory._toolBag.addMultipleItem(Item,1,ConstData.ITEM_KIND.TOOL,true);
					GetItemImage = Resources.Load<Sprite>("Get_Tool");
					if(isFull){
						Debug.Log(Item.name + "を入手しようとしたが満杯");
					}
			break;

			case "RepairItem":
					isFull = !_myInventory._toolBag.isAddItem(Item,1);
					Debug.Log(Item.name + "を入手");
					_myInventory._toolBag.addMultipleItem(Item,1,ConstData.ITEM_KIND.TOOL,true);
					GetItemImage = Resources.Load<Sprite>("Get_Tool");
					if(isFull){
						Debug.Log(Item.name + "を入手しようとしたが満杯");
					}
			break;
		}
		if(_treasureBox!=null){
			// Both props are expected to contain "treasurebox_open/ItemSprite"; the goal monolith
			// is reached through NextSignBoard.
			_treasureBox.transform.Find("treasurebox_open/ItemSprite").GetComponent<SpriteRenderer>().sprite = GetItemImage;
		}
		if(NextSignBoard!=null){
			NextSignBoard.transform.Find("treasurebox_open/ItemSprite").GetComponent<SpriteRenderer>().sprite = GetItemImage;
		}
		return isFull;
	}

	/// <summary>
	/// Removes only props that have already been resolved; a pending box or human is left alone.
	/// </summary>
	private void DestroyEncounter(){
		if(_openedBox!=null){
			Destroy(_openedBox);
		}
		if(_encountHuman_Finish!=null){
			Destroy(_encountHuman_Finish);
		}
	}
	
	/// <summary>
	/// Go-home choice while alive. The hero's HP is saved to the shared player value before the
	/// trip back.
	/// </summary>
	public void FinishDungeon(){
		_choiceUI.SetActive(false);
		isChoicePhase = false;
		PlayerStats.PLAYER_CURRENT_HP = _currentHero.GetComponent<HeroBattleStats>()._HP;
		_messageText.text = "勇者は マンションへとひきかえした";
		StartCoroutine(BackToMansion(true));
	}

	

	/// <summary>
	/// Swaps the four choice buttons for yes and no to confirm going home.
	/// </summary>
	public void ConfirmFinishDungeon(){
			_pedlarConfirm.SetActive(false);
			_choiceUI.transform.Find("GoNext").gameObject.SetActive(false);
			_choiceUI.transform.Find("BackHome").gameObject.SetActive(false);
			_choiceUI.transform.Find("EquipButton").gameObject.SetActive(false);
			_choiceUI.transform.Find("ToolButton").gameObject.SetActive(false);
			_choiceUI.transform.Find("Button_Yes").gameObject.SetActive(true);
			_choiceUI.transform.Find("Button_No").gameObject.SetActive(true);
			_messageText.text = "ほんとうに かえりますか？";

	}
	
	/// <summary>
	/// Restores the four choice buttons; a true argument means the confirm was cancelled and resets
	/// the prompt. From the end-sign wave on it also handles clearing the area: in area 9 it gives
	/// the goal reward and sends the hero home, and elsewhere it shows what lies ahead.
	/// </summary>
	public void ChoisFinishDungeon(bool IsCancelButton){
		if(IsCancelButton){
			_messageText.text = "ダンジョンの先へと すすむ？";
		}
		_choiceUI.transform.Find("GoNext").gameObject.SetActive(true);
		_choiceUI.transform.Find("BackHome").gameObject.SetActive(true);
		_choiceUI.transform.Find("EquipButton").gameObject.SetActive(true);
		_choiceUI.transform.Find("ToolButton").gameObject.SetActive(true);
		_choiceUI.transform.Find("Button_Yes").gameObject.SetActive(false);
		_choiceUI.transform.Find("Button_No").gameObject.SetActive(false);

		// With 4 waves set for the area, this is true from wave 3 on, the end-sign wave.
		if(_currentWaveNum >= _area_WaveSetting[_currentAreaNum] - 1){
			//次へ進めないけど、このエリアをクリアしただけのとき
			if(_currentAreaNum+1 == 9){
				_messageText.text = "このダンジョンは ここまでのようだ・・・";
				NextSignBoard.GetComponent<Animator>().Play("CheckPoint_Start");
				// The goal key is written only when the reward fit in the bags, so a full bag
				// means the reward is offered again on a later clear.
				if(!_isReachedDungeonGoal){				
					NextSignBoard.transform.Find("treasurebox_open").GetComponent<Animator>().Play("TreasureBoxDX_Open");
					bool isfull = GetItem(_treasureDX);
					_messageText.text += Environment.NewLine + "勇者は『"+ _treasureDX.GetComponent<BaseItemStats>().Name + "』をみつけた！";
					if(isfull){
						_messageText.text += Environment.NewLine + "しかしこれはもう持てない・・・";
					}else{
						string key = "Dungeon"+_dungeonNum.ToString()+"ReachedGoal";
						PlayerPrefs.SetInt(key,1);
					}
				}
				NextSignBoard.GetComponent<AudioSource>().Play();
				_battleUI.SetActive(false);
				_choiceUI.SetActive(false);
				isChoicePhase = false;
				_messageText.text += Environment.NewLine + "勇者は マンションへとワープした";
				StartCoroutine(BackToMansion(true));
			}else{
				string KeyName_1 = "Dungeon"+_dungeonNum+"_1_Clear";
				string KeyName_2 = "Dungeon"+_dungeonNum+"_2_Clear";
				//ワープが未開放だったら先へ進むか聞く
				if((_currentAreaNum+1 == 3 && PlayerPrefs.GetInt(KeyName_1)==0)
				|| (_currentAreaNum+1 == 6 && PlayerPrefs.GetInt(KeyName_2)==0)){
					_messageText.text = "どうやらこの先に ワープポイントがあるようだ"+Environment.NewLine+"このまま　すすむ？";
				}
				//次のエリアに進む
				else{
					_messageText.text = "さらに奥のエリアがある・・・" + Environment.NewLine + "このまま　すすむ？";
					// Reads the recommendation for the next area's index; for example, while in
					// area 2 (index 1) it shows _recommendedRank[2].
					_messageText.text += Environment.NewLine + "（ 推奨ランク "+ _recommendedRank[_currentAreaNum+1] + " ）";
					if(PlayerPrefs.GetInt("isAreaClearTutorialDone",0)==0){
						GameObject.Find("Canvas_Tutorial").transform.Find("AreaClear").gameObject.SetActive(true);
					}
					PlayerPrefs.SetInt("isAreaClearTutorialDone",1);
				}
				_battleUI.SetActive(false);
				_choiceUI.SetActive(true);
				isChoicePhase = true;
			}
		}
	}

	/// <summary>
	/// Does nothing unless hero HP is 0 or below; AfterHeroAction calls it after every monster
	/// turn. On defeat, half the saved coins are taken with integer division, so 101 coins loses
	/// 50, and the resulting total is written back to the save.
	/// </summary>
	public void WithdrawDungeon(){
		if(_currentHero.GetComponent<HeroBattleStats>()._HP <=0){
							//選択肢をけす
			_choiceUI.SetActive(false);
			isChoicePhase = false;
			//戦闘画面HUDをけす
			_battleUI.SetActive(false);
				PlayerStats.PLAYER_CURRENT_HP = _currentHero.GetComponent<HeroBattleStats>()._HP;
				int SavedMoneyHalf = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN)/2;
				PlayerStats.InstancePlayerStats.addCoin(-SavedMoneyHalf);
				PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN,PlayerStats.InstancePlayerStats.getHasCoin());
			StartCoroutine(BackToMansion(false));
		}
	}

	/// <summary>
	/// Ends the run. If the hero is alive it waits 2.8 seconds for the message. Otherwise it plays
	/// the down animation, shows the loss message and waits for the lose jingle. It then saves
	/// PlayerPrefs, shows the interstitial and starts the scene fade.
	/// </summary>
	private IEnumerator BackToMansion(bool IsAlive){
		if(IsAlive){
			PlayerStats.PLAYER_CURRENT_HP = _currentHero.GetComponent<HeroBattleStats>()._HP;
			yield return new WaitForSeconds(2.8f);
		}else{
			Animator HeroAnim = _currentHero.GetComponent<Animator>();
			HeroAnim.Play("Down");
			yield return null;
			yield return new WaitForAnimation(HeroAnim,0);
			_messageText.text = "勇者はちからつき マンションへにげかえった・・・" + Environment.NewLine 
						+ "おかね をはんぶん うしなった・・・ ";
			yield return BGMManager.InstanceBGMManager.StartCoroutine(BGMManager.InstanceBGMManager.PlayJingle(_dungeonJingleLose));
		}
		//フェード
		PlayerPrefs.Save();
		AdmobManager.InstanceAdmob.showInterstitial();
		FindObjectOfType<SceneFader>().FadeScene();
	}

	/// <summary>
	/// Escape item entry point; IndexNum is the item's inventory slot.
	/// </summary>
	public void EscapeTool(int IndexNum){
		StartCoroutine(EscapeToolCol(IndexNum));
	}

	private IEnumerator EscapeToolCol(int IndexNum){
		_messageText.text = "勇者は けむりにまぎれて にげさった！";
		Animator HeroAnim = _currentHero.GetComponent<Animator>();
		HeroAnim.Play("UseItem");
		yield return null;
		Instantiate(Resources.Load("UseItem"),_currentHero.transform.Find("HandPosition").position,Quaternion.identity,_currentHero.transform);
		yield return new WaitForAnimation(HeroAnim,0);
		Instantiate(Resources.Load("SmokeEffect"),_currentHero.transform.position,Quaternion.identity);
		// The hero is only deactivated, not destroyed, so BackToMansion can still read its HP.
		_currentHero.gameObject.SetActive(false);
		// The item is removed only after the use animation has finished.
		_myInventory.RemoveItem(IndexNum,1);
		_choiceUI.SetActive(false);
		isChoicePhase = false;
		_battleUI.SetActive(false);
		StartCoroutine(BackToMansion(true));
	}

	/// <summary>
	/// Picks and spawns the next encounter. Kinds are 0 monster, 1 box, 2 pedlar (never two in a
	/// row), 3 priest (not again in an area that already had one) and 4 nothing. The first-battle
	/// override is applied last, so it beats the starter-weapon box override. Any other kind spawns
	/// nothing and leaves the pedlar flag unchanged.
	/// </summary>
	private void EncounterEvent(bool IsStartSetting){
		int EncountMODNum;
		EncountMODNum = _encountSelecter.SelectEncounter(_currentAreaNum);
		//最初のエリアだけはアイテムセットを保証する
		if(_myInventory._weaponList.Count == 0 && PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK) <=2){
						EncountMODNum = 1;
		}
		if(PlayerPrefs.GetInt("isFirstBattleStart",0)==0){
			EncountMODNum=0;
		}
		

		switch(EncountMODNum){
			case 0:
				SetMonster(IsStartSetting);
				_isEncountedPedlar = false;
			break;
			case 1:
				SetTreasure(IsStartSetting);
				_isEncountedPedlar = false;
			break;
			case 2:
				// For example, pedlar results 2, 2, 2 in a row give a pedlar, then nothing, then a
				// pedlar.
				if(!_isEncountedPedlar)
				{
					SetPedlar(IsStartSetting);
					_isEncountedPedlar = true;
				}else
				{
					_isEncountedPedlar = false;
				}
			break;
			case 3:
				if(!_isEncountedPriestInArea){
					SetPriest(IsStartSetting);
				}
				_isEncountedPedlar = false;
			break;
			case 4:
				_isEncountedPedlar = false;
			break;
		}
		
	}

	/// <summary>
	/// Spawns a monster chosen for the area and records it as seen under its prefab name. The
	/// instance is renamed to that name, dropping the "(Clone)" suffix Unity adds, so drop keys
	/// built later from _currentMonster.name match the prefab.
	/// </summary>
	private void SetMonster(bool IsStartSetting){
		GameObject SelectedMonster = _monsterSetting.SelectEncounter(_currentAreaNum);
		PlayerPrefs.SetInt(SelectedMonster.name,1);
		_currentMonster = Instantiate(SelectedMonster);
		_currentMonster.name = SelectedMonster.name;
		// Encounters spawned mid-run start at x 7.13 so GoToNextWave can slide them in.
		if(!IsStartSetting){
			_currentMonster.transform.position = new Vector2(7.133773f,_currentMonster.transform.position.y);
		}
	}

	/// <summary>
	/// Places the HP bar over the monster: the monster's _barPosition is converted from world to
	/// screen space and then into the battle UI's local space. The fill is HP/MaxHP, for example
	/// 30/120 = 0.25.
	/// </summary>
	private void SetMonsterHPBar(){

		Vector2 viewPortPosition = Vector2.zero;
		//モンスター頭上にゲージ設置
			Camera cameraPoint = Camera.main;
				Camera camera = Camera.main;
										
				RectTransform rectTransform = _battleUI.GetComponent<RectTransform>();
										
				Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(camera, _currentMonster.GetComponent<MonsterStats>()._barPosition.position);
				MonsterStats MonsterStats = _currentMonster.GetComponent<MonsterStats>();
										
				RectTransformUtility.ScreenPointToLocalPointInRectangle (rectTransform, screenPos, cameraPoint, out viewPortPosition);
				
				_MonsterHPBar.GetComponent<RectTransform>().localPosition = viewPortPosition;
				
				_MonsterHPBar.transform.Find("CurrentHP").GetComponent<Image>().fillAmount = (float)MonsterStats._HP / (float)MonsterStats._MaxHP;
	}

	private void SetTreasure(bool IsStartSetting){
		//宝箱設置
		_treasureBox = Instantiate(Resources.Load("TreasureBox")) as GameObject;
		if(!IsStartSetting){
			_treasureBox.transform.position = new Vector2(7.133773f,_treasureBox.transform.position.y);
		}
	}
	private void SetPriest(bool IsStartSetting){
		_encountHuman = Instantiate(Resources.Load("Priest")) as GameObject;
		if(!IsStartSetting){
			_encountHuman.transform.position = new Vector2(7.133773f,_encountHuman.transform.position.y);
		}
	}

	private void SetPedlar(bool IsStartSetting){
		_encountHuman = Instantiate(_dungeonPedlar);
		// The pedlar's own component chooses the offer for the current area, and PedlarTalks shows
		// it.
		PedlarItem = _encountHuman.GetComponent<Pediar_Ctrl>().SetPedlar(_currentAreaNum);
		if(!IsStartSetting){
				_encountHuman.transform.position = new Vector2(7.133773f,_encountHuman.transform.position.y);
		}
	}


	/// <summary>
	/// A normal attack with the equipped weapon, using the physical damage formula.
	/// </summary>
	public void Attack_Hero(){
				StartCoroutine(AttackHeroToMonster(false,_currentHero.GetComponent<HeroBattleStats>()._equipWeapon.GetComponent<WeaponStats>(),false));
			
	}

	/// <summary>
	/// Runs the hero's half of a turn and then AfterHeroAction. An attack tool always acts; a
	/// weapon attack may instead lose the turn to paralysis or hit the hero through confusion.
	/// Input is off for the whole turn and comes back only when the monster's turn is done.
	/// </summary>
	IEnumerator AttackHeroToMonster(bool IsToolAttack,WeaponStats AttackStats,bool IsMagicAttack){
		_myEventSystem.enabled = false;
		_battleUI.SetActive(false);
		
		HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();
		Animator HeroAnimator = _currentHero.GetComponent<Animator>();
		MonsterStats MonsterStats = _currentMonster.GetComponent<MonsterStats>();
		
		// The countdown is lowered at the start of every hero turn. Confusion set to 4 during the
		// monster's turn becomes 3, 2 and 1 over the next three turns and clears at 0 on the
		// fourth, so three turns carry the self-hit risk.
		_heroConfusionCount --;
		Mathf.Clamp(_heroConfusionCount,0,4);
		if(_heroConfusionCount <= 0 && HeroStats._isConfusion){
			HeroStats._isConfusion = false;
			_messageText.text = "勇者の こんらんがとけた！";
			HeroStats.CheckCondition();
			yield return new WaitForSeconds(0.7f);
		}

		// Random.value lies in [0, 1], so this is a 50/n percent chance with n taken from
		// _heroLastParalyzedNum.
		if(!IsToolAttack && HeroStats._isParalyzed && UnityEngine.Random.value *100 <= 50.0f / _heroLastParalyzedNum){
			HeroAnimator.Play("Paralyze");
			_messageText.text = "勇者は マヒしてうごけない！";
			_heroLastParalyzedNum ++;
			Instantiate(Resources.Load("ParalyzeEffect"),_currentHero.transform.position,Quaternion.identity);
			yield return null;
			yield return new WaitForAnimation(HeroAnimator,0);
		}else if(!IsToolAttack && HeroStats._isConfusion && UnityEngine.Random.value *100 <= 50.0f){
			HeroAnimator.Play("Confuse");
			// The self-hit uses the weapon's power and element against the hero's own defence and
			// defence element.
			_attackElement = (ElementType)Enum.ToObject(typeof(ElementType),AttackStats._elementType);
			_defenceElement = (ElementType)Enum.ToObject(typeof(ElementType),HeroStats._elementType_Defence);
			int Damage = CalDamage(AttackStats._power,HeroStats._defence,IsMagicAttack);
			_messageText.text = "勇者は こんらんして自分をこうげきした！"+Environment.NewLine+Damage+" のダメージ";
			
			Instantiate(Resources.Load("ConfusionEffect"),_currentHero.transform.position,Quaternion.identity);
			_myAudioSource.PlayOneShot(AttackStats._weaponSE);
			Instantiate(AttackStats._weaponEffect,HeroStats.transform.position,Quaternion.identity);
			
			HeroStats._HP -= Damage;
			HeroStats._HP = Mathf.Clamp(HeroStats._HP,0,HeroStats._MaxHP);
			if(_playerHPGauge==null){
						_playerHPGauge = FindObjectOfType<PlayerStats>()._playerHPGauge;
						_playerHPNum = FindObjectOfType<PlayerStats>()._playerHPNum;
					}
			_playerHPGauge.fillAmount = (float)HeroStats._HP / (float)HeroStats._MaxHP;
			_playerHPNum.text = HeroStats._HP.ToString() + " / " + HeroStats._MaxHP.ToString();
			PlayerStats.PLAYER_CURRENT_HP = HeroStats._HP;
			CheckFrameColorWithHP();

			yield return null;
			yield return new WaitForAnimation(HeroAnimator,0);
			// After a self-hit the monster's turn follows, as after a paralyzed turn. A self-hit that
			// brings HP to 0 ends the run through AfterHeroAction's WithdrawDungeon.
		}else{
			_heroLastParalyzedNum = 1;
			if(IsToolAttack){
				HeroAnimator.Play("UseItem");
				yield return null;
				Instantiate(Resources.Load("UseItem"),_currentHero.transform.Find("HandPosition").position,Quaternion.identity,_currentHero.transform);
				yield return null;
				yield return new WaitForAnimation(HeroAnimator,0);
			}else{
				HeroAnimator.Play("Attack");
			}
			
			
			//実際攻撃する
			_attackElement = (ElementType)Enum.ToObject(typeof(ElementType),AttackStats._elementType);
			_defenceElement = (ElementType)Enum.ToObject(typeof(ElementType),MonsterStats._elementType_Defence);
			// The result already includes the element multiplier. The same rate is computed again
			// below only to pick the wording: 2 or more is super effective, at least 1 is normal,
			// and anything less is weak.
			int Damage = CalDamage(AttackStats._power,MonsterStats._defence,IsMagicAttack);
			
			_messageText.text = MonsterStats._name + " に";
			
			float ElementRate = CalElementRate(_attackElement,_defenceElement);
			
			if(ElementRate >= 2.0f){
				_messageText.text += "こうかてきめん！ " + Environment.NewLine + Damage + " のダメージ！";
			}else if(ElementRate >= 1.0f){
				_messageText.text += Environment.NewLine + Damage + " のダメージ！";
			}else{
				_messageText.text += "ききめはイマイチ " + Environment.NewLine + Damage + " のダメージ！";
			}
			
			//SE再生
			_myAudioSource.PlayOneShot(AttackStats._weaponSE);
			// Monster HP may go below 0 here; AfterHeroAction checks HP > 0 to decide between the
			// monster's turn and its defeat.
			MonsterStats._HP -= Damage;
			GameObject AttackEffect = Instantiate(AttackStats._weaponEffect,_currentMonster.transform.position,Quaternion.identity);
			Animator AttackEffectAnim= AttackEffect.GetComponentInChildren<Animator>();
			
			_MonsterHPBar.transform.Find("CurrentHP").GetComponent<Image>().fillAmount = (float)MonsterStats._HP / (float)MonsterStats._MaxHP;

			// The previous flags are kept so that only newly inflicted statuses get an effect and
			// a message.
			bool LastMonsterPoisonStats = MonsterStats._isPoison;
			bool LastMonsterParalyzeStats = MonsterStats._isParalyzed;
			bool LastMonsterConfusion = MonsterStats._isConfusion;

			//毒状態メッセージ表示
			if(AttackStats._isPoisonAttack && AttackStats.IsPoisonAttackSuccess()){
				MonsterStats._isPoison = true;
			}

			//まひメッセージ表示
			if(AttackStats._isParalyzeAttack && AttackStats.IsParalyzeAttackSuccess()){
				MonsterStats._isParalyzed = true;
			}
			//こんらんメッセージ表示
			if(AttackStats._isConfusionAttack && AttackStats.IsConfusionAttackSuccess()){
				MonsterStats._isConfusion = true;
			}
			
			if(MonsterStats._isPoison && !LastMonsterPoisonStats){
				Instantiate(Resources.Load("PoisonEffect"),MonsterStats.transform.position,Quaternion.identity);
				_messageText.text += Environment.NewLine + MonsterStats._name + " は毒に おかされた！";
			}
			if(MonsterStats._isParalyzed && !LastMonsterParalyzeStats){
				Instantiate(Resources.Load("ParalyzeEffect"),MonsterStats.transform.position,Quaternion.identity);
				_messageText.text += Environment.NewLine + MonsterStats._name + " は まひ した！";
			}
			if(MonsterStats._isConfusion && !LastMonsterConfusion){
				Instantiate(Resources.Load("ConfusionEffect"),MonsterStats.transform.position,Quaternion.identity);
				_messageText.text += Environment.NewLine + MonsterStats._name + " は こんらん した！";
				// The monster's countdown starts at 4, and AfterHeroAction lowers it in this same
				// turn to 3. It then clears on the third monster turn after this one.
				_monsterConfusionCount = 4;
			}

			//ダメージ攻撃
			yield return MonsterStats.StartCoroutine("DamageFlash");
			yield return null;
			// Some weapon effects have no Animator, so the wait on the effect is skipped for them.
			if(AttackEffectAnim!=null){
				yield return new WaitForAnimation(AttackEffectAnim,0);
			}
			yield return new WaitForAnimation(HeroAnimator,0);

			//武器のダメージ表示
			if(!IsToolAttack && HeroStats.ConsumeWeapon()){
				_messageText.text = "ぶきが こわれた！";
				Instantiate(Resources.Load("WeaponBreakEffect"),_currentHero.transform.position,Quaternion.identity);
				yield return new WaitForSeconds(1.75f);
			}
		}
		// All three branches, acted, paralyzed or self-hit, lead into the monster's turn.
		yield return StartCoroutine("AfterHeroAction");


		
		//操作可能
		_myEventSystem.enabled = true;
	}


	/// <summary>
	/// Attack-tool entry point. The tool's stats are used as the weapon, with the magic formula.
	/// </summary>
	public void ToolAttack(WeaponStats ToolStats,int IndexNum){
		StartCoroutine(AttackToolToMonster(ToolStats,IndexNum,true));
	}

	IEnumerator AttackToolToMonster(WeaponStats ToolStats,int IndexNum,bool IsMagicAttack){
		SetToolWindow(false);
		_battleUI.SetActive(false);

		// The tool is removed from the inventory before the attack starts.
		_myInventory.RemoveItem(IndexNum,1);
		Debug.Log("攻撃アイテム使用");
		_messageText.text = "勇者は " + ToolStats.Name + " をつかった！";
		StartCoroutine(AttackHeroToMonster(true,ToolStats,true));
		yield return null;
	}

	public void ToolHeal(HealToolStats HealStats,int IndexNum){
		StartCoroutine(HealHero(IndexNum,HealStats._healPoint,HealStats._isPoisonVaccine,HealStats._isParalyzeVaccine,HealStats._isConfusionVaccine,HealStats._healEffect));
	}

	/// <summary>
	/// Applies a heal item: it restores up to HealPoint HP and clears any statuses the item cures.
	/// Each cure also sets its protection counter to 1. For example, with max 100, HP 85 and a heal
	/// of 30, the hero gains 15. A monster turn follows only when the item was used in battle.
	/// </summary>
	IEnumerator HealHero(int IndexNum,int HealPoint,bool IsPoisonVaccine,bool IsParalyzeVaccine,bool IsConfusionVaccine,GameObject HealEffect){
		SetToolWindow(false);
		_battleUI.SetActive(false);
		_myInventory.RemoveItem(IndexNum,1);
		
		_messageText.text = String.Empty;
		Animator HeroAnim = _currentHero.GetComponent<Animator>();
		HeroAnim.Play("UseItem",0);
		yield return null;
		Animator EffectAnim = null;
		GameObject Effect = Instantiate(HealEffect,_currentHero.transform.position,Quaternion.identity);
		EffectAnim = Effect.transform.GetComponentInChildren<Animator>();
		HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();
		if(HealPoint > 0){
			// The amount healed is HealPoint, up to the HP missing from the player's max.
			int Point = Mathf.Min(HealPoint,PlayerStats.PLAYER_MAX_HP - HeroStats._HP);
			_messageText.text = "勇者のHPが "+ Point + " かいふくした！";
			HeroStats._HP += Point;
			PlayerStats.PLAYER_CURRENT_HP = HeroStats._HP;
			Instantiate(Resources.Load("UseItem"),_currentHero.transform.Find("HandPosition").position,Quaternion.identity,_currentHero.transform);
			yield return new WaitForAnimation(HeroAnim,0);
			if(_playerHPGauge==null){
				_playerHPGauge = FindObjectOfType<PlayerStats>()._playerHPGauge;
				_playerHPNum = FindObjectOfType<PlayerStats>()._playerHPNum;
			}
			_playerHPGauge.fillAmount = (float)HeroStats._HP / (float)HeroStats._MaxHP;
			_playerHPNum.text = HeroStats._HP.ToString() + " / " + HeroStats._MaxHP.ToString();
			CheckFrameColorWithHP();
		}else if(!(IsPoisonVaccine || IsParalyzeVaccine || IsConfusionVaccine)){
			_messageText.text = "勇者のHPは これいじょう かいふくしない！";
		}
		// An item that cures all three statuses prints a single message; items curing fewer print
		// one message for each status they cover.
		if(IsPoisonVaccine && IsParalyzeVaccine && IsConfusionVaccine){
			if(!(HeroStats._isPoison || HeroStats._isParalyzed || HeroStats._isConfusion)){
				_messageText.text += "しかし なにもおきなかった・・・！";
			}else{
				HeroStats._isPoison = false;
				HeroStats._isParalyzed = false;
				HeroStats._isConfusion = false;
				_messageText.text += "すべての 状態異常 がなおった！";
			}
			PoisonVaccine = 1;
			ParalyzeVaccine = 1;
			ConfusionVaccine = 1;
		}else{
			if(IsPoisonVaccine){
				if(HeroStats._isPoison){
					HeroStats._isPoison = false;
					_messageText.text += "勇者の どく がなおった！";
				}else{
					_messageText.text += "しかし なにもおきなかった・・・！";
				}
				PoisonVaccine = 1;
			}
			if(IsParalyzeVaccine){
				if(HeroStats._isParalyzed){
					HeroStats._isParalyzed = false;
					_messageText.text += "勇者の まひ がなおった！";
				}else{
					_messageText.text += "しかし なにもおきなかった・・・！";
				}
				ParalyzeVaccine = 1;
			}
			if(IsConfusionVaccine){
				if(HeroStats._isConfusion){
					HeroStats._isConfusion = false;
					_messageText.text += "勇者の こんらん がなおった！";
				}else{
					_messageText.text += "しかし なにもおきなかった・・・！";
				}
				ConfusionVaccine = 1;
			}
		}
		HeroStats.CheckCondition();

		EventSystem _currentEventSystem = EventSystem.current;
		// Input is blocked through EventSystem.current while the heal effect plays.
		_currentEventSystem.enabled = false;
		yield return null;
		yield return new WaitForAnimation(EffectAnim,0);
		_currentEventSystem.enabled = true;

		if(!isChoicePhase){
			yield return StartCoroutine("AfterHeroAction");
		}
		_myEventSystem.enabled = true;
	}

	public void RepairTool(bool IsWeaponRepair,GameObject Effect,int IndexNum){
		StartCoroutine(EquipmentRepair(IsWeaponRepair,Effect,IndexNum));
	}

	/// <summary>
	/// Restores the equipped weapon or armor to full durability. The equipped slot is read from the
	/// "EquipWeaponInventoryNum" or "EquipArmorInventoryNum" key, and a slot at or past the end of
	/// the list does nothing. The window then shows the maximum durability and hides the near-break
	/// marker.
	/// </summary>
	private IEnumerator EquipmentRepair(bool IsWeaponRepair,GameObject Effect,int IndexNum){
		SetToolWindow(false);
		_battleUI.SetActive(false);
		_myInventory.RemoveItem(IndexNum,1);
		
		_messageText.text = String.Empty;
		Animator HeroAnim = _currentHero.GetComponent<Animator>();
		HeroAnim.Play("UseItem",0);
		Animator EffectAnim = null;
		HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();
		GameObject RepairEffect = Instantiate(Effect,_currentHero.transform.position,Quaternion.identity);
		EffectAnim = RepairEffect.transform.GetComponentInChildren<Animator>();
		yield return null;
		
		
		if(IsWeaponRepair){
			if(PlayerPrefs.GetInt("EquipWeaponInventoryNum") >= HeroStats._myInventory._weaponList.Count){
				_messageText.text = "しかし なにもおこらなかった・・・";
			}
			else{
				_messageText.text = "勇者の ぶき がなおった！";
				int EquipIndex = PlayerPrefs.GetInt("EquipWeaponInventoryNum");
				int Durable = HeroStats._myInventory._weaponList[EquipIndex].Durable;
				int MaxDurable = HeroStats._myInventory._weaponList[EquipIndex].ItemObject.GetComponent<WeaponStats>().MaxDurable;
				// The current and maximum durability are both passed to the bag's update call.
				HeroStats._myInventory._weaponBag.updateDurableItem(EquipIndex,Durable,MaxDurable,ConstData.ITEM_KIND.WEAPON);
				_weaponWindow.transform.Find("Text").GetComponent<Text>().text = HeroStats._equipWeapon.GetComponent<BaseItemStats>().Name;
				_weaponWindow.transform.Find("Num").GetComponent<Text>().text = "：" + HeroStats._equipWeapon.GetComponent<WeaponStats>().MaxDurable.ToString();
				_weaponWindow.transform.Find("NearBreak").gameObject.SetActive(false);
			}
		}else{
			if(PlayerPrefs.GetInt("EquipArmorInventoryNum") >= HeroStats._myInventory._armorList.Count){
				_messageText.text = "しかし なにもおこらなかった・・・";
			}
			else{
				_messageText.text = "勇者の ぼうぐ がなおった！";
				int EquipIndex = PlayerPrefs.GetInt("EquipArmorInventoryNum");
				int Durable = HeroStats._myInventory._armorList[EquipIndex].Durable;
				int MaxDurable = HeroStats._myInventory._armorList[EquipIndex].ItemObject.GetComponent<ArmorStats>().MaxDurable;
				HeroStats._myInventory._armorBag.updateDurableItem(EquipIndex,Durable,MaxDurable,ConstData.ITEM_KIND.ARMOR);
				_armorWindow.transform.Find("Text").GetComponent<Text>().text = HeroStats._equipArmor.GetComponent<BaseItemStats>().Name;
				_armorWindow.transform.Find("Num").GetComponent<Text>().text = "：" + HeroStats._equipArmor.GetComponent<ArmorStats>().MaxDurable.ToString();
				_armorWindow.transform.Find("NearBreak").gameObject.SetActive(false);
			}
		}
		EventSystem _currentEventSystem = EventSystem.current;
		_currentEventSystem.enabled = false;
		yield return null;
		yield return new WaitForAnimation(HeroAnim,0);
		yield return new WaitForAnimation(EffectAnim,0);
		_currentEventSystem.enabled = true;
		// As with healing, a repair used in battle costs the turn and is followed by the monster's
		// turn.
		if(!isChoicePhase){
			yield return StartCoroutine("AfterHeroAction");
		}
		_myEventSystem.enabled = true;
	}

	/// <summary>
	/// The monster's turn. While the monster lives, it may shake off confusion, lose the turn to
	/// paralysis (35%), or hit itself through confusion (50%), and poison hurts it. The monster is
	/// checked again because these can kill it. If it survives, hero poison ticks and the monster
	/// attacks unless it was paralyzed, hit itself, or the hero has fallen. Otherwise the kill is
	/// recorded and a drop is rolled.
	/// </summary>
	private IEnumerator AfterHeroAction(){
		//武器処理後モンスターのターン
		MonsterStats MonsterStats = _currentMonster.GetComponent<MonsterStats>();
		
		bool _isMonsterParalyzeNow = false;
		bool _isMonsterConfuseNow = false;
		
		if(MonsterStats._HP > 0){
			_monsterConfusionCount --;
			Mathf.Clamp(_monsterConfusionCount,0,4);
			
			if(_monsterConfusionCount <= 0 && MonsterStats._isConfusion){
				MonsterStats._isConfusion = false;
				_messageText.text = MonsterStats._name + " の こんらんがとけた！";
				yield return new WaitForSeconds(0.7f);
			}
			if(MonsterStats._isParalyzed && UnityEngine.Random.value *100 <= 35.0f){
				_isMonsterParalyzeNow = true;
				_messageText.text = MonsterStats._name + " は マヒしてうごけない！";
				yield return MonsterStats.StartCoroutine("ParalyzeFlash");
			}
			if(!_isMonsterParalyzeNow && MonsterStats._isConfusion && UnityEngine.Random.value *100 <= 50.0f){
				_isMonsterConfuseNow = true;
				// The self-hit deals one sixteenth of max HP and at least 1: MaxHP 40 deals 2, and
				// MaxHP 10 rounds down to 0 and is raised to 1.
				int Damage = MonsterStats._MaxHP/16;
				Damage = Mathf.Clamp(Damage,1,Damage);
				MonsterStats._HP -= Damage;
				_MonsterHPBar.transform.Find("CurrentHP").GetComponent<Image>().fillAmount = (float)MonsterStats._HP / (float)MonsterStats._MaxHP;
				_messageText.text = MonsterStats._name + " は こんらんして自分をこうげきした！"+Environment.NewLine+Damage+" のダメージ";
				Instantiate(Resources.Load("ConfusionEffect"),MonsterStats.transform.position,Quaternion.identity);
				yield return MonsterStats.StartCoroutine("ConfuseFlash");
			}
			if(MonsterStats._isPoison){
				int PoisonDamage = CalPoisonDamage(MonsterStats._HP) ;
				MonsterStats._HP -= PoisonDamage;
				_MonsterHPBar.transform.Find("CurrentHP").GetComponent<Image>().fillAmount = (float)MonsterStats._HP / (float)MonsterStats._MaxHP;
				_messageText.text = MonsterStats._name + " は 毒で " + PoisonDamage + "ダメージ!";
				
				Instantiate(Resources.Load("PoisonEffect"),MonsterStats.transform.position,Quaternion.identity);
				yield return MonsterStats.StartCoroutine("PoisonFlash");
			}
		}
		
		HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();
		Animator HeroAnimator = _currentHero.GetComponent<Animator>();
		
		if(MonsterStats._HP > 0){
			//毒処理
			if(HeroStats._isPoison){
				int PoisonDamage = CalPoisonDamage(HeroStats._HP) ;
				HeroStats._HP -= PoisonDamage;
				HeroStats._HP = Mathf.Clamp(HeroStats._HP,0,HeroStats._MaxHP);
				PlayerStats.PLAYER_CURRENT_HP = HeroStats._HP;
				if(_playerHPGauge==null){
						_playerHPGauge = FindObjectOfType<PlayerStats>()._playerHPGauge;
						_playerHPNum = FindObjectOfType<PlayerStats>()._playerHPNum;
					}
				_playerHPGauge.fillAmount = (float)HeroStats._HP / (float)HeroStats._MaxHP;
				_playerHPNum.text = HeroStats._HP.ToString() + " / " + HeroStats._MaxHP.ToString();
				CheckFrameColorWithHP();
				_messageText.text = "勇者は 毒で " + PoisonDamage + " ダメージ!";
				
				Instantiate(Resources.Load("PoisonEffect"),HeroStats.transform.position,Quaternion.identity);
				HeroAnimator.Play("Poison");
				yield return null;
				yield return new WaitForAnimation(HeroAnimator,0);
			}
			if(!_isMonsterConfuseNow && !_isMonsterParalyzeNow && HeroStats._HP >0){
				yield return StartCoroutine("AttackMonsterToHero");
			}
			// Runs after every monster turn and ends the run only when hero HP is 0 or below.
			WithdrawDungeon();
		}else{
			//撃破したモンスター記録
			int enemyNum = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_ACHIEVE_ENEMY_NUM);
			// Lifetime count of defeated monsters, kept in the save.
			PlayerPrefs.SetInt(DataKey.DATAKEY_INT_ACHIEVE_ENEMY_NUM,enemyNum+1);
			_myAudioSource.PlayOneShot(MonsterStats._destroySE);
			yield return MonsterStats.StartCoroutine("DestroyFade");
			_messageText.text = MonsterStats._name + " をたおした！" + Environment.NewLine;
			_MonsterHPBar.gameObject.SetActive(false);
			
			yield return BGMManager.InstanceBGMManager.StartCoroutine(BGMManager.InstanceBGMManager.PlayJingle(_dungeonJingleWin));
			BGMManager.InstanceBGMManager.PlayBGM(_dungeonBGM,0.5f,false);
			
			// The roll is a whole number from 0 to 100, and 0 never drops. With SupplyRate 30,
			// rolls 1 to 30 drop an item. Choose then picks which _dropItem index by the weights
			// in _dropRate, and that index is recorded under "{name}_Drop{i}".
			int DropRoll = Mathf.RoundToInt(UnityEngine.Random.value * 100);
			if(DropRoll != 0 && DropRoll <= MonsterStats.SupplyRate){
				int DropItemNum = Mathf.RoundToInt((Choose(MonsterStats._dropRate)));
				
				string DropItemKeyName = _currentMonster.name + "_Drop" + DropItemNum.ToString();
				PlayerPrefs.SetInt(DropItemKeyName,1);
				
				GameObject DropItem = MonsterStats._dropItem[DropItemNum];
				bool isFull = GetItem(DropItem);
				_messageText.text += "勇者は『"+ DropItem.GetComponent<BaseItemStats>().Name + "』をみつけた！";
				if(isFull){
					_messageText.text += Environment.NewLine + "しかしもう持てない ";
					_messageText.text += "このまますすむ？";
				}else{
					_messageText.text += Environment.NewLine +"このまますすむ？";
				}
			}
			Destroy(_currentMonster);
			_battleUI.SetActive(false);
			_choiceUI.SetActive(true);
			isChoicePhase = true;
			// Confusion is cleared after a win, while poison and paralysis stay and are carried
			// forward.
			HeroStats._isConfusion = false;
			HeroStats.CheckCondition();

			if(PlayerPrefs.GetInt("isFirstBattleFinish",0)==0){
				PlayerPrefs.SetInt("isFirstBattleFinish",1);
				GameObject.Find("Canvas_Tutorial").transform.Find("Tutorial2").gameObject.SetActive(true);
			}
		}

		//ついでに回復アイテムの持続ターンも減る
		PoisonVaccine --;
		ParalyzeVaccine --;
		ConfusionVaccine --;
	}

	/// <summary>
	/// The monster's attack. It chooses an action by the weights in _actionRate, deals damage with
	/// the action's power and element against the hero's defence, and may inflict statuses when the
	/// matching protection counter is 0 or below. It then wears the armor and brings back the
	/// battle menu.
	/// </summary>
	private IEnumerator AttackMonsterToHero(){
		MonsterStats MonsterStats = _currentMonster.GetComponent<MonsterStats>();
		HeroBattleStats HeroStats = _currentHero.GetComponent<HeroBattleStats>();

		_defenceElement = (ElementType)Enum.ToObject(typeof(ElementType),HeroStats._elementType_Defence);
		
		//モンスター行動抽選
		int ChosenAction = Mathf.RoundToInt(Choose(MonsterStats._actionRate));
		//ActionNum判定、MonsterStatsから対応した行動を取得
		MonsterBattleAction MonsterActionStats = MonsterStats._actionList[ChosenAction];
		_attackElement = (ElementType)Enum.ToObject(typeof(ElementType),MonsterActionStats._elementType_Attack);

		int Damage = CalDamage(MonsterActionStats._power,HeroStats._defence,false);
		_messageText.text = MonsterStats._name + " の " + MonsterActionStats.ActionName + Environment.NewLine + "勇者に " + Damage + " のダメージ！";
		HeroStats._HP -= Damage;
		// HP is clamped to 0 to max, so the gauge never shows a negative value.
		HeroStats._HP = Mathf.Clamp(HeroStats._HP,0,HeroStats._MaxHP);
		PlayerStats.PLAYER_CURRENT_HP = HeroStats._HP;
		if(MonsterActionStats._attackEffect!=null){
			Instantiate(MonsterActionStats._attackEffect,_currentHero.transform.position,Quaternion.identity);
		}
		if(_playerHPGauge==null){
						_playerHPGauge = FindObjectOfType<PlayerStats>()._playerHPGauge;
						_playerHPNum = FindObjectOfType<PlayerStats>()._playerHPNum;
					}
		_playerHPGauge.fillAmount = (float)HeroStats._HP / (float)HeroStats._MaxHP;
		_playerHPNum.text = HeroStats._HP.ToString() + " / " + HeroStats._MaxHP.ToString();
		CheckFrameColorWithHP();

		bool LastHeroPoisonStats = HeroStats._isPoison;
		bool LastHeroParalyzeStats = HeroStats._isParalyzed;
		bool LastHeroConfusion = HeroStats._isConfusion;

		//モンスター毒攻撃
		if(PoisonVaccine <=0&&MonsterActionStats._isPoisonAttack && MonsterActionStats.IsPoisonAttackSuccess()){
			HeroStats._isPoison = true;
		}
		if(ParalyzeVaccine <=0 && MonsterActionStats._isParalyzeAttack && MonsterActionStats.IsParalyzeAttackSuccess()){
			HeroStats._isParalyzed = true;
		}
		if(ConfusionVaccine <=0 && MonsterActionStats._isConfusionAttack && MonsterActionStats.IsConfusionAttackSuccess()){
			HeroStats._isConfusion = true;
		}
		
		if(HeroStats._isPoison && !LastHeroPoisonStats){
			Instantiate(Resources.Load("PoisonEffect"),HeroStats.transform.position,Quaternion.identity);
			_messageText.text += Environment.NewLine + "勇者は毒に おかされた！";
		}
		if(HeroStats._isParalyzed && !LastHeroParalyzeStats){
			Instantiate(Resources.Load("ParalyzeEffect"),HeroStats.transform.position,Quaternion.identity);
			_messageText.text += Environment.NewLine + "勇者は まひ した！";
		}
		if(HeroStats._isConfusion && !LastHeroConfusion){
			Instantiate(Resources.Load("ConfusionEffect"),HeroStats.transform.position,Quaternion.identity);
			_messageText.text += Environment.NewLine + "勇者は こんらん した！";
			// Same countdown as the monster's; AttackHeroToMonster lowers it at the start of each
			// hero turn.
			_heroConfusionCount = 4;
		}
		HeroStats.CheckCondition();
		
		Animator HeroAnimator = _currentHero.GetComponent<Animator>();
		HeroAnimator.Play("Damage");
		_myAudioSource.PlayOneShot(MonsterActionStats._attackSE);
		yield return MonsterStats.StartCoroutine("AttackMove");
		yield return new WaitForSeconds(0.45f);
		
		// ConsumeArmor returns true when the armor breaks from this hit.
		if(HeroStats.ConsumeArmor()){
			_messageText.text = "ぼうぐが こわれた！";
			Instantiate(Resources.Load("ArmorBreakEffect"),_currentHero.transform.position,Quaternion.identity);
			yield return new WaitForSeconds(1.75f);
		}

		//操作可能
		_battleUI.SetActive(true);
	}

	/// <summary>
	/// In choice mode, opening shows the tool list in place of the choice buttons, and closing goes
	/// through SetBattleUI, which returns to the choice UI. In battle, the tool list and battle
	/// menu swap, and the tool list is rebuilt each time it opens.
	/// </summary>
	public void SetToolWindow(bool IsOpen){
		if(isChoicePhase){
			if(IsOpen){
				_toolUI.SetActive(true);
				_choiceUI.SetActive(false);
			}else{
				SetBattleUI();
			}
		}else{
			_toolUI.SetActive(IsOpen);
			_battleUI.SetActive(!IsOpen);
			if(IsOpen){
				_myInventory.SetToolBagNode();
			}
		}
	}
	/// <summary>
	/// Also called by Invoke through its name, so renaming it breaks the delayed calls in the
	/// pedlar handlers.
	/// </summary>
	public void SetChoiceUI(){
		_myEventSystem.enabled = true;
		_choiceUI.SetActive(true);
	}
	public void SetConfirmWindow(bool IsOpen){
		_toolConfirm.SetActive(IsOpen);
		_toolUI.SetActive(!IsOpen);
	}

	/// <summary>
	/// Fills the confirm window. An item marked not usable outside battle loses its yes button
	/// during the choice phase. The item and its index are kept for UseItem.
	/// </summary>
	public void SetConfirmInfo(GameObject SelectedItem,int Index,bool EnableUse){
		_toolConfirm.transform.Find("ItemName").GetComponent<Text>().text = SelectedItem.GetComponent<BaseItemStats>().Name;
		_toolConfirm.transform.Find("ItemInfo").GetComponent<Text>().text = SelectedItem.GetComponent<BaseItemStats>().Info;
		_toolConfirm.transform.Find("Button_Yes").gameObject.SetActive(true);
		_toolConfirm.transform.Find("MessageWindow/Text").GetComponent<Text>().text = "このアイテムをつかう？";
		if(isChoicePhase && !EnableUse){
			_toolConfirm.transform.Find("Button_Yes").gameObject.SetActive(false);
			_toolConfirm.transform.Find("MessageWindow/Text").GetComponent<Text>().text = "いまこのアイテムはつかえない";
		}
		WaitingItem = SelectedItem;
		WaitingItemIndex = Index;
	}

	/// <summary>
	/// Uses the pending item by sending "UseTool" with its index to a temporary copy. SendMessage
	/// is used with its default options, which log an error when no component on the copy receives
	/// it. Destroy takes effect at the end of the frame, so the copy still exists while UseTool
	/// runs.
	/// </summary>
	public void UseItem(){
		SetConfirmWindow(false);
		SetToolWindow(false);
		GameObject _currentItem = Instantiate(WaitingItem);
		_currentItem.SendMessage("UseTool",WaitingItemIndex);
		Destroy(_currentItem);
	}

	public void SetBattleUI(){
		if(isChoicePhase){
			//選択肢にもどる
			SetChoiceUI();
			_battleUI.SetActive(false);
			_toolUI.SetActive(false);
			_toolConfirm.SetActive(false);
			_equipUI.SetActive(false);
		}else{
			_toolUI.SetActive(false);
			_toolConfirm.SetActive(false);
			_choiceUI.SetActive(false);
			_equipUI.SetActive(false);
			_battleUI.SetActive(true);
		}
	}
	public void SetEquipUI(){
		_battleUI.SetActive(false);
		_choiceUI.SetActive(false);
		_equipUI.SetActive(true);
	}

	public void HeroWeaponChange(int ListNum){
		_currentHero.GetComponent<HeroBattleStats>().GetWeaponStats( ListNum);
		Debug.Log("武器変更 list" + ListNum);
	}

	public void HeroArmorChange(int ListNum){
		_currentHero.GetComponent<HeroBattleStats>().GetArmorStats( ListNum);
		Debug.Log("防具変更 list" + ListNum);
	}
	
	/// <summary>
	/// Base damage is attack minus half the defence for physical hits, or minus a quarter for
	/// magic. The base is then spread randomly by up to a tenth of itself plus one in either
	/// direction, multiplied by the element rate, and kept at least 1. For example, attack 20
	/// against defence 10 gives 15, then a value from 12 to 18, and 24 to 36 for Water against
	/// Fire.
	/// </summary>
	private int CalDamage(int Attack,int Defense,bool IsMagicAttack){
		int Power = 0;
		if(IsMagicAttack){
			Power = Mathf.RoundToInt(Attack - Defense/4.0f);
		}else{				
			Power = Mathf.RoundToInt((float)Attack - (float)Defense/2.0f);
		}
		
		//武器攻撃で10分の1%で+-
		Power = Mathf.RoundToInt(Power + UnityEngine.Random.Range((float)-1*Power/10f -1.0f,(float)Power/10f + 1.0f));
		
		//属性で被ダメ算出
		Power = Mathf.RoundToInt(Power * CalElementRate(_attackElement,_defenceElement));
		
		//負数はなし
		Power = Mathf.Clamp(Power,1,Power);
		
		return Power;
	}
	//MaxHP依存
	private int CalPoisonDamage(int CurrentHP){
		int PoisonDamageBase = Mathf.CeilToInt(PlayerStats.PLAYER_MAX_HP/10.0f) ;
		//0とか出ない
		PoisonDamageBase = Mathf.Clamp(PoisonDamageBase,1,PoisonDamageBase);
		return PoisonDamageBase;
	}

	
	/// <summary>
	/// Fire beats Wood, Wood beats Water and Water beats Fire at 2×, the reverse matchups deal
	/// 0.5×, and same-element or any Normal side deals 1×.
	/// </summary>
	public float CalElementRate(ElementType AttackElement,ElementType DefenseElement) {
		float Rate = 1.0f;
		if(AttackElement == ElementType.Normal || DefenseElement == ElementType.Normal)
		{
			return Rate;
		}
		
		if(AttackElement == ElementType.Fire)
		{
			switch(DefenseElement)
			{
			case ElementType.Fire:
				Rate = 1.0f;
				break;
			case ElementType.Water:
				Rate = 0.5f;
				break;
			case ElementType.Wood:
				Rate = 2.0f;
				break;
			}
		}
		if(AttackElement == ElementType.Water)
		{
			switch(DefenseElement)
			{
			case ElementType.Fire:
				Rate = 2.0f;
				break;
			case ElementType.Water:
				Rate = 1.0f;
				break;
			case ElementType.Wood:
				Rate = 0.5f;
				break;
				
			}
		}
		if(AttackElement == ElementType.Wood)
		{
			switch(DefenseElement)
			{
			case ElementType.Fire:
				Rate = 0.5f;
				break;
			case ElementType.Water:
				Rate = 2.0f;
				break;
			case ElementType.Wood:
				Rate = 1.0f;
				break;
			}
		}
		return Rate;
	}

	/// <summary>
	/// Yield instruction that waits while the given layer is still in the state it was in when the
	/// instruction was made and that state has not finished one full cycle. It stops as soon as the
	/// state changes, which is why callers yield one frame after Play.
	/// </summary>
	public class WaitForAnimation : CustomYieldInstruction
	{
		Animator m_animator;
		int m_lastStateHash;
		int m_layerNo;
		public WaitForAnimation(Animator animator, int layerNo)
		{
			Init(animator, layerNo, animator.GetCurrentAnimatorStateInfo(layerNo).fullPathHash);
		}
		void Init(Animator animator, int layerNo, int hash)
		{
			m_layerNo = layerNo;
			m_animator = animator;
			m_lastStateHash = hash;
		}
		public override bool keepWaiting
		{
			get
			{
				AnimatorStateInfo CurrentState = m_animator.GetCurrentAnimatorStateInfo(m_layerNo);
				return (CurrentState.fullPathHash == m_lastStateHash && CurrentState.normalizedTime < 1.0f);
			}
		}
	}

	/// <summary>
	/// Picks an index with probability proportional to its weight. For weights {50, 30, 20} and a
	/// random point of 65, the loop passes index 0, leaving 15, which falls under 30, so it returns
	/// 1. When the point equals the total, as when Random.value is 1, the last index is returned.
	/// Callers round the float result to an int.
	/// </summary>
	private float Choose(float[] probs){
		float total = 0f;
		
		foreach(float elem in probs)
		{
			total += elem;
		}
		
		float randomPoint = UnityEngine.Random.value * total;
		
		for(int i=0;i< probs.Length;i++)
		{
			if(randomPoint < probs[i])
			{
				return i;
			}
			else
			{
				
				randomPoint -= probs[i];
			}
		}
		return probs.Length -1;
	}
}
