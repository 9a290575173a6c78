/*
 * Inspector attribute carrying display labels for an array field's elements.
 */
using UnityEngine;

public class NamedArrayAttribute : PropertyAttribute
{
	public readonly string[] names;
	public NamedArrayAttribute (string[] names) { this.names = names; }
}
