/*
 * Shows one monster-book canvas at a time: each call destroys the current one and then loads the
 * prefab Canvas_Monsters_Dungeon followed by the number, while 0 only closes.
 */
using UnityEngine;
public class MonsterBookCtrl : MonoBehaviour 
{
	GameObject _currentBook = null;
	GameObject _currentMonster = null;
	
	void Start () 
	{

	}
	
	public void OpenMonsterBook(int BookNum)
	{
		//既にBookが開かれていたら、破棄する。
		DestroyImmediate(_currentBook);
		if (BookNum == 0) return;
		
		string path = "Canvas_Monsters_Dungeon";
		path += BookNum;
		_currentBook = Instantiate(Resources.Load(path)) as GameObject;
	}
}
