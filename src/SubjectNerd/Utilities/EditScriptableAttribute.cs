/*
 * Marker property attribute with no data, for property drawers to detect.
 */
using UnityEngine;

namespace SubjectNerd.Utilities
{
	public class EditScriptableAttribute : PropertyAttribute
	{
		public EditScriptableAttribute()
		{
		}
	}
}
