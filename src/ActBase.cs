/// <summary>
/// 动作基类
/// </summary>
public class Act
{
    /// <summary>
    /// The two flags are independent: Stop and Release clear only isPlaying, so a finished act
    /// stays finished until Play resets both.
    /// </summary>
    protected bool isPlaying;
    protected bool isFinished;

    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }
    }

    public bool IsFinished
    {
        get
        {
            return isFinished;
        }
    }

    public virtual void Play()
    {
        isPlaying = true;
        isFinished = false;
    }

    public virtual void Stop()
    {
        isPlaying = false;
    }

    public virtual void Finish()
    {
        isPlaying = false;
        isFinished = true;
    }

    public virtual void Release()
    {
        isPlaying = false;
    }
}
