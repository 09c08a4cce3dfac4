/*
 * Draws a bar chart from valueList: Start fills it with 100 random values and builds one CurveItem
 * per value by cloning itemObj into grid. Each bar's height is its value times times. Pressing U
 * refills the list, and UpdateItems rewrites the existing bars in place. CreateItems must have run
 * first, because UpdateItems redraws only when the bar count matches the value count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurvePanel : MonoBehaviour
{
    public float times;
    public Color barColor;
    public List<float> valueList = new List<float>();
    public GridLayoutGroup grid;
    public GameObject itemObj;
    private List<CurveItem> itemList = new List<CurveItem>();

    private void Start()
    {
        for (int i = 0; i < 100; i++)
        {
            // The integer Range excludes its maximum, so each value lies from i+1 to i+9; for i 99
            // that is 100 to 108.
            this.valueList.Add(i + UnityEngine.Random.Range(1, 10));
        }
        CreateItems(valueList);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.U))
        {
            valueList.Clear();
            for (int i = 0; i < 100; i++)
            {
                // Range(0, 2) gives 0 or 1, so each value is i or i+1.
                this.valueList.Add(i + UnityEngine.Random.Range(0, 2));
            }
            UpdateItems(valueList);
        }
    }

    public void UpdateItems(List<float> _valueList)
    {
        this.valueList = _valueList;
        // A list of a different length is still stored, but no bar is redrawn.
        if (this.itemList.Count != this.valueList.Count)
        {
            return;
        }
        for (int i = 0; i < this.itemList.Count; i++)
        {
            this.itemList[i].Init(i + 1, this.valueList[i] * this.times, this.barColor);
        }
    }

    public void CreateItems(List<float> _valueList)
    {
        this.valueList = _valueList;
        for (int i = 0; i < this.valueList.Count; i++)
        {
            this.itemList.Add(this.CreateItem(i + 1, this.valueList[i]));
        }
    }

    private CurveItem CreateItem(int _index, float _value)
    {
        // The template is hidden so it never shows itself; each clone comes out inactive and is
        // then activated.
        if (this.itemObj.active == true)
        {
            this.itemObj.SetActive(false);
        }
        GameObject itemGo = UnityEngine.Object.Instantiate<GameObject>(this.itemObj);
        itemGo.SetActive(true);
        itemGo.transform.localScale = Vector3.one;
        itemGo.transform.SetParent(this.grid.transform, false);
        CurveItem item = itemGo.GetComponent<CurveItem>();
        item.Init(_index, _value * this.times, this.barColor);
        return item;
    }
}
