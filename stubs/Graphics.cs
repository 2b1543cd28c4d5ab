// Stand-in for Unity's camera, screen, pictures, renderers, effects and Animator. There is no renderer:
// the camera only projects points, every picture is blank, and the Animator is a plain state machine in
// which every clip lasts one second.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float farClipPlane = 1000;
        public RenderTexture targetTexture;

        public static Camera main => GameObject.All.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>No renderer: the target texture stays a blank frame.</summary>
        public void Render() { }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = transform.ToLocal(position - transform.position);
            return new Vector3(Screen.width / 2f + Focal * v.x / v.z, Screen.height / 2f + Focal * v.y / v.z, v.z);
        }

        // The direction in the world of the ray through a screen point.
        internal Vector3 Ray(Vector2 point) =>
            transform.ToWorld(new Vector3((point.x - Screen.width / 2f) / Focal, (point.y - Screen.height / 2f) / Focal, 1));

        float Focal => Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1920 by 1080 here; Unity reports the size of the real display.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public struct Rect
    {
        public float width, height;

        /// <summary>
        /// x and y are dropped in this stub; Unity's Rect keeps them.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat { RGB24 }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { }
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>The active RenderTexture and the screen are both blank, as the pixels already are.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public struct Bounds
    {
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.size = size;
        }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// Play always returns true here, whatever the name; Unity returns false when the animation
        /// cannot be played.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name) => playing == name;
    }

    public class Animator : Behaviour
    {
        /// <summary>(host) The state each trigger leads to, as the controller asset would say; else the state named as the trigger.</summary>
        public readonly Dictionary<string, string> TriggerStates = new Dictionary<string, string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "Idle";
        float since = Time.time;

        public void SetTrigger(string name) => Enter(TriggerStates.TryGetValue(name, out string to) ? to : name);
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Enter(stateName);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        /// <summary>
        /// normalizedTime here is the seconds since the state was entered, which counts whole loops
        /// only because every clip lasts one second; in Unity it is the fraction of the state's
        /// length.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, Time.time - since);

        void Enter(string to)
        {
            state = to;
            since = Time.time;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public readonly float normalizedTime;

        internal AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public bool IsName(string name) => name == state;
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
