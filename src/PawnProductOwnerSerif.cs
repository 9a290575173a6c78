/*
 * Returns the durability stored in the pawn product temp data.
 */
using UnityEngine;

public class PawnProductOwnerSerif : MonoBehaviour {

    [SerializeField]private DurableProductTempData _tempData;

    public int getPawnDurable(){
        return _tempData.Durable;
    }
}
