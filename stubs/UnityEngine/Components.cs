// Stand-in for the Unity engine: cameras, sound, animation, renderers and particles. What a player
// would hear or see change is printed, one line each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>An orthographic view of orthographicSize half-height, centred on the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 fromCenter = position - transform.position;
            return new Vector3((fromCenter.x / halfWidth + 1) / 2 * Screen.width, (fromCenter.y / halfHeight + 1) / 2 * Screen.height, fromCenter.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Sound: " + path + " plays " + (clip == null ? "its sound" : clip.name));
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Set by the host: the clips' animation events, a message sent to this object when a state starts.</summary>
        public readonly Dictionary<string, string> Events = new Dictionary<string, string>();

        public string state { get; private set; }

        public void Play(string stateName)
        {
            if (stateName == state)
                return;
            state = stateName;
            Console.WriteLine("Animation: " + path + " " + state);
            if (Events.TryGetValue(state, out string message))
                gameObject.SendMessage(message);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
