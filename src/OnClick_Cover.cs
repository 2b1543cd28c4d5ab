/*
 * Drives a displayed model: enabling it switches on a camera effect object and plays a voice clip
 * chosen by a saved language setting, and disabling it stops that clip. Each frame it reads the
 * Animator's base-layer state and, once Idle passes set progress marks, fires one-shot actions: a
 * sound on AS, a clip named MusicName plus "1" through PlayClickMusic, and a shrunk far clip
 * plane. One-finger drags rotate the model and two-finger pinches scale it. Audio goes through the
 * PlayInfoMusic and PlayClickMusic singletons, whose _instance must already be set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;


public class OnClick_Cover : MonoBehaviour {
    public string MusicName;
    public Animator am;
    AnimatorStateInfo Info;
    /// <summary>
    /// Used twice: as a threshold on Idle's normalized progress in Update, and as a delay in
    /// seconds in the attack and death coroutines.
    /// </summary>
    public float normalizedTime;
    public AudioSource AS;//kl累死的音效
    /// <summary>
    /// IsStart, IsStartVoice and IsStopCamera are latches that are cleared the first time their
    /// Update condition holds and are never set true again, so each action fires at most once per
    /// component instance.
    /// </summary>
    bool IsStart = true; //这个只用来判断处理语音动画
    bool IsStartVoice = true;
    bool IsStopCamera = true;
    bool IsMouseDown;
    public GameObject CameraEffectobj;
    public bool isPlayBgInfo = true;
    /// <summary>
    /// The two touch positions of the last pinch frame, or of the frame when the second finger
    /// landed.
    /// </summary>
    Vector2 oldPosition1;
    Vector2 oldPosition2;
    bool isMove;
   
    IEnumerator WaitPlayKlAttackMusic()
    {
        yield return new WaitForSeconds(normalizedTime);
        PlayClickMusic._instance.Play(Resources.Load("kl_attack") as AudioClip);
    }
    IEnumerator WaitPlayKlDeathMusic()
    {
        yield return new WaitForSeconds(normalizedTime);
        PlayClickMusic._instance.Play(Resources.Load("kl_death") as AudioClip);
    }
    void OnEnable()
    {
        if (CameraEffectobj != null)
        {
            CameraEffectobj.SetActive(true);
        }
        //不要随便注释 人物语音也受影响
        if(isPlayBgInfo){
            // A missing key or a stored 1 loads the clip named MusicName; any other value loads
            // MusicName with "_en" appended.
            if (PlayerPrefs.GetInt("IsChina_Voice", 1) == 1)
            {
                PlayInfoMusic._instance.Play(Resources.Load(MusicName) as AudioClip);
            }
            else
            {
                PlayInfoMusic._instance.Play(Resources.Load(MusicName + "_en") as AudioClip);
            }
        }
       
        
    }
    void OnDisable()
    {
        // _instance stays null until PlayInfoMusic.Awake has run.
        if (isPlayBgInfo && PlayInfoMusic._instance != null)
        {
            PlayInfoMusic._instance.Stop();
        }
    }
    IEnumerator WaitPlay()
    {
        yield return new WaitForSeconds(0.1f);
        PlayClickMusic._instance.Play(Resources.Load(MusicName + "1") as AudioClip);
    }
    void Start () {
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }

    // Update is called once per frame
    void Update () {
        Info = am.GetCurrentAnimatorStateInfo(0);
        // Unity's normalizedTime keeps growing past 1 as a state loops, so these tests stay true
        // on later loops and only the latches stop repeats. With normalizedTime set to 0.5, AS
        // plays on the first frame Idle is more than half done.
        if (Info.normalizedTime > normalizedTime&&Info.IsName("Idle"))
        {
            if (IsStart&& null != AS)
            {
                //kl语音为墙体消失的声音
                AS.Play();
            }
            IsStart = false;
        }
        if (Info.normalizedTime > 0.1f && Info.IsName("Idle"))
        {
            if (IsStartVoice)
            {
                PlayClickMusic._instance.Play(Resources.Load(MusicName+"1") as AudioClip);
            }
            IsStartVoice = false;
        }
        //动画终了时关闭特效
        if (Info.normalizedTime > 0.9f && Info.IsName("Idle"))
        {
            if (IsStopCamera)
            {
                // From here on only objects within 1.01 units of the main camera are drawn.
                Camera.main.farClipPlane = 1.01f;
            }
            IsStopCamera = false;
        }
       


        
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {

                // Three degrees about world up per pixel of horizontal drag, opposite in sign: a
                // 10 pixel drag to the right turns the model by -30 degrees.
                Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
                //一：解决旋转坐标系问题，二：解决旋转速度慢

                 transform.Rotate(Vector3.up *-deltaPos.x * 3, Space.World);
                isMove = true;
            }
        }
        if (Input.touchCount > 1)
        {
            // A new pinch starts from where the fingers land. Every Moved frame scales by exactly
            // 5%, however far the fingers travelled.
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                oldPosition1 = Input.GetTouch(0).position;
                oldPosition2 = Input.GetTouch(1).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Vector2 tempPosition1 = Input.GetTouch(0).position;
                Vector2 tempPosition2 = Input.GetTouch(1).position;

                // Example: fingers 100 pixels apart last frame and 120 now make isEnlarge true, so
                // a local scale of 1.0 becomes 1.05; at 90 apart it would become about 0.952.
                if (isEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2))
                {

                    float olds = transform.localScale.x;
                    float news = olds * 1.05f;
                    transform.localScale = new Vector3(news, news, news);

                }
                else
                {

                    float olds = transform.localScale.x;
                    float news = olds / 1.05f;
                    transform.localScale = new Vector3(news, news, news);

                }

                oldPosition1 = tempPosition1;
                oldPosition2 = tempPosition2;


            }
        }
        
      
    }

    //判断是否进行了放大操作
    bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //函数传入上一次触点的位置与本次触点的位置计算出用户的手势  
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        // Equal distances count as shrinking, so a Moved frame with unchanged spread still divides
        // the scale by 1.05.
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
