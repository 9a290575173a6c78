/*
 * An empty subclass of BaseItemStats with no fields or behaviour of its own.
 */
using UnityEngine;

public class MaterialStatus : BaseItemStats
{
}
