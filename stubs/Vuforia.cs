// Stand-in for Vuforia's tracker and camera device. There is no camera: SetStatus and Start are how the
// host says what the tracker sees and when the camera has started.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, DETECTED, TRACKED, EXTENDED_TRACKED }

        public string TrackableName;
        Status status;
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
            handler.OnTrackableStateChanged(status, status);
        }

        /// <summary>(host) What the tracker sees of this target now.</summary>
        public void SetStatus(Status next)
        {
            if (next == status) return;
            Status previous = status;
            status = next;
            foreach (ITrackableEventHandler handler in handlers.ToArray()) handler.OnTrackableStateChanged(previous, next);
        }
    }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; } = new CameraDevice();
        bool started;

        /// <summary>Accepted once the camera has started.</summary>
        public bool SetFocusMode(FocusMode mode) => started;

        /// <summary>(host) The camera starts.</summary>
        public void Start() => started = true;

        /// <summary>(host) The camera stops.</summary>
        public void Stop() => started = false;
    }

    public class ObjectTracker { }
}
