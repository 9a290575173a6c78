/*
 * Fills a product window each time it is enabled: Awake caches the sibling ProductWindowInfo, and
 * OnEnable runs the subclass's createProducts only when that info exists.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseProductWindowCreator : MonoBehaviour
{
    protected ProductWindowInfo _productInfo;

    private void Awake()
    {
        _productInfo = GetComponent<ProductWindowInfo>();
    }

    private void OnEnable()
    {
        if(!_productInfo)
        {
            Debug.LogError("ProductWindowInfoがない!");
            return;
        }

        createProducts();
    }

    public abstract void createProducts();

}
