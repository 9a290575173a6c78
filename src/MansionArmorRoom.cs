/*
 * Armor room that uses BaseMansionRoom's behavior unchanged.
 */
using UnityEngine;

public class MansionArmorRoom : BaseMansionRoom
{

}
