/*
 * Holds the candidate background RectTransforms, set in the inspector; it has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * フィールドに表示される背景を管理
 */
public class DungeonEnviromentSet : MonoBehaviour {
    public RectTransform[] EnviromentPattern;   //背景の候補を格納する
}
