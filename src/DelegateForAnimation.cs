/*
 * OnCallBack hides this object and activates NextShowObj in its place.
 */
using UnityEngine;

public class DelegateForAnimation : MonoBehaviour
{
    public GameObject NextShowObj;
    void OnCallBack()
    {
        this.gameObject.SetActive(false);
        NextShowObj.SetActive(true);
    }
}
