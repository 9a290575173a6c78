/*
 * A pawnshop room that takes all its behavior from BaseMansionRoom unchanged.
 */
using UnityEngine;

public class MansionPawnshopRoom : BaseMansionRoom {

}
