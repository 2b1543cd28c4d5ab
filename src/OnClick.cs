/*
 * Drives a tappable fighting character that plays alone or faces a second one. Enabling it
 * schedules a narration clip and an intro sound, and a tap recognised in Update calls PlayAction.
 * In single mode the tap plays a solo attack with its effects; in double mode, set through the
 * static Pm by the trigger callbacks or the tracking handler, it rolls whether this attack kills,
 * starts the Attack animation and, once Update sees that animation pass normalizedTime, makes the
 * opponent play hurt or death. Pm and isDead are static, so every instance shares them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnClick : MonoBehaviour
{
    public string MusicName;
    bool IsMouseDown;
    public Animator am;
    GameObject OtherObj;
    public GameObject EffectObj;
    public GameObject StandByEffect;
    public GameObject NormalAttackEffect;
    /// <summary>
    /// Set by the attack roll and by PlayhurtAnima, cleared by the tracking handler when the target
    /// is found; while true, double-mode taps do nothing.
    /// </summary>
    public static bool isDead = false;
    AnimatorStateInfo Info;
    bool IsCheckAnima;
    /// <summary>
    /// Used twice: as a delay in seconds before the attack and death sounds, and as the animator
    /// normalized time at which the hit lands in Update.
    /// </summary>
    public float normalizedTime;

    public bool isPlayBgInfo=true;
    void OnMouseDown()
    {
        IsMouseDown = true;
    }
    void PlayAction()
    {
        IsMouseDown = false;
        // Single mode plays the clip MusicName plus "2" and restarts every particle system and
        // every "Take 001" animation under NormalAttackEffect.
        if (Pm== PlayModel.Singe)
        {
            am.SetTrigger("SingeAttack");
            PlayClickMusic._instance.Play(Resources.Load(MusicName + "2") as AudioClip);
            if (null != NormalAttackEffect)
            {
                ParticleSystem[] tmp = NormalAttackEffect.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem t_ps in tmp)
                {
                    t_ps.Play();
                }
                Animation[] tmpAnima =NormalAttackEffect.GetComponentsInChildren<Animation>();
                foreach (Animation t_anima in tmpAnima)
                {
                    t_anima.Play("Take 001");
                }
            }
        }
        else
        {
            // A dead opponent ends the exchange until isDead is cleared, for example when the
            // tracking handler finds the target again.
            if (isDead)
            {
                return;
            }
            // Integer Random.Range excludes its upper bound, so rannum is 1 to 99: 85 of those 99
            // values leave the opponent alive and 14 kill it.
            int rannum=Random.Range(1,100);
            Debug.Log("随机数"+rannum);
            if (rannum<=85)
            {
                isDead = false;
            }
            else
            {
                isDead = true;
            }
            am.SetTrigger("Attack");
            // Update then polls the animator until the attack reaches normalizedTime before
            // dealing the hit.
            IsCheckAnima = true;
            StartCoroutine(WaitPlayKlAttackMusic());
        }
       

    }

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

    /// <summary>
    /// 播放受伤动画
    /// </summary>
    void PlayhurtAnima(bool isdie)
    {
        // Called on the opponent by the attacker's Update, so this writes the shared isDead with
        // the same roll.
        isDead = isdie;
        if (isdie)
        {
            am.SetTrigger("Die");
            // The Dead bool holds the death pose; Update clears it again on any frame where isDead
            // is false.
            am.SetBool("Dead", true);
            StartCoroutine(WaitPlayKlDeathMusic());

        }
        else
        {
            am.SetTrigger("Hurt");
        }
        if (null != EffectObj)
        {
            ParticleSystem[] tmp = EffectObj.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem t_ps in tmp)
            {
                t_ps.Play();
            }
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        // Remembers the overlapping object as the opponent and switches every instance into double
        // mode, since Pm is static.
        OtherObj = other.gameObject;
        Debug.Log("进入碰撞" + OtherObj.name);
        am.SetBool("IsStandby", true);
        am.SetTrigger("ToStandby");
        Pm = PlayModel.Double;
    }
    public void OnTriggerExit(Collider other)
    {
        OtherObj = other.gameObject;
        Debug.Log("退出碰撞" + OtherObj.name);
        // Any exit clears the opponent and returns all instances to single mode, even if another
        // collider still overlaps.
        OtherObj = null;
        am.SetBool("IsStandby", false);
        Pm = PlayModel.Singe;
    }
    void OnEnable()
    {
        // Each enable restarts the timed clips: narration after 1 second, intro sound after 2.5
        // seconds.
        StartCoroutine(WaitPlayInfo());
        StartCoroutine(WaitPlay());
    }

    public static PlayModel Pm = PlayModel.Singe;

    void OnDisable()
    {
        // Stops narration only when this instance plays it and the narration player still exists.
        if (isPlayBgInfo)
        {
            if (PlayInfoMusic._instance != null)
            {
                PlayInfoMusic._instance.Stop();
            }
        }
    }
    IEnumerator WaitPlay()
    {
        yield return new WaitForSeconds(2.5f);
        PlayClickMusic._instance.Play(Resources.Load(MusicName + "1") as AudioClip);
    }

    IEnumerator WaitPlayInfo()
    {
        yield return new WaitForSeconds(1);

        if (isPlayBgInfo)
        {
            if (Duijiao.isZh)
            {
                PlayInfoMusic._instance.Play(Resources.Load(MusicName) as AudioClip);
            }
            else
            {
                PlayInfoMusic._instance.Play(Resources.Load(MusicName + "_en") as AudioClip);
            }
        }
    }
    Vector2 oldPosition1;
    Vector2 oldPosition2;

    void Start()
    {
        if (this.GetComponent<Rigidbody>())
        {
            this.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
    bool isInStandby;
    // Update is called once per frame
    bool isMove;
    void Update()
    {
        // Standby particles start once on entering the standby state and are stopped on every
        // frame outside it.
        if (am.GetCurrentAnimatorStateInfo(0).IsName("standby"))
        {
            if (!isInStandby)
            {
                if (null != StandByEffect)
                {
                    ParticleSystem[] tmp = StandByEffect.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem t_ps in tmp)
                    {
                        t_ps.Play();
                    }
                }
                isInStandby = true;
            }
        }
        else
        {
            if (null != StandByEffect)
            {
                ParticleSystem[] tmp = StandByEffect.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem t_ps in tmp)
                {
                    t_ps.Stop();
                }
                // isInStandby resets only when StandByEffect is assigned, so without it the entry
                // flag stays set.
                isInStandby = false;
            }
        }
        if (IsCheckAnima)//如果正在检测动画
        {
            Info = am.GetCurrentAnimatorStateInfo(0);
            // The hit waits until the Attack state itself has passed normalizedTime; with 0.5 it
            // lands halfway through the first loop of Attack.
            if (Info.normalizedTime > normalizedTime&& Info.IsName("Attack"))
           
            {
                if (null != OtherObj)
                {
                    // The opponent must carry OnClick; it receives the kill roll decided when the
                    // tap started the attack.
                    OtherObj.GetComponent<OnClick>().PlayhurtAnima(isDead);
                }
                Debug.Log("播放时间" + Info.normalizedTime);
                IsCheckAnima = false;//停止检测动画
            }
        }
        if (null!= OtherObj)
        {
            // In two-player mode the character keeps turning to face its opponent.
            if(tes.PlayerNum == 2)
                this.transform.LookAt(OtherObj.transform.position);
        }
        if (!isDead)
        {
            am.SetBool("Dead", false);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            am.SetBool("IsStandby", true);
            am.SetTrigger("ToStandby");
            Debug.Log("切换standby");
        }
        if (Input.touchCount == 1)
        {//判断手指数等于1
         //判断手指状态
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 tmpFinger = Input.GetTouch(0).deltaPosition;
                // A horizontal drag turns the character 3 degrees per pixel about its local up
                // axis, sign flipped.
                transform.Rotate(Vector3.up * -tmpFinger.x * 3, Space.Self);
                isMove = true;
            }
        }
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // A tap acts only if the touch never dragged and the press began on this collider.
                if (!isMove)
                {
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
        {//判断手指数大于1
            // A new pinch starts from where the fingers land.
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                oldPosition1 = Input.GetTouch(0).position;
                oldPosition2 = Input.GetTouch(1).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                //判断手指状态
                Vector2 tempPosition1 = Input.GetTouch(0).position;
                Vector2 tempPosition2 = Input.GetTouch(1).position;
                if (isEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2))
                {
                    float oldScale = this.transform.localScale.x;
                    // Each moving pinch frame multiplies or divides the uniform scale by 1.05,
                    // whatever the size of the distance change.
                    float newScale = oldScale * 1.05f;

                    this.transform.localScale = new Vector3(newScale, newScale, newScale);
                }
                else
                {
                    float oldScale = this.transform.localScale.x;
                    float newScale = oldScale / 1.05f;

                    this.transform.localScale = new Vector3(newScale, newScale, newScale);
                }
                oldPosition1 = tempPosition1;
                oldPosition2 = tempPosition2;

            }
        }
    }
    /// <summary>
    /// True only when the fingers are farther apart than last frame: 80 to 90 pixels is enlarging,
    /// 90 to 90 counts as shrinking.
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
