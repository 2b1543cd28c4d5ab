/*
 * Makes a model respond to touch: one-finger drags spin it about its local up axis, two-finger
 * pinches scale it, and a tap that began on its collider and ended without dragging runs
 * PlayAction. OnMouseDown only marks the press; the action fires from Update when the single touch
 * ends, so a press alone does nothing. PlayAction either cross-fades the animator and plays a
 * voice clip, or swaps this object for OtherObj and runs that object's PlayAction.
 * NeedScaleAndRoundObj, when set, is rotated and scaled in step with the model.
 */
using UnityEngine;

public class EarthTouch : MonoBehaviour
{
    public string MusicName;
    public Animator _animator;
    public ModelType modelType;
    public GameObject OtherObj;
    /// <summary>
    /// 播放的动画
    /// </summary>
    public string AimationName=string.Empty;
    /// <summary>
    /// The clip is loaded on first play and reused, so the language chosen then sticks even if
    /// Duijiao.isZh changes later.
    /// </summary>
    AudioClip Ap = null;
    bool IsMouseDown;
    public GameObject NeedScaleAndRoundObj; 
    Vector2 oldPosition1;
    Vector2 oldPosition2;
    bool isMove;
    public void OnMouseDown()
    {
        IsMouseDown = true;
    }
    void PlayAction()
    {
        IsMouseDown = false;
        // Outside animator mode, a set OtherObj replaces this object and runs its own action,
        // which follows OtherObj's own mode; this object's clip still plays afterwards.
        if (modelType==ModelType.animator)
        {
            if (_animator!=null)
            {
                _animator.CrossFade(AimationName,0.2f);
            }
            if (MusicName!=string.Empty)
            {
                if (Ap==null)
                {
                    // Chinese uses the clip named MusicName; any other language loads MusicName
                    // with an _en suffix from Resources.
                    if (Duijiao.isZh)
                    {
                        Ap = Resources.Load(MusicName) as AudioClip;
                    }
                    else
                    {
                        Ap = Resources.Load(MusicName+"_en") as AudioClip;
                    }
                }
             
                PlayMusic._instance.Play(Ap);
            }
        }
        else
        {
           
            if (null!=OtherObj)
            {
                 this.gameObject.SetActive(false);
                  OtherObj.SetActive(true);
                  // OtherObj must carry an EarthTouch, since GetComponent yields null without one.
                  OtherObj.GetComponent<EarthTouch>().PlayAction();
            }
            if (MusicName != string.Empty)
            {
                if (Ap == null)
                {
                    if (Duijiao.isZh)
                    {
                        Ap = Resources.Load(MusicName) as AudioClip;
                    }
                    else
                    {
                        Ap = Resources.Load(MusicName + "_en") as AudioClip;
                    }
                }
                PlayMusic._instance.Play(Ap);
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        // Freezing rotation stops physics from turning the body, leaving rotation to the touch
        // handling in Update.
        if (this.GetComponent<Rigidbody>())
        {
            this.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 tmpFinger = Input.GetTouch(0).deltaPosition;
                // Horizontal finger movement becomes yaw at 3 degrees per pixel with the sign
                // flipped: a 10-pixel move right turns the model by -30 degrees.
                this.transform.Rotate(Vector3.up * -tmpFinger.x * 3, Space.Self);
                if (null!= NeedScaleAndRoundObj)
                {
                    NeedScaleAndRoundObj.transform.Rotate(Vector3.up * -tmpFinger.x * 3, Space.Self);
                }
                isMove = true;
            }
        }
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // A drag uses up the ending touch: no action runs, and isMove and IsMouseDown are
                // cleared for the next touch.
                if (!isMove)
                {
                    // IsMouseDown limits the tap to touches that started on this object's
                    // collider; PlayAction clears it.
                    if (IsMouseDown)
                    {
                        Debug.Log("执行动作");
                        PlayAction();
                    }
                }
                else
                {
                    isMove = false;
                    IsMouseDown = false;
                }
            }
        }
        if (Input.touchCount > 1)
        {
            // A new pinch starts from where the fingers land.
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                oldPosition1 = Input.GetTouch(0).position;
                oldPosition2 = Input.GetTouch(1).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Vector2 tempPosition1 = Input.GetTouch(0).position;
                Vector2 tempPosition2 = Input.GetTouch(1).position;
                // Each frame scales by a fixed 1.05 whatever the distance change; 10 enlarging
                // frames give 1.05^10 ≈ 1.63.
                if (isEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2))
                {
                    // Only the x scale is read and then written to all three axes, so the model
                    // stays uniformly scaled.
                    float oldScale = this.transform.localScale.x;
                    float newScale = oldScale * 1.05f;

                    this.transform.localScale = new Vector3(newScale, newScale, newScale);
                    if (null!=NeedScaleAndRoundObj)
                    {
                        NeedScaleAndRoundObj.transform.localScale = new Vector3(newScale, newScale, newScale);
                    }
                }
                else
                {
                    float oldScale = this.transform.localScale.x;
                    float newScale = oldScale / 1.05f;

                    this.transform.localScale = new Vector3(newScale, newScale, newScale);
                    if (null != NeedScaleAndRoundObj)
                    {
                        NeedScaleAndRoundObj.transform.localScale = new Vector3(newScale, newScale, newScale);
                    }
                }
                // Storing the current points makes the next frame compare against this one, so
                // each frame's direction comes from the change since the last frame.
                oldPosition1 = tempPosition1;
                oldPosition2 = tempPosition2;

            }
        }
    }
    /// <summary>
    /// Returns true when the two points are farther apart now than before: old distance 100 and new
    /// 120 gives true; equal distances count as shrinking.
    /// </summary>
    bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势  
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        if (leng1 < leng2)
        {
            //放大手势  
            return true;
        }
        else
        {
            //缩小手势  
            return false;
        }
    }

}
