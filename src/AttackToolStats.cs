/*
 * Lets an attack tool trigger a tool attack through the scene's DungeonCtrl.
 */
using UnityEngine;

public class AttackToolStats : WeaponStats {



    public void UseTool(int IndexNum)
    {
        GameObject.FindObjectOfType<DungeonCtrl>().ToolAttack(this, IndexNum);
    }

}
