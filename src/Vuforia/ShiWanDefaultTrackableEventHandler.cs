/*
 * Reacts to Vuforia tracking changes on the target this sits on. A detected, tracked or
 * extended-tracked status enables every renderer and collider below the target, shows ShowGameObj
 * at a fixed orientation and sets OnClick's static fields from tes.PlayerNum; any other status
 * disables them and, unless tes.IsLock is set, resets and hides ShowGameObj. Update then reparents
 * ShowGameObj every frame, under the main camera while tes.IsLock holds, otherwise at the target's
 * origin. IsFind carries the last tracking result from the event to Update.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class ShiWanDefaultTrackableEventHandler : MonoBehaviour,
                                                    ITrackableEventHandler
    {
        #region PUBLIC_MEMBER_VARIABLES
        public GameObject ShowGameObj;
        #endregion // PUBLIC_MEMBER_VARIABLES

        #region PRIVATE_MEMBER_VARIABLES

        private TrackableBehaviour mTrackableBehaviour;
        /// <summary>
        /// False until the first detection, so from the first frame Update hides ShowGameObj unless
        /// it is locked and active.
        /// </summary>
        bool IsFind;

        #endregion // PRIVATE_MEMBER_VARIABLES



        #region UNTIY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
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
            // Every other status is handled as a loss.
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
            // Passing true includes components on inactive children too.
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
            // Set in world space on each detection, replacing any rotation the object had.
            ShowGameObj.transform.eulerAngles = new Vector3(303, 206, 333);
            OnClick.isDead = false;
            Debug.Log("plarnum" + tes.PlayerNum);
            // A PlayerNum of 2 selects Double; any other value, 0 included, selects Singe.
            if (tes.PlayerNum == 2)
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
                        // Assigning parent keeps the world position, so when the lock turns on the
                        // model stays where it is on screen and then follows the camera.
                        ShowGameObj.transform.parent = Camera.main.transform;
                    }
                    else
                    {
                        ShowGameObj.transform.parent = transform;

                        // Zeroing the local position every frame pins the model to the target's
                        // origin while its world rotation is kept.
                        ShowGameObj.transform.localPosition = Vector3.zero;

                    }
                }
            }
            else
            {
                // A locked model that is still active stays on the camera after the target is
                // lost; otherwise it is reset each frame and kept hidden until the next detection.
                if (tes.IsLock && ShowGameObj.activeInHierarchy)
                {

                    ShowGameObj.transform.parent = Camera.main.transform;
                }
                else
                {
                    ShowGameObj.transform.parent = transform;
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
            // When locked, ShowGameObj is left alone, so Update keeps it on the camera.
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
