/*
 * Wires a single button so that each click calls Util.JoinQQ; the listener is added once in Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class JoinQQ : MonoBehaviour
{
    public Button btn;

    void Start()
    {
        this.BtnEvent();
    }

    void BtnEvent()
    {
        this.btn.onClick.AddListener(() =>
            {
                Util.JoinQQ();
            }
        );
    }
}
