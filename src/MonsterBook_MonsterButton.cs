/*
 * Monster-book entry button: at Start it shows either the monster image or a placeholder,
 * depending on a PlayerPrefs flag keyed by the monster's name, and clicking it spawns an info
 * canvas filled with that monster.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterBook_MonsterButton : MonoBehaviour
{
	public GameObject _monster;
	// Use this for initialization
	void Start () 
	{
		//生態を見ていない敵なら、画像を変更する
		if(PlayerPrefs.GetInt(_monster.name) == 0)
		{
			this.transform.Find("Image").GetComponent<Image>().enabled = false;
			this.transform.Find("Hatena").GetComponent<Image>().enabled = true;
			this.GetComponent<Button>().interactable = false;
		}
		else
		{
			this.transform.Find("Image").GetComponent<Image>().enabled = true;
			this.transform.Find("Hatena").GetComponent<Image>().enabled = false;
		}
	}
	
	
	public void OpenMonsterInfo()
	{
		GameObject MonsterInfo = Instantiate(Resources.Load("Canvas_Monster_Info")) as GameObject;

		MonsterInfo.GetComponent<MonsterBook_InfoSetter>().SetInfo(_monster);
	}
}
