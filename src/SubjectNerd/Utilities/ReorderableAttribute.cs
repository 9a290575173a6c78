/*
 * Property attribute holding an element header text and two display flags. The parameterless form
 * leaves the header empty and both flags false, while the string form defaults the zero-index flag
 * to true.
 */
using UnityEngine;

namespace SubjectNerd.Utilities
{
	public class ReorderableAttribute : PropertyAttribute
	{
		public ReorderableAttribute()
		{
			ElementHeader		= string.Empty;
			HeaderZeroIndex		= false;
			ElementSingleLine	= false;
		}
		public ReorderableAttribute(string headerString, bool isZeroIndex = true, bool isSingleLine = false)
		{
			ElementHeader		= headerString;
			HeaderZeroIndex		= isZeroIndex;
			ElementSingleLine	= isSingleLine;
		}

		public string	ElementHeader		{ get; protected set; }
		public bool		HeaderZeroIndex		{ get; protected set; }
		public bool		ElementSingleLine	{ get; protected set; }
	}
}
