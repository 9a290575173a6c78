/*
 * Weapon stats: element, power, durability that never goes below 0, and three status-effect
 * chances. Each chance is rolled on its own as a percentage against Random.value.
 */
using UnityEngine;

public class WeaponStats : BaseShopItemStats
{
    public enum ElementType
    {
        NORMAL, //　（無）
        FIRE,   //　炎
        WATER,  //　水
        WOOD,   //　木
    }

	/************************
	// private変数
	************************/
	[SerializeField] private int _maxDurable;		//　最大耐久値
	[SerializeField] private int _durable;			//　現耐久値

	/************************
	// パブリック変数
	************************/
	public ElementType _elementType;		//　属性タイプ

	public int _power;						//　攻撃力

	public bool _isPoisonAttack;		    //　毒効果攻撃出来るかどうか

	public int _poisonEffectRate;			//	確率の数値

	public bool _isParalyzeAttack;			//　麻痺効果攻撃出来るかどうか

	public int _paralyzeEffectRate;			//  麻痺の確率

	public bool _isConfusionAttack;			//  混乱効果攻撃出来るかどうか

	public int _confusionEffectRate;		//　混乱確率

    public AudioClip    _weaponSE;          //　武器効果SE

    public GameObject   _weaponEffect;      //　武器出現エフェクト

	/// <summary>
	//  上限耐久値にアクセスするプロパティ
	/// </summary>
	public int MaxDurable
	{
		get{return _maxDurable;}
	}

	/// <summary>
	//  耐久値値にアクセスするプロパティ
	/// </summary>
	public int Durable
	{
		get{return _durable;}
		// Negative results are clamped to 0. For example, 3 minus 5 stores 0. No upper limit is
		// applied against _maxDurable.
		set
		{
			_durable = value;
			if( _durable <= 0  )
			{
				_durable = 0;	// 0以下は0扱いする
			}
		}
	}

    /// <summary>
    //　確率判定（毒）を返す
    /// </summary>
    public bool IsPoisonAttackSuccess()
    {
        // Random.value is between 0 and 1 inclusive, so r is between 0 and 100. A rate of 30
        // succeeds when r is 30 or less, about 30% of the time. A rate of 100 always succeeds, and
        // 0 succeeds only on an exact 0 roll.
        float r = Random.value * 100;

        if ( r <= _poisonEffectRate )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    //　確率判定（麻痺）を返す
    /// </summary>
    public bool IsParalyzeAttackSuccess()
    {
        float r = Random.value * 100;

        if ( r <= _paralyzeEffectRate )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    //　確率判定（混乱）を返す
    /// </summary>
    public bool IsConfusionAttackSuccess()
    {
        float r = Random.value * 100;

        if ( r <= _confusionEffectRate )
        {
            return true;
        }
        return false;
    }





}
