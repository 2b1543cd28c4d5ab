using UnityEngine;

public class SuccessPlane : MonoBehaviour {
    //这个平面做云的东西 定时关闭
    float ActiveTime;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The object hides itself about one second after activation. The timer resets at that
        // point, but a partial count carries over if the object is hidden earlier.
        ActiveTime += Time.deltaTime;
        if(ActiveTime>1)
        {
            ActiveTime = 0;
            gameObject.SetActive(false);
        }
	}

}
