/*
 * Fills a monster-info panel from a monster object. It marks the monster as viewed in PlayerPrefs
 * and shows its name, sprite, weakness text and encounter areas. It also adds one drop-item node
 * for each drop, naming only the drops whose per-index flag is 1 and showing the others as
 * unknown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterBook_InfoSetter : MonoBehaviour
{
	public Text _monsterName;
	public Image _monsterImage;
	public Text _weakElement;
	public Text _encountArea;
	public RectTransform _dropItemContent;

	public void SetInfo(GameObject SelectedMonster)
	{
		//図鑑で見たモンスターの場合は、見たフラグをONする。
		PlayerPrefs.SetInt(SelectedMonster.name + "_BookOpen", 1);

		MonsterStats SM = SelectedMonster.GetComponent<MonsterStats>();
		_monsterName.text = SM._name;
		_monsterImage.sprite = SelectedMonster.GetComponentInChildren<SpriteRenderer>().sprite;
		_monsterImage.SetNativeSize();
		// Weakness follows the defence element: water is weak to wood, wood to fire, and fire to
		// water; any other element leaves the previous text in place.
		switch(SM._elementType_Defence)
		{
		case MonsterStats.ElementType.NORMAL:
			_weakElement.text = "弱点：なし";
			break;
		case MonsterStats.ElementType.WATER:
			_weakElement.text = "弱点：木";
			break;
		case MonsterStats.ElementType.WOOD:
			_weakElement.text = "弱点：火";
			break;
		case MonsterStats.ElementType.FIRE:
			_weakElement.text = "弱点：水";
			break;
		}
		_encountArea.text = "出現エリア ";
		if(SM.EncountArea != null)
		{
			for(int i = 0; i < SM.EncountArea.Length; i++)
			{
				_encountArea.text += SM.EncountArea[i].ToString();
				// Separators go only between entries, so areas 1 and 3 give the label followed by
				// "1 , 3".
				if(i + 1 < SM.EncountArea.Length)
				{
					_encountArea.text += " , ";
				}
			}
		}
	
		if(SM._dropItem != null)
		{
			for(int i = 0; i < SM._dropItem.Length; i++)
			{
				GameObject DropItemNode = Instantiate(Resources.Load("Monster_DropItemNode"), _dropItemContent) as GameObject;
				if(PlayerPrefs.GetInt(SelectedMonster.name + "_Drop" + i) == 1)
				{
					DropItemNode.GetComponentInChildren<Text>().text = SM._dropItem[i].GetComponent<BaseItemStats>().Name;
				}
				else
				{
					DropItemNode.GetComponentInChildren<Text>().text = "？？？";
				}
			}
		}
	}
}
