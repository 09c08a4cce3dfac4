/// <summary>
/// Box states; every box in the placeholder levels starts as Blue.
/// </summary>
public enum BoxState { Yellow, Blue, YellowDown }
