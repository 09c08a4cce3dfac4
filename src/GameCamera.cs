/*
 * Gives the world point at the middle of the camera's bottom edge; at (0,0,-10) with size 5 it is
 * (0,-5,-10).
 */
using UnityEngine;
/// <summary>
/// 游戏相机
/// </summary>
[RequireComponent(typeof(Camera))]
public class GameCamera : Singleton<GameCamera>
{
    /// <summary>
    /// 正交视野底边中点的世界坐标
    /// </summary>
    public Vector3 bottomCenterPos
    {
        get
        {
            return transform.position - new Vector3(0, GetComponent<Camera>().orthographicSize, 0);
        }
    }
}
