/*
 * Ends room moving mode. Each window is re-parented to the parent at the same index in
 * _parentList, and the button's visibility is toggled. _parentList needs at least as many entries
 * as _windowList, or the lookup goes out of range.
 */
using UnityEngine;
using System.Collections.Generic;

public class MansionMoveCancelButton : MonoBehaviour {
    [SerializeField]
    private List<GameObject> _parentList;

    [SerializeField]
    private List<GameObject> _windowList;

    private VisibleGameObject _visible;

    private void Awake() {
        _visible = GetComponent<VisibleGameObject>();
    }

    public void clickMoveCancelButton() {
        for(int i = 0; i < _windowList.Count; i++) {
            _windowList[i].transform.SetParent(_parentList[i].transform);
        }

        _visible.changeVisible();
    }
}
