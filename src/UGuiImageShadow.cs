/*
 * Adds a drop shadow to a UI Image by creating a translucent copy of it as the first sibling under
 * the same parent. The copy is aligned again in every LateUpdate and destroyed together with this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UGuiImageShadow : MonoBehaviour
{
    private Image curImage = null;
    private Image shadowImage = null;
    public Vector3 offset = new Vector3(3, 3, 0);
    private Color shadowColor = new Color(0, 0, 0, 0.3f);

    void Start()
    {
        curImage = this.gameObject.GetComponent<Image>();
        InitShadow();
    }
    void InitShadow(){
        GameObject shadow = new GameObject(this.gameObject.name + "_shadow");
        shadowImage = shadow.AddComponent<Image>();
        shadowImage.sprite = curImage.sprite;
        shadowImage.type = curImage.type;
        shadowImage.transform.SetParent(curImage.transform.parent);
        // offset is in world units, so with the default (3, 3, 0) the shadow sits 3 units right of
        // and 3 above the image.
        shadowImage.transform.position = curImage.transform.position + offset;
        shadowImage.transform.rotation = curImage.transform.rotation;
        shadowImage.transform.localScale = curImage.transform.localScale;
        shadowImage.rectTransform.sizeDelta = curImage.rectTransform.sizeDelta;
        shadowImage.color = shadowColor;
        // UI draws earlier siblings first, so the first sibling renders behind the image and
        // behind every other sibling.
        shadowImage.rectTransform.SetAsFirstSibling();
    }

    void UpdateShadow(){
        if (null != shadowImage)
        {
            shadowImage.transform.position = curImage.transform.position + offset;
            shadowImage.transform.rotation = curImage.transform.rotation;
            shadowImage.transform.localScale = curImage.transform.localScale;
        }
    }

    /// <summary>
    /// LateUpdate runs after this frame's Update changes, so the shadow follows the image's final
    /// position; the size is copied only once, in InitShadow.
    /// </summary>
    void LateUpdate()
    {
        UpdateShadow();
    }

    void OnDestroy()
    {
        print("Script was destroyed");
        if (null != shadowImage)
        {
            Destroy(shadowImage.gameObject);
        }
    }
}
