// Stand-in for Unity's UI and events: Text, Image (with CrossFadeAlpha on the canvas renderer),
// Button, CanvasGroup, UnityEvent and UnityAction. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public float GetAlpha() => alpha;

        public void SetAlpha(float value) => alpha = value;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        float fadeFrom, fadeTo, fadeTime, fadeDuration;

        public Color color = Color.white;

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        /// <summary>
        /// ignoreTimeScale is ignored in this stub: Tick always advances the fade by
        /// Time.deltaTime, while Unity uses unscaled time when the flag is true.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeTime = 0;
            fadeDuration = duration;
            if (duration <= 0) canvasRenderer.SetAlpha(alpha);
        }

        internal override void Tick()
        {
            if (fadeTime >= fadeDuration) return;
            fadeTime += Time.deltaTime;
            canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeDuration));
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic { }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}
