// Stand-in for Unity's UI, audio, animation, 2D collider and event-system components: they hold their state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state = "";

        /// <summary>
        /// Only the state name is stored. No state machine runs and no transitions happen.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        float startedAt = float.NaN;

        /// <summary>
        /// With no clip, the sound still counts as playing for one second after Play. In Unity,
        /// Play with no clip leaves isPlaying false.
        /// </summary>
        public bool isPlaying => !float.IsNaN(startedAt) && (loop || Time.time - startedAt < (clip != null ? clip.length : 1));

        public void Play() => startedAt = Time.time;

        public void Stop() => startedAt = float.NaN;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// An EventSystem always exists here, while Unity's current is null when the scene has
        /// none.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public Events.UnityEvent onSelect = new Events.UnityEvent();

        public void Select()
        {
            EventSystems.EventSystem.current.SetSelectedGameObject(gameObject);
            onSelect.Invoke();
        }
    }
}
