/// <summary>
/// Box kinds; in placeholder levels, only ZhiNv boxes lack a Rigidbody2D.
/// </summary>
public enum BoxType { XiQue, Niu, ZhiNv }
