/*
 * Sizes an Image to fit inside its parent rect, keeping the sprite's aspect; a 200x100 sprite in a
 * 400x400 frame gets scale min(2, 4) = 2, so 400x200.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 背景图按比例适配父节点大小
/// </summary>
[RequireComponent(typeof(Image))]
public class BackgroundFitter : MonoBehaviour
{
    public void SetImageSize(Sprite sprite)
    {
        Image image = GetComponent<Image>();
        image.sprite = sprite;
        RectTransform frame = transform.parent as RectTransform;
        if (sprite == null || frame == null)
        {
            return;
        }
        float scale = Mathf.Min(frame.sizeDelta.x / sprite.rect.width, frame.sizeDelta.y / sprite.rect.height);
        image.rectTransform.sizeDelta = new Vector2(sprite.rect.width * scale, sprite.rect.height * scale);
    }
}
