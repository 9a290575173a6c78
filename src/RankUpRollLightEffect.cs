/*
 * Spins this object by 4 degrees every frame in LateUpdate, wrapping the angle at 360.
 * endRollLightEffect resets the rotation of _rect.
 */
using UnityEngine;

public class RankUpRollLightEffect : MonoBehaviour
{

    [SerializeField]
    private RectTransform _rect;

    private float transformAngle = 0.0f;

    public void endRollLightEffect()
    {
        _rect.rotation = Quaternion.identity;
    }

    private void LateUpdate()
    {
        // The speed depends on frame rate: 240 degrees per second at 60 fps.
        transformAngle += 4.0f;
        transformAngle = transformAngle % 360.0f;

        this.transform.rotation = Quaternion.AngleAxis(transformAngle, -this.transform.forward);
    }
}
