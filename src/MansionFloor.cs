/*
 * Animates a newly built floor rising by its own height over sec seconds. The roofTop object,
 * looked up by name every frame, is kept height minus 3 above the floor. When the time runs out,
 * the floor is snapped to its final place and the callback receives 1.
 */
using UnityEngine;
using System.Collections;
using System;

public class MansionFloor : BaseMansionRoom {

    /// <summary>
    /// 建設アニメーション処理
    /// </summary>
    public IEnumerator createBuildAnimation(Action<int> callback,float sec){
        RectTransform rect = GetComponent<RectTransform>();
        float spendTime = 0f;
        float valueSum = 0f;
        float firstY = transform.localPosition.y;
        while(true){
            GameObject roofTop = MansionDataKeeper.Instance.getMansion("roofTop");
            spendTime += Time.deltaTime;
            // Per-frame step is deltaTime times (height - 3) / sec; e.g. height 63 over 3 seconds
            // moves 20 units a second.
            float value = Time.deltaTime * (rect.sizeDelta.y - 3f) / sec;
            Vector3 pos = transform.localPosition;
            Vector3 roofPos = roofTop.transform.localPosition;
            pos.y += value;
            roofPos.y = pos.y + (rect.sizeDelta.y - 3f);
            valueSum += value;
            // Clamps to the full height if the summed steps ever reach it.
            if(valueSum >= rect.sizeDelta.y){
                valueSum = rect.sizeDelta.y;
                pos.y = firstY + rect.sizeDelta.y;
                roofPos.y = pos.y + (rect.sizeDelta.y - 3f);
            }
            // The steps add up to about height minus 3, so this final snap to start plus full
            // height covers the rest.
            if(spendTime >= sec){
                pos.y = firstY + rect.sizeDelta.y;
                transform.localPosition = pos;
                roofPos.y = pos.y + (rect.sizeDelta.y - 3f);
                roofTop.transform.localPosition = roofPos;
                break;
            }
            transform.localPosition = pos;
            roofTop.transform.localPosition = roofPos;
            yield return null;
        }
        callback(1);
    }
}
