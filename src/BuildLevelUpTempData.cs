/*
 * Carries the room that a pending level-up will replace.
 */
using UnityEngine;

public class BuildLevelUpTempData : BaseTempData {

    [SerializeField]private GameObject _baseRoom;
    public GameObject BaseRoom{
        get{ return _baseRoom;}
        set{ _baseRoom = value;}
    }
}
