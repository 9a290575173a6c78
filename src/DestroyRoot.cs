/*
 * Destroys the top-level root of this component's hierarchy, along with all its children.
 */
using UnityEngine;

public class DestroyRoot : MonoBehaviour {

	public void DestroyRootObject()
	{
		Destroy(this.transform.root.gameObject);
	}
}
