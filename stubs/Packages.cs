// A plain stand-in for the Unity engine's modules and packages that src/ calls: scenes, the
// navigation mesh, UI, event system, TextMeshPro and the render pipeline's Volume.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    // The host builds a scene's objects itself; loading only makes the scene the active one.
    public static class SceneManager
    {
        internal static Scene active = new Scene();

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName, buildIndex = -1 };
        public static void LoadScene(int sceneBuildIndex) => active = new Scene { buildIndex = sceneBuildIndex };
    }
}

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete, PathPartial
    }

    public class NavMeshPath
    {
        public NavMeshPathStatus status;
        internal Vector3 end;
    }

    public static class NavMesh
    {
        // A straight path, always complete.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.status = NavMeshPathStatus.PathComplete;
            path.end = targetPosition;
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public Vector3 velocity, destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public bool SetPath(NavMeshPath path) => SetDestination(path.end);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    // The engine keeps a slider's value within its range.
    public class Slider : Selectable
    {
        public float minValue, maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0, 1);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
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

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    // The field holds no more characters than its limit.
    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        string content = "";
        public int characterLimit;

        public string text
        {
            get => content;
            set => content = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
        }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent : ScriptableObject
    {
    }

    // Keeps its value within the min and max it is built with.
    public class ClampedFloatParameter
    {
        readonly float min, max;
        float current;

        public ClampedFloatParameter(float value, float min, float max)
        {
            this.min = min;
            this.max = max;
            this.value = value;
        }

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, min, max);
        }
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = (T)components.Find(c => c is T);
            return component != null;
        }
    }

    public class Volume : Behaviour
    {
        public VolumeProfile profile;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Vignette : VolumeComponent
    {
        public ClampedFloatParameter smoothness = new ClampedFloatParameter(0.2f, 0.01f, 1);
    }
}
