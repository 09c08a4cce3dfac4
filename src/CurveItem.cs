/*
 * One bar of a chart: Init shows its index and sets the bar's height and colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurveItem : MonoBehaviour
{
    public Image barImage;
    public Text indexText;
    public void Init(int index, float _value, Color _color)
    {
        indexText.text = index.ToString();
        barImage.rectTransform.sizeDelta = new Vector2(barImage.rectTransform.sizeDelta.x, _value);
        barImage.color = _color;
    }
}
