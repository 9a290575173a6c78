/*
 * Keeps a scene-wide list of mansion objects so other code can fetch them by name. The instance is
 * found lazily with FindObjectOfType, and an error is logged when none exists.
 */
using UnityEngine;
using System.Collections.Generic;

//マンション再構築時
public class MansionDataKeeper : MonoBehaviour {

    private static MansionDataKeeper _instance;
    public static MansionDataKeeper Instance{
        get{
            if(_instance == null){
                // Cached once found; while none exists, null is returned and the search repeats on
                // the next access.
                _instance = (MansionDataKeeper)FindObjectOfType(typeof(MansionDataKeeper));
                if(_instance == null){
                    UnityEngine.Debug.LogError(typeof(MansionDataKeeper) + "is nothing");
                }
            }
            return _instance;
        }
    }
    [SerializeField]
    private List<GameObject> _mansionList = new List<GameObject>();
    public void addMansion(GameObject obj){
        UnityEngine.Debug.Log("addMansion:" + obj);
        _mansionList.Add(obj);
    }
    public void removeAllMansion(){
        _mansionList.Clear();
    }
    public GameObject getMansion(string name){
        for(int i = 0 ;i < _mansionList.Count; i ++){
            GameObject mansion = _mansionList[i];
            // Destroyed objects compare equal to null in Unity. They are removed, and i steps back
            // so the next entry is not skipped.
            if(mansion == null){
                _mansionList.Remove(mansion);
                i--;
                continue;
            }
            // The first name containing the text wins; e.g. "roofTop" matches any name that
            // includes it.
            if(mansion.name.Contains(name)){
                return mansion;
            }
        }
        return null;
    }
}
