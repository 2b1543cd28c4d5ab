/*
 * Vuforia tracking handler that shows ShowGameObj on a detected target and can lock it to the
 * camera. Start registers with the TrackableBehaviour on the same object; status changes then call
 * OnTrackingFound or OnTrackingLost, which toggle every child renderer and collider and set
 * IsFind. On found it also resets OnClick.isDead and picks OnClick.Pm from tes.PlayerNum. Update
 * reparents ShowGameObj each frame, under the main camera while tes.IsLock holds or back onto the
 * target at its origin otherwise, and after a loss without lock it keeps the object hidden.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class HHDefaultTrackableEventHandler : MonoBehaviour,
	ITrackableEventHandler
    {
        public GameObject ShowGameObj;
        #region PRIVATE_MEMBER_VARIABLES
        private TrackableBehaviour mTrackableBehaviour;
        /// <summary>
        /// Set and cleared only by the tracking callbacks; Update uses it to choose between
        /// following the target and hiding.
        /// </summary>
        bool IsFind = false;
        #endregion // PRIVATE_MEMBER_VARIABLES

        #region UNTIY_MONOBEHAVIOUR_METHODS
        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Without a TrackableBehaviour nothing is registered and the tracking callbacks never
            // run.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        #endregion // UNTIY_MONOBEHAVIOUR_METHODS

        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
            TrackableBehaviour.Status previousStatus,
            TrackableBehaviour.Status newStatus)
        {
            // Only these three statuses count as found; every other status runs the lost path.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }

        #endregion // PUBLIC_METHODS



        #region PRIVATE_METHODS


        private void OnTrackingFound()
        {
            // Passing true includes inactive children, so components under disabled objects are
            // enabled too.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }

            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
            IsFind = true;
            ShowGameObj.SetActive(true);
            // The object is reset to a world yaw of 90 degrees each time the target is found.
            ShowGameObj.transform.eulerAngles = new Vector3(0, 90, 0);
            OnClick.isDead = false;
            Debug.Log("plarnum"+tes.PlayerNum);
            if (tes.PlayerNum == 2)//如果设置的玩家为2个人则为双人模式
            {
                OnClick.Pm = PlayModel.Double;
            }
            else
            {
                OnClick.Pm = PlayModel.Singe;
            }
        }
        private void Update()
        {
            if (IsFind)
            {
                if (null != ShowGameObj)
                {
                    if (tes.IsLock)
                    {
                        if (ShowGameObj != null)
                        {
                            // Locked, the object moves with the camera and stays in view if the
                            // target is later lost.
                            ShowGameObj.transform.parent = Camera.main.transform;
                        }
                    }
                    else
                    {
                        if (this.ShowGameObj != null)
                        {
                            ShowGameObj.transform.parent = this.transform;
                            ShowGameObj.transform.localPosition = Vector3.zero;
                        }
                    }
                }
               
            }
            else
            {
                // After a loss, a locked and still-active object stays under the camera; otherwise
                // it is returned to the target, reset and hidden on every frame.
                if (tes.IsLock && ShowGameObj.activeInHierarchy)
                {
                    ShowGameObj.transform.parent = Camera.main.transform;
                }
                else
                {
                    ShowGameObj.transform.parent = this.transform;
                    ShowGameObj.transform.localPosition = Vector3.zero;
                    ShowGameObj.transform.eulerAngles = new Vector3(0, 90, 0);
                    ShowGameObj.SetActive(false);
                }
                
            }
        }
        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
            IsFind = false;
            
            // Once Update has moved ShowGameObj under the camera, the child scan above no longer
            // reaches it, so a locked object stays visible.
            if (!tes.IsLock)
            {
                ShowGameObj.transform.localPosition = Vector3.zero;
                ShowGameObj.transform.eulerAngles = new Vector3(0, 90, 0);
                ShowGameObj.SetActive(false);
            }

        }

        #endregion // PRIVATE_METHODS
    }
}
