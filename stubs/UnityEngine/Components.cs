/*
 * Stand-in for the Unity engine's built-in components. Nothing is drawn or heard: renderers, masks,
 * canvases and audio sources hold what would be drawn or played. Animation and Animator play
 * clips for real, setting the animated properties each frame from the clips' curves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Vector2 size;
        public Color color = new Color(1f, 1f, 1f);
        public int sortingOrder;
    }

    public class SpriteMask : Behaviour
    {
        public Sprite sprite;
        public int frontSortingOrder;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>The first active camera in the scene.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(camera => camera.enabled); }
        }
    }

    /// <summary>A curve through two keys, with the keys' tangents: straight for Linear, flat for EaseInOut.</summary>
    public class AnimationCurve
    {
        private float startTime, startValue, endTime, endValue, tangent;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd > timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve { startTime = timeStart, startValue = valueStart, endTime = timeEnd, endValue = valueEnd, tangent = slope };
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { startTime = timeStart, startValue = valueStart, endTime = timeEnd, endValue = valueEnd };
        }

        public float length
        {
            get { return endTime; }
        }

        /// <summary>Cubic Hermite interpolation between the two keys, held flat outside them.</summary>
        public float Evaluate(float time)
        {
            float span = endTime - startTime;
            if (span <= 0f || time >= endTime)
            {
                return endValue;
            }
            float h = Math.Max(0f, (time - startTime) / span);
            float h2 = h * h, h3 = h2 * h;
            return (2 * h3 - 3 * h2 + 1) * startValue + (h3 - 2 * h2 + h) * span * tangent + (-2 * h3 + 3 * h2) * endValue + (h3 - h2) * span * tangent;
        }
    }

    public class AnimationClip : Object
    {
        private readonly List<(Type type, string property, AnimationCurve curve)> curves = new List<(Type, string, AnimationCurve)>();

        public float length
        {
            get { return curves.Count == 0 ? 0f : curves.Max(item => item.curve.length); }
        }

        /// <summary>Animates a property of a component on the playing object ("localPosition.x", "alpha").</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            curves.RemoveAll(item => item.type == type && item.property == propertyName);
            curves.Add((type, propertyName, curve));
        }

        internal void Sample(GameObject target, float time)
        {
            foreach (var item in curves)
            {
                SetPath(target.GetComponent(item.type), item.property.Split('.'), 0, item.curve.Evaluate(time));
            }
        }

        private static object SetPath(object owner, string[] path, int index, float value)
        {
            PropertyInfo property = owner.GetType().GetProperty(path[index]);
            FieldInfo field = owner.GetType().GetField(path[index]);
            object member = index == path.Length - 1 ? value : SetPath(property != null ? property.GetValue(owner) : field.GetValue(owner), path, index + 1, value);
            if (property != null)
            {
                property.SetValue(owner, member);
            }
            else
            {
                field.SetValue(owner, member);
            }
            return owner;
        }
    }

    /// <summary>Plays one clip at a time on its object, from the time it was started.</summary>
    public abstract class ClipPlayer : Behaviour
    {
        /// <summary>The clips that the scene gives, by name (Animation) or trigger (Animator).</summary>
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        protected AnimationClip playing;
        private float startTime;

        protected void PlayClip(string name)
        {
            clips.TryGetValue(name, out playing);
            startTime = Time.time;
        }

        internal override void Tick()
        {
            if (playing != null)
            {
                float time = Time.time - startTime;
                playing.Sample(gameObject, time);
                playing = time >= playing.length ? null : playing;
            }
        }
    }

    public class Animation : ClipPlayer
    {
        public AnimationClip GetClip(string name)
        {
            AnimationClip clip;
            return clips.TryGetValue(name, out clip) ? clip : null;
        }

        public void Play(string animation)
        {
            PlayClip(animation);
        }
    }

    public class Animator : ClipPlayer
    {
        /// <summary>The last trigger set, remembered whether or not a clip plays for it.</summary>
        public string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            PlayClip(name);
        }

        /// <summary>Back to the start: no trigger set and no clip playing.</summary>
        public void Rebind()
        {
            lastTrigger = null;
            playing = null;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Playing from PlayDelayed until the clip's length has passed after the delay, or until stopped when looping.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        private float? startTime;

        public bool isPlaying
        {
            get { return startTime.HasValue && clip != null && (loop || Time.time < startTime.Value + clip.length); }
        }

        public void PlayDelayed(float delay)
        {
            startTime = Time.time + delay;
        }

        public void Stop()
        {
            startTime = null;
        }
    }

    public static class GUI
    {
        /// <summary>True once, in the frame in which the host clicks the button with this label.</summary>
        public static bool Button(Rect position, string text)
        {
            if (text != Player.GuiClick)
            {
                return false;
            }
            Player.GuiClick = null;
            return true;
        }
    }
}
