/*
 * Builds a row of Image objects from a digit string. Setting NumberString instantiates one prefab
 * per character, picks its sprite from _numberImageList by digit value, and lays the images out
 * left to right from _startX. Slot 0 always gets the first sprite from _anotherImageList, ahead of
 * the digits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberImageCreator : MonoBehaviour{
    [SerializeField]
    private List<Sprite> _numberImageList;
    [SerializeField]
    private List<Sprite> _anotherImageList;
    [SerializeField]
    private List<string> _anotherKeyList;
    [SerializeField]
    private GameObject _prefab;
    [SerializeField]
    private float _space;
    [SerializeField]
    private float _startX;
    private string _numberString;

    public string NumberString
    {
        get
        {
            return _numberString;
        }
        set
        {
            _numberString = value;
            changeNumberText(_numberString);
        }
    }

    private void changeNumberText( string numberStr )
    {
        int numberLength = numberStr.Length;

        for (int i = 0;i < numberLength;i++)
        {
            // int.Parse throws on any non-digit character. The digit is the list index, so '7'
            // uses _numberImageList[7].
            int number = int.Parse(numberStr[i].ToString());
            createNumberInstance(i + 1,_numberImageList[number]);
        }
        createNumberInstance(0,_anotherImageList[0]);
    }

    private void createNumberInstance( int index,Sprite sp )
    {
        GameObject numGameObject = Instantiate(_prefab,this.gameObject.transform);
        Image image = numGameObject.GetComponent<Image>();
        image.sprite = sp;
        numGameObject.transform.SetParent(this.gameObject.transform);
        RectTransform rectTransform = image.GetComponent<RectTransform>();
        float width = rectTransform.sizeDelta.x;
        numGameObject.transform.localPosition = calcPosition(index,width);
    }

    
    private Vector2 calcPosition( int index,float width )
    {
        // This is the centre of the slot. With _startX 0, _space 4 and width 32, slot 0 sits at 18
        // and slot 2 at 90.
        float x = _startX + (index + 0.5f) * (_space + width);
        return (new Vector2(x,0));
    }
}
