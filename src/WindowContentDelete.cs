/*
 * Destroys every child when the object is disabled, so rows that creators add on enable don't pile
 * up across openings.
 */
using UnityEngine;

public class WindowContentDelete : MonoBehaviour
{
    private void OnDisable()
    {
        foreach( Transform child in gameObject.transform )
        {
            Destroy( child.gameObject );
        }
    }
}
