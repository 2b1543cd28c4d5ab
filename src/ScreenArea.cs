/*
 * Decides when a placed model lines up with an on-screen guide box. While St is not NoSee, each
 * frame projects four corners built from the mesh's x and z bounds to the screen and tests them
 * against a box centred there. In the See state a fit turns the object green, sets St to Showing
 * and starts two timers: at 0.2 s the success image appears and the material turns transparent; at
 * 0.5 s the frame and image hide, NeedShowObj shows and St becomes NoSee. A miss turns it red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenArea : MonoBehaviour {

    public SeeType St;
    public GameObject Frame;
    public GameObject NeedShowObj;//需要显示的物体
    public GameObject SuccessPlane_Image;//可以观察的提示
    private CanvasScaler CanS;
    private float X_Sc;

    private Vector3 CanvaV3;//2D画板上的位置
    Vector3 targetAnglePoint1, targetAnglePoint2, targetAnglePoint3, targetAnglePoint4;//模型上的四个角的坐标
    Vector2 halfSize;//模型块上物体的四个角的坐标,AR是中心点为0 但是模型块是以左下角为0,需要转换
    Vector2 P_Point1;
    Vector2 P_Point2;
    Vector2 P_Point3;
    Vector2 P_Point4;

    Vector2 U_Point1;
    Vector2 U_Point2;
    Vector2 U_Point3;
    Vector2 U_Point4;

    public Material Sp_Green;//怀疑素材不影响光照
    public Material Sp_Red;
    public Material Sp_Tran;//默认透明是为了删除残影
	// Use this for initialization
	void Start () {
        CanS = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
        // Screen width over the canvas reference width, used for both box sides: 2160 over 1080
        // gives 2, so the box is 1560 by 840 pixels.
        X_Sc = Screen.width / CanS.referenceResolution.x;
	}
	
	// Update is called once per frame
	void Update () {
		if(St != SeeType.NoSee)
        {
            ShowGameObj();
        }
	}

    void ShowGameObj()
    {
        // Half of 60 times the mesh's x and z extent: a 0.2 by 0.1 mesh gives (6, 3). Corners are
        // offset along world axes from the parent's position, without this object's rotation.
        halfSize = new Vector2(transform.gameObject.GetComponent<MeshFilter>().mesh.bounds.size.x, transform.gameObject.GetComponent<MeshFilter>().mesh.bounds.size.z) * 60 * 0.5f;

        targetAnglePoint1 = transform.parent.position + new Vector3(-halfSize.x, 0, halfSize.y);//相机与模型块同点 以此点为中心点
        targetAnglePoint2 = transform.parent.position + new Vector3(-halfSize.x, 0, -halfSize.y);
        targetAnglePoint3 = transform.parent.position + new Vector3(halfSize.x, 0, halfSize.y);
        targetAnglePoint4 = transform.parent.position + new Vector3(halfSize.x, 0, -halfSize.y);

        // Each point is the screen centre moved by half of 780 or 420 scaled pixels; since screen
        // y grows upward, U_Point1 is the box's top-left corner.
        U_Point1 = new Vector2(Screen.width - 780 * X_Sc, Screen.height + 420 * X_Sc) * 0.5f;//2D画板上显示到绿色块的左下角
        U_Point2 = new Vector2(Screen.width - 780 * X_Sc, Screen.height - 420 * X_Sc) * 0.5f;
        U_Point3 = new Vector2(Screen.width + 780 * X_Sc, Screen.height + 420 * X_Sc) * 0.5f;
        U_Point4 = new Vector2(Screen.width + 780 * X_Sc, Screen.height - 420 * X_Sc) * 0.5f;

        P_Point1 = Camera.main.WorldToScreenPoint(targetAnglePoint1);//相机拍摄到的物体的坐标
        P_Point2 = Camera.main.WorldToScreenPoint(targetAnglePoint2);
        P_Point3 = Camera.main.WorldToScreenPoint(targetAnglePoint3);
        P_Point4 = Camera.main.WorldToScreenPoint(targetAnglePoint4);

        // Each projected corner is tested only against the two box edges nearest its paired
        // corner, so a pass means all four are inside when the model's -x side projects left and
        // +z side up.
        if (P_Point1.x > U_Point1.x && P_Point1.y < U_Point1.y && P_Point2.x > U_Point2.x && P_Point2.y > U_Point2.y && P_Point3.x < U_Point3.x && P_Point3.y < U_Point3.y && P_Point4.x < U_Point4.x && P_Point4.y > U_Point4.y) 
            //当物体的坐标右上左下都在绿色方框上  右端坐标小于绿色块右边的值 上面坐标大于绿色块上边的值 左边坐标大于绿色块左边的值 下边坐标小于绿色块下边的值 则绿色显示
        {
            if(St == SeeType.See)//来了Update又执行一次 显示物体并且透明传送太磁贴 延迟0.5之后消失透明太磁贴 改变枚举
            {
                transform.gameObject.GetComponent<Renderer>().material = Sp_Green;
                // Leaving See stops both branches from running again while the coroutines wait.
                St = SeeType.Showing;
                StartCoroutine("ShowSuccessUI");
                StartCoroutine("ObjActive");
            }


        }
        else //当不在绿色区域内是显示红色太磁贴 枚举不变
        {
            if (St == SeeType.See)
            {
                transform.gameObject.GetComponent<Renderer>().material = Sp_Red;
            }
        }
    }
    IEnumerator ObjActive()
    {
        yield return new WaitForSeconds(0.5f);
        transform.GetComponent<Renderer>().material = Sp_Tran;
        Frame.SetActive(false);
        SuccessPlane_Image.SetActive(false);
        NeedShowObj.SetActive(true);
        St = SeeType.NoSee;

    }
    IEnumerator ShowSuccessUI()//显示可以点击的图标
    {
        yield return new WaitForSeconds(0.2f);
        SuccessPlane_Image.SetActive(true);
        transform.GetComponent<Renderer>().material = Sp_Tran;
    }
}
