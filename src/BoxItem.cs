/*
 * Reacts when an object named "Unit" touches this block, with the behaviour chosen by boxType and
 * the shared unit state on GameCtrl.Instance. Both collision and trigger callbacks route into
 * OnTrigger, which reads and writes GameCtrl.Instance.unitState, so the order in which blocks are
 * touched decides the outcome. A Niu block sets the state to Blue; a ZhiNv block then wins on Blue
 * or fails on Yellow. XiQue blocks turn black and static once hit in the Yellow state, and can
 * later squash a grounded unit standing under them. Winning and resetting run on delays through
 * Invoke, then hand off to GameCtrl, the UI and the ad SDKs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class BoxItem : MonoBehaviour
{
    public BoxType boxType;
    /// <summary>
    /// For XiQue this becomes Yellow once the block is blackened, and only a Yellow XiQue can
    /// squash the unit.
    /// </summary>
    public BoxState boxState;
    public SpriteRenderer kuangSprite;
    public SpriteRenderer iconSprite;
    /// <summary>
    /// The XiQue paths check this for null, but Start sets it on Niu blocks without a check, so Niu
    /// blocks need it assigned.
    /// </summary>
    public Rigidbody2D mRigidbody2D;
    /// <summary>
    /// Set when a XiQue starts its 1 s fade to black, so that contacts during the fade count it once.
    /// </summary>
    private bool fading;
    // Use this for initialization

    void Start ()
    {
        if (boxType == BoxType.XiQue)
        {
            // The icon starts 1.1 wide and 1 tall and tweens to 1 wide and 1.1 tall over 0.3 s,
            // and the infinite yoyo loop makes it pulse forever.
            iconSprite.transform.localScale = new Vector3(1.1f,1, 1);
            iconSprite.transform.DOScale(new Vector3(1,1.1f,1),0.3f).SetLoops(-1,LoopType.Yoyo);

            // A XiQue placed already Yellow is blackened and frozen at once, which is the same end
            // state as one hit in the Yellow unit state.
            if (boxState == BoxState.Yellow)
            {
                ChangeColorImmediately(() =>
                {
                    if (null != mRigidbody2D)
                    {
                        mRigidbody2D.bodyType = RigidbodyType2D.Static;
                    }
                });
            }
        }
        else if (boxType ==BoxType.Niu)
        {
            iconSprite.color = GameCtrl.Instance.niuColor;
            kuangSprite.color = GameCtrl.Instance.niuColor;
            mRigidbody2D.bodyType = RigidbodyType2D.Static;
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
       
	}

    private void OnTrigger()
    {
        if (boxType == BoxType.ZhiNv)
        {
            // Touching a Niu block sets Blue, so reaching a Niu before this block wins.
            if (GameCtrl.Instance.unitState == BoxState.Blue)
            {
                Debug.Log("触发胜利");
                // ShowResult is looked up by its name string, so renaming the method stops the win
                // flow without a compile error.
                Invoke("ShowResult", 1.5f);
                GameCtrl.Instance.heartParticle.Play();
                // A kinematic body with control off keeps the unit still while the delayed result
                // or reset is pending.
                GameCtrl.Instance.curUnit.Rig.bodyType = RigidbodyType2D.Kinematic;
                GameCtrl.Instance.curUnit.CanControl = false;
                SoundManager.Instance.PlayAudio("success",false,1);
            }
            else if (GameCtrl.Instance.unitState == BoxState.Yellow)
            {
                GameCtrl.Instance.UpdateZhiNvCount();
                GameCtrl.Instance.curUnit.Rig.bodyType = RigidbodyType2D.Kinematic;
                GameCtrl.Instance.curUnit.CanControl = false;
                SoundManager.Instance.PlayAudio("shouji",false,0.5f);
                // The reset waits until the 1 s fade to black has finished.
                ChangeColor(() => {
                    Debug.Log("触发失败");
                    GameCtrl.Instance.ResetCurLevel();
                });
            }
        }
        else if (boxType == BoxType.Niu)
        {
            // This guard stops the tint, particles, sound and counter from repeating while the
            // unit is already Blue.
            if (GameCtrl.Instance.unitState != BoxState.Blue)
            {
                GameCtrl.Instance.unitState = BoxState.Blue;
                GameCtrl.Instance.unitSprite.DOColor(Color.red, 0.3f);
                GameCtrl.Instance.waterParticle.Play();
                SoundManager.Instance.PlayAudio("water",false,1);
                GameCtrl.Instance.UpdateNiuCount();
            }
        }
        else if (boxType == BoxType.XiQue)
        {
            // The block is marked Yellow only when its 1 s fade ends; fading keeps contacts during
            // the fade out of this branch.
            if (GameCtrl.Instance.unitState == BoxState.Yellow && boxState != BoxState.Yellow && !fading)
            {
                fading = true;
                GameCtrl.Instance.UpdateXiQueCount();
                SoundManager.Instance.PlayAudio("fire",false,0.5f);
                ChangeColor(() =>
                {
                    if (null != mRigidbody2D)
                    {
                        mRigidbody2D.bodyType = RigidbodyType2D.Static;
                    }
                    boxState = BoxState.Yellow;
                });
            }
            else if (boxState == BoxState.Yellow && GameCtrl.Instance.curUnit.IsGrounded)
            {
                // For a block at (2, 3) and the unit at (1.5, 1.5), dx is 0.5, below 1.15, and dy
                // is 1.5, at least 1.1, so the squash runs.
                if (Mathf.Abs(transform.position.x - GameCtrl.Instance.curUnit.transform.position.x) < 1.15f)
                {
                    if (transform.position.y - GameCtrl.Instance.curUnit.transform.position.y >= 1.1f)
                    {
                        // Setting YellowDown first makes later contacts skip this branch, so the
                        // squash and its counter fire once.
                        if (GameCtrl.Instance.unitState != BoxState.YellowDown)
                        {
                            GameCtrl.Instance.unitState = BoxState.YellowDown;

                            // The x scale is kept and y squashes to 0.8 over 0.5 s; RePlay, also
                            // called by name, resets the level 0.8 s after the tween ends.
                            GameCtrl.Instance.curUnit.transform.DOScale(
                                    new Vector3(GameCtrl.Instance.curUnit.transform.localScale.x, 0.8f, 1), 0.5f)
                                .onComplete = () =>
                            {
                                Invoke("RePlay", 0.8f);
                            };
                            GameCtrl.Instance.curUnit.Rig.bodyType = RigidbodyType2D.Kinematic;
                            GameCtrl.Instance.curUnit.CanControl = false;
                            SoundManager.Instance.PlayAudio("fire",false,0.5f);
                            SoundManager.Instance.PlayAudio("shouji",false,1);
                            GameCtrl.Instance.UpdateXiQueDownCount();
                        }
                    }
                }
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision2d)
    {
        Debug.LogError("collision exit 2d " + collision2d.gameObject.name);
        if (collision2d.gameObject.name == "Unit")
        {
            OnTrigger();
        }
    }

    void OnTriggerEnter2D(Collider2D collider2D)
    {
        Debug.LogError("collider2D exit 2d " + collider2D.gameObject.name);
        if (collider2D.gameObject.name == "Unit")
        {
            OnTrigger();
        }
    }

    /// <summary>
    /// The callback is attached to the icon tween, so it runs only when iconSprite is assigned.
    /// </summary>
    void ChangeColor(UnityAction callBack)
    {
        if (null != kuangSprite)
        {
            kuangSprite.DOColor(Color.black, UConst.ChangeColorTime);
        }
        if (null != iconSprite)
        {
            iconSprite.DOColor(Color.black, UConst.ChangeColorTime).onComplete = () =>
            {
                callBack?.Invoke();
            };
        }
    }
    
    /// <summary>
    /// Ends in the same colours as ChangeColor, but instantly, and the callback always runs.
    /// </summary>
    void ChangeColorImmediately(UnityAction callBack)
    {
        if (null != kuangSprite)
        {
            kuangSprite.color = Color.black;
        }
        if (null != iconSprite)
        {
            iconSprite.color = Color.black;
        }
        callBack?.Invoke();
    }
    

    void ShowResult()
    {
        GameCtrl.Instance.ReleaseCurLevel();
        GameCtrl.Instance.playUI.Hide();
        GameCtrl.Instance.resultUI.Show();
        // Admob takes priority; the Gad ads show only while curLevelId + 1 is below 30, so for
        // ids up to 28.
        if (SDKManager.Instance.Admob)
        {
            AdmobSDK.Instance.ShowInterstitial();
        }
        else if(SDKManager.Instance.Gad&&GameCtrl.Instance.curLevelId+1<UConst.LevelCount)
        {
            GadSDK.Instance.ShowNativeExpressAd();
            GadSDK.Instance.ShowInterstitialADV2();
        }
    }
    
    void RePlay()
    {
        GameCtrl.Instance.ResetCurLevel();
    }
}
