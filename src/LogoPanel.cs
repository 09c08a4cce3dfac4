/*
 * Waits logoDurTime seconds after Start, then loads the scene named NextScene through a delayed
 * Invoke.
 */
using UnityEngine;
public class LogoPanel : MonoBehaviour
{
    public float logoDurTime;
    public string NextScene;
    void Start()
    {
        Invoke("LoadGameScene", logoDurTime);
    }

    void LoadGameScene()
    {
        Application.LoadLevel(NextScene);
    }
}
