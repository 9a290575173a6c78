/*
 * Inspector data for one monster attack: its name, element, power, status-effect flags with
 * percent chances, effect and sound. It also holds three rolls that decide whether each status
 * effect lands.
 */
using UnityEngine;

public class MonsterBattleAction : MonoBehaviour
{

	public string ActionName; //モンスターの行動名

	public enum ElementType
	{
		NORMAL,
		FIRE,
		WATER,
		WOOD,
	}
	public ElementType _elementType_Attack;

	public int _power;//攻撃力

	public bool _isPoisonAttack;//毒攻撃か
	public int _poisonEffectRate;//毒攻撃の効果発揮確率

	public bool _isParalyzeAttack;//麻痺攻撃か
	public int _paralyzeEffectRate;//麻痺攻撃の効果発揮確率

	public bool _isConfusionAttack;//混乱攻撃か
	public int _confusionEffectRate;//混乱攻撃の効果発揮確率

	public GameObject _attackEffect;//攻撃エフェクト

	public AudioClip _attackSE;//攻撃SE


	public bool IsPoisonAttackSuccess()
	{
		// Random.value spans 0 to 1 inclusive, so the roll runs from 0 to 100. A rate of 30
		// succeeds on rolls up to 30, and a rate of 100 always succeeds.
		float roll = Random.value * 100;
		if(roll <= _poisonEffectRate)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool IsParalyzeAttackSuccess()
	{
		float roll = Random.value * 100;
		if(roll <= _paralyzeEffectRate)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool IsConfusionAttackSuccess()
	{
		float roll = Random.value * 100;
		if(roll <= _confusionEffectRate)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
