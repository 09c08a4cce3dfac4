/*
 * Lazy singleton: the first Instance read caches a T found in the scene, or else adds one to a new
 * GameObject named after T; a destroyed instance tests null and is looked up again.
 */
using UnityEngine;
/// <summary>
/// 单例基类：先找场景里的T，没有就新建一个挂着T的GameObject
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
