/*
 * Holds one monster's stats, drop table and sounds, and plays its visual reactions. Awake records
 * the starting HP as the maximum. The coroutines tint the first SpriteRenderer found for hits and
 * status effects, nudge the monster left and back for an attack, and fade it to transparent. They
 * change only colour or position, never HP or the status flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * モンスターのステータスデータ
 */
public class MonsterStats : MonoBehaviour { 
    //名前
    public string _name;
    //説明
    [Multiline] public string _info;
    //出現エリア
    public int[] EncountArea;

    //モンスターの属性
    public enum ElementType {
        NORMAL,
        FIRE,
        WATER,
        WOOD,
    }

    //HP
    public int _HP;
    //MAX体力
    [HideInInspector] public int _MaxHP;

    //プレイヤーから与えられるダメージに対する防御力
    public int _defence;
    //防御時の属性
    public ElementType _elementType_Defence;
    //モンスターの与えるダメージ
    public MonsterBattleAction[] _actionList; //各種攻撃 ０～３コマンド  ・・・・
    public float[] _actionRate; //行動確率     0.2f 0.4f 0.1f

    //捕獲の容易度
    [Header("捕獲の容易度")]
    public int _captureEaseness;

    //ドロップ品
    [Header("ドロップアイテム")]
    public int SupplyRate;  //アイテムドロップ率
    public GameObject[] _dropItem;
    public float[] _dropRate;

    //音効果
    [Header("攻撃SE,死亡時SE,HPバー表示位置")]
    public AudioClip _attackSE;
    public AudioClip _destroySE;

    public Transform _barPosition;

    //異常状態かどうか
    [HideInInspector]public bool _isPoison = false;
    [HideInInspector]public bool _isParalyzed = false;
    [HideInInspector]public bool _isConfusion = false;

    private void Awake() {
        // Runs before any Start, so _MaxHP is the inspector HP before any damage. Later changes to
        // _HP leave it unchanged.
        _MaxHP = _HP;
    }

    /**
     * ダメージを受けた時の演出
     */
    IEnumerator DamageFlash() {
        // GetComponentInChildren searches this object first, then its children; every colour
        // change goes to the single renderer it finds.
        SpriteRenderer _myRenderer = this.transform.GetComponentInChildren<SpriteRenderer>();

        // Gray for about 0.13 s, white for 0.05 s, gray for 0.15 s, then back to white: roughly a
        // third of a second in all.
        _myRenderer.color = Color.gray;
        yield return new WaitForSeconds(0.13333334f);
        _myRenderer.color = Color.white;
        yield return new WaitForSeconds(0.05f);
        _myRenderer.color = Color.gray;
        yield return new WaitForSeconds(0.15f);
        _myRenderer.color = Color.white;
    }

    /**
     * 毒を受けた時の演出
     */
    IEnumerator PoisonFlash() {
        SpriteRenderer _myRenderer = this.transform.GetComponentInChildren<SpriteRenderer>();

        // Two green pulses lasting about 1.03 s in total, ending on white. ConfuseFlash and
        // ParalyzeFlash use the same timings in red and yellow.
        _myRenderer.color = Color.green;
        yield return new WaitForSeconds(0.2f);
        _myRenderer.color = Color.white;
        yield return new WaitForSeconds(0.083333336f);
        _myRenderer.color = Color.green;
        yield return new WaitForSeconds(0.23333333f);
        _myRenderer.color = Color.white;
        _myRenderer.color = Color.green;
        yield return new WaitForSeconds(0.2f);
        _myRenderer.color = Color.white;
        yield return new WaitForSeconds(0.083333336f);
        _myRenderer.color = Color.green;
        yield return new WaitForSeconds(0.23333333f);
        _myRenderer.color = Color.white;
    }

    /**
     * 混乱の演出
     */
    IEnumerator ConfuseFlash() {
        SpriteRenderer _myRenderer = this.transform.GetComponentInChildren<SpriteRenderer>();

        _myRenderer.color = Color.red;
        yield return new WaitForSeconds(0.2f);
        _myRenderer.color = Color.white;
        yield return new WaitForSeconds(0.083333336f);
        _myRenderer.color = Color.red;
        yield return new WaitForSeconds(0.23333333f);
        _myRenderer.color = Color.white;
        _myRenderer.color = Color.red;
        yield return new WaitForSeconds(0.2f);
        _myRenderer.color = Color.white;
        yield return new WaitForSeconds(0.083333336f);
        _myRenderer.color = Color.red;
        yield return new WaitForSeconds(0.23333333f);
        _myRenderer.color = Color.white;
    }

    /**
     * 感電の演出
     */
    IEnumerator ParalyzeFlash() {
        SpriteRenderer _myRenderer = this.transform.GetComponentInChildren<SpriteRenderer>();

        _myRenderer.color = Color.yellow;
        yield return new WaitForSeconds(0.2f);
        _myRenderer.color = Color.white;
        yield return new WaitForSeconds(0.083333336f);
        _myRenderer.color = Color.yellow;
        yield return new WaitForSeconds(0.23333333f);
        _myRenderer.color = Color.white;
        _myRenderer.color = Color.yellow;
        yield return new WaitForSeconds(0.2f);
        _myRenderer.color = Color.white;
        yield return new WaitForSeconds(0.083333336f);
        _myRenderer.color = Color.yellow;
        yield return new WaitForSeconds(0.23333333f);
        _myRenderer.color = Color.white;
    }

    /**
     * モンスターを攻撃をしたときの動き
     */
    IEnumerator AttackMove() {
        Vector3 MyFirstPosition = transform.position;
        Vector3 MyDesirePosition = MyFirstPosition + new Vector3(-0.5f, 0, 0);

        float Duration = 0.0f;
        float Limit = 0.2f;
        float PositionT = 0.0f;
        while (Duration <= Limit) {
            // PingPong makes the lerp factor rise from 0 to 1 and fall back to 0, so the monster
            // moves 0.5 units left and returns.
            transform.position = Vector3.Lerp(MyFirstPosition, MyDesirePosition, Mathf.PingPong(PositionT, 1));

            Duration += Time.deltaTime;
            // Advances by 2 / Limit, which is 10 units per second, so over the 0.2 s window the
            // factor covers 0 to 2, one full out-and-back. At 60 fps each frame adds about 0.17.
            PositionT += Time.deltaTime * 2.0f / Limit;
            yield return null;
        }

        // Frame steps rarely land exactly on the end of the swing, so the start position is
        // restored outright.
        transform.position = MyFirstPosition;
    }

    /**
     * 自身の体力がなくなったとき
     */
    IEnumerator DestroyFade() {
        SpriteRenderer _myRenderer = this.transform.GetComponentInChildren<SpriteRenderer>();

        bool _isFading = true;
        float fadingCount = 0;
        while (_isFading) {
            fadingCount += Time.deltaTime;
            // Color.Lerp clamps its factor, so the fade from white to clear takes one second; at
            // 0.5 s the colour is white at half alpha. The object itself is left in place.
            _myRenderer.color = Color.Lerp(Color.white, Color.clear, fadingCount);
            if (fadingCount >= 1.0f) {
                _isFading = false;
            }
            yield return null;
        }
    }
}
