/*
 * An empty subclass that adds nothing to BaseMansionRoom.
 */
using UnityEngine;
using UnityEngine.UI;

public class MansionSmithRoom : BaseMansionRoom
{
}
