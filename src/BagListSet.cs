/*
 * Holds references to the weapon, armor, tool and material bag lists.
 */
using UnityEngine;

public class BagListSet : MonoBehaviour {


    public WeaponBagList _weaponBag;
    public ArmorBagList _armorBag;
    public ToolBagList _toolBag;
    public MaterialBagList _materialBag;


}
