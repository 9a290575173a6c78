/*
 * Base for a mansion room. It stores the room's floor, number, level, kind, width and name, and
 * receives shared UI objects and helpers through setters. On entry it drives the attached
 * accessors and the window changer. The enter, level-up and move accessors are optional and looked
 * up in Awake. The window changer, enter mover and effect creator are used without null checks, so
 * they must be present. Two coroutines play build effects over time and report completion by
 * calling the callback with 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseMansionRoom : MonoBehaviour
{
    [SerializeField]
    // フロア
    protected int _floor;
    [SerializeField]
    // 部屋のナンバー
    protected int _number;
    [SerializeField]
    // レベル
    protected int _level;
    [SerializeField]
    // 店の種類
    protected ConstData.ROOM_KIND _kind;
    [SerializeField]
    // ブロック幅
    private int _width;

    // ショップウィンドウ
    private GameObject _shopWindow;
    // 部屋に入った時の動き
    private MansionEnterMover _enterMover;
    // 商品ウィンドウを生成するのに必要な物
    private ProductWindowInfo _shopInfo;
    // エフェクトを生成するのに必要なもの
    private BuildEffectCreator _effectCreate;
    [SerializeField]
    // 部屋の名前
    private string _houseName;

    //クラス適用用
    // 入室用アクセサー
    private MansionEnterAccessor _mansionEnter;
    // レベルUPアクセサー
    private MansionLevelUpAccessor _mansionLevelUp;
    // 移動アクセサー
    private MansionMoveAccessor _mansionMove;
    // ウィンドウ切り替え
    protected MansionEnterWindowChanger _windowChanger;

    // 間隔を計算
    private float _spendEffectTime;


    // フロア
    public int Floor
    {
        get
        {
            return _floor;
        }
        set
        {
            _floor = value;
        }
    }

    // 何番目の部屋か
    public int Number
    {
        get
        {
            return _number;
        }
        set
        {
            _number = value;
        }
    }

    // レベル
    public int Level
    {
        get
        {
            return _level;
        }
    }

    // 部屋の種類
    public ConstData.ROOM_KIND Kind
    {
        get
        {
            return _kind;
        }
    }

    // ブロック幅
    public int Width
    {
        get
        {
            return _width;
        }
    }

    // 部屋に入った時のウィンドウ
    public GameObject ShopWindow
    {
        set
        {
            _shopWindow = value;
        }
    }

    // 部屋に入った時の動きを入れる
    public MansionEnterMover EnterMover
    {
        set
        {
            _enterMover = value;
        }
    }

    // 商品ウィンドウを生成するのに必要な物
    public ProductWindowInfo ShopInfo
    {
        set
        {
            _shopInfo = value;
        }
    }

    // 建造エフェクトを生成するのに必要なもの
    public BuildEffectCreator EffectCreate
    {
        set
        {
            _effectCreate = value;
        }
    }

    // 部屋の名前
    public string HouseName
    {
        get
        {
            return _houseName;
        }
    }

    private void Awake()
    {
        _mansionEnter = GetComponent<MansionEnterAccessor>();
        _mansionLevelUp = GetComponent<MansionLevelUpAccessor>();
        _mansionMove = GetComponent<MansionMoveAccessor>();
        _windowChanger = GetComponent<MansionEnterWindowChanger>();

        // The spawn timer is a field; createBuildEffectAnimation also resets it at start.
        _spendEffectTime = 0.0f;
    }

    // 部屋に入る処理
    public virtual void enterRoom()
    {
        //入室("入室"のボタンを押したときにウィンドウ出す処理)
        if (_mansionEnter)
        {
            // Each accessor runs only if its component exists; Unity's object bool test treats a
            // missing component as false.
            _mansionEnter.enterMansion(_shopWindow);
        }

        //レベルUP("レベルUP"のボタンを押したときウィンドウ出す処理)
        if (_mansionLevelUp)
        {
            _mansionLevelUp.levelUp(this.gameObject);
        }

        //移動("移動"のボタンを押したときウィンドウ出す処理)
        if (_mansionMove)
        {
            _mansionMove.sendRoomObject(this.gameObject);
        }

        //入室ウィンドウを変更する
        _windowChanger.changeWindow(_kind);
        //名前ウィンドウを変更する
        _windowChanger.changeNameWindow(_houseName, _level);

        // ウィンドウの移動
        _enterMover.moveEnterWindow(gameObject);
        // レベルを合わせる
        if (_shopInfo)
        {
            // Shop info is optional; when set, it takes this room's level.
            _shopInfo.Level = _level;
        }
    }

    // 建設の時のアニメーション作成 上下
    public IEnumerator createBuildOldmanAnimation(System.Action<int> callback, float sec, bool move = false)
    {
        // Starting at 1.0 makes the first spawn happen on the first frame instead of after a
        // second.
        var allSpendTime = 0.0f;
        var spendTime = 1.0f;

        // 大きさ参照
        var rect = GetComponent<RectTransform>();
        //終了地点
        float goalY = transform.localPosition.y + rect.sizeDelta.y;

        // 移動しない場合
        if (!move)
        {
            // Without move, the target height is the current one, so the vertical offset computed
            // below has no upward shift.
            goalY = transform.localPosition.y;
        }

        // 右側かどうか
        bool right = true;

        while (true)
        {
            //1秒経過したら
            if (spendTime >= 1.0f)
            {
                Vector2 pos = new Vector2(0, 0);

                // 右側計算
                pos.x = -rect.sizeDelta.x / 2.0f;
                // pos.y is relative to the room. With height 200 it is -100 when not moving and
                // 100 when moving, because goalY is one height higher.
                pos.y = goalY - transform.localPosition.y - rect.sizeDelta.y / 2.0f;

                //右にある場合左にする
                if (!right)
                {
                    // 左に変更
                    pos.x *= -1;
                }
                // Trace: the first tick keeps x = -width/2, flips right to false and gives dir -1.
                // The next tick mirrors to +width/2 with dir 1, and the sides alternate from then
                // on.
                right = !right;
                //エフェクトの向き
                float dir = right ? 1.0f : -1.0f;

                // 動かない場合
                if (!move)
                {
                    // 老人エフェクトが管理
                    _effectCreate.createBuildOldmanEffect(gameObject, pos, dir);
                }
                else
                {
                    //右、左に初期化
                    pos.x = -231.0f + (right ? 0 : 100);
                    // 一定の開きで生成
                    for (int i = 0; i < 3; i++)
                    {
                        // With move, the side position is replaced by a row of three spaced 200
                        // apart: x = -131, 69, 269 when right is false, and -231, -31, 169 when it
                        // is true.
                        _effectCreate.createBuildOldmanEffect(gameObject, pos , dir);
                        pos.x += 200;
                    }
                }

                spendTime = 0.0f;
            }

            // 指定の時間終わったら
            if (allSpendTime >= sec)
            {
                // The check comes before deltaTime is added, so the loop runs at least sec and
                // exits on the frame after crossing it.
                break;
            }
            spendTime += Time.deltaTime;

            allSpendTime += Time.deltaTime;

            yield return null;
        }

        Debug.Log("エフェクト終了");
        callback(1);
    }

    // 建設の時のアニメーション作成  煙・光
    public IEnumerator createBuildEffectAnimation(System.Action<int> callback, float smokeSec, float shineSec,bool move = false)
    {
        // spendTime times the current phase, while _spendEffectTime times the gap between spawns.
        var spendTime = 0.0f;

        _spendEffectTime = 0.0f;

        // 煙が立つ 0 建物の完成 1
        int state = 0;

        // 大きさ参照
        var rect = this.GetComponent<RectTransform>();
        //終了地点
        float goalY = transform.localPosition.y + rect.sizeDelta.y;

        // 移動しない場合
        if (!move)
        {
            goalY = transform.localPosition.y;
        }

        // 煙の秒数からスタート
        var goalSec = smokeSec;

        while (true)
        {
            _spendEffectTime += Time.deltaTime;

            spendTime += Time.deltaTime;
            //0.02秒経過したら
            if (_spendEffectTime >= 0.02f)
            {
                // 上限
                float up = rect.sizeDelta.y / 2.0f;

                //　序盤は上下を抑える
                if (state == 0)
                {
                    if(move)
                    {
                        // During smoke with move, the upper limit drops to -3/8 of the height. For
                        // example, with height 160, y is drawn between -80 and -60 before the
                        // offset.
                        up = -rect.sizeDelta.y * 3 / 8;
                    }
                }

                // At most one effect spawns per frame, and the timer resets to 0 instead of
                // keeping the excess, so slow frames spawn fewer.
                Vector2 pos = new Vector2(UnityEngine.Random.Range(-rect.sizeDelta.x / 2.0f, rect.sizeDelta.x / 2.0f),
                    UnityEngine.Random.Range(-rect.sizeDelta.y / 2.0f, up));

                _spendEffectTime = 0;

                // Moves spawns toward goalY: one height up when moving, no shift otherwise.
                pos.y += goalY - transform.localPosition.y;

                //煙
                if (state == 0)
                {
                    _effectCreate.createBuildSmokeEffect(gameObject, pos);
                }
                else if (state == 1)//光
                {
                    _effectCreate.createBuildShineEffect(gameObject, pos);
                }
            }

            //指定の秒数経過したら
            if (spendTime >= goalSec)
            {
                // エフェクトーが煙なら
                if (state == 0)
                {
                    // Smoke ends after smokeSec; the phase timer restarts and shine runs for
                    // shineSec before the loop exits.
                    state = 1;

                    spendTime = 0;

                    goalSec = shineSec;
                }
                else if (state == 1)
                {
                    break;
                }
            }

            yield return null;
        }

        Debug.Log("エフェクト終了");
        callback(1);
    }
}
