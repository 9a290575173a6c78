/*
 * Base for shop owner dialogue panels. Subclasses fill _textList from _tempData in
 * changeOwnerSerif and then call viewOwnerSerif(true). That shows every dialogue object and hides
 * the start text, and disabling the component switches back to the start text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseOwnerSerif : MonoBehaviour
{
    [SerializeField] protected List<Text> _textList;
    [SerializeField] protected BaseTempData _tempData;
    [SerializeField] protected List<GameObject> _serifList;
    [SerializeField] protected GameObject _startText;

    private void OnDisable()
    {
        viewOwnerSerif(false);
    }

    protected virtual void viewOwnerSerif(bool view)
    {
        _startText.SetActive(!view);

        for (int i = 0; i < _serifList.Count; i++)
        {
            _serifList[i].SetActive(view);
        }
    }

    // 属性名を変更
    protected string changeElementName(string element)
    {
        // Matches enum names as strings; any unlisted name gets the final default label.
        if (element == "FIRE")
        {
            return "炎";
        }
        else if (element == "WATER")
        {
            return "水";
        }
        else if (element == "WOOD")
        {
            return "木";
        }
        else
        {
            return "無";
        }
    }

    public abstract void changeOwnerSerif();
}
