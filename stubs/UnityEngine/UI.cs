// Stand-in for the Unity engine API (UnityEngine.UI): Graphic, Text, Image, RawImage, Selectable, Button, CanvasScaler.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        // A running CrossFadeAlpha (not serialized: a clone does not inherit it).
        bool fading;
        float fadeFrom, fadeTo, fadeDuration, fadeElapsed;
        bool fadeUnscaled;

        // A UI object's Transform is a RectTransform, as the engine's RequireComponent makes it.
        protected Graphic()
        {
            if (gameObject != null && !(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        // Fades color.a to alpha over duration seconds (at once when duration is 0 or the object is inactive).
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Unity tweens the CanvasRenderer's alpha and leaves color unchanged. This stub writes
            // the fade into color.a, so color shows the faded alpha during and after a fade.
            fading = false;
            if (duration <= 0f || !gameObject.activeInHierarchy)
            {
                SetAlpha(alpha);
                return;
            }
            fading = true;
            fadeFrom = m_Color.a;
            fadeTo = alpha;
            fadeDuration = duration;
            fadeElapsed = 0f;
            fadeUnscaled = ignoreTimeScale;
        }

        void SetAlpha(float a)
        {
            Color c = m_Color;
            c.a = a;
            m_Color = c;
        }

        void Update()
        {
            if (!fading) return;
            fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = fadeElapsed / fadeDuration;
            if (t >= 1f)
            {
                t = 1f;
                fading = false;
            }
            SetAlpha(fadeFrom + (fadeTo - fadeFrom) * t);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Image image
        {
            get { return m_TargetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }

        public bool IsInteractable()
        {
            // Checks only this object's own flag. Unity also returns false when a parent
            // CanvasGroup disallows interaction.
            return m_Interactable;
        }

        // As the engine does: the target graphic defaults to the Graphic on the same object.
        void Awake()
        {
            if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] float m_MatchWidthOrHeight;

        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }
}
