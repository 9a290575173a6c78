/*
 * Empty base component that lets windows hold a temp-data object and cast it to the concrete kind
 * they need.
 */
using UnityEngine;

public class BaseTempData : MonoBehaviour
{
}
