/*
 * Tags an item with one ToolStatsKind value, stored in a private serialized field and exposed
 * read-only through ToolKind.
 */
using UnityEngine;

/**
 * アイテム（回復、攻撃、回復）の名前、説明の判定
 * 使われ方：インベントリのアイテムを判定する際の名前、説明の参考にしているのみ。
 */
public class ToolStats : MonoBehaviour {
    public enum ToolStatsKind {
        TOOL_DEFAULT,

        TOOL_HEEL,

        TOOL_WOOD_MAGIC,
        TOOL_WATER_MAGIC,
        TOOL_FIRE_MAGIC,

        TOOL_MAX
    }

    //スクリプトの名前で参照するとき用別名
    public ToolStatsKind ToolKind {
        get { return _toolKind; }
    }

    /**
     * 攻撃、回復、回復の種類
     */
    [SerializeField] private ToolStatsKind _toolKind;
}
