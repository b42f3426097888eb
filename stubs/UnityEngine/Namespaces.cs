// A stand-in for the Unity engine: UI, pointer events, scene loading and serialization.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            internal Action calls;

            public void AddListener(Action call) => calls += call;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    // Loads at the end of the frame; a scene missing from the build list is reported and not loaded.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene, name = Engine.scenes[Engine.scene].name };
        public static void LoadScene(int sceneBuildIndex) => Engine.Ask(sceneBuildIndex, sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.Ask(Engine.scenes.FindIndex(s => s.name == sceneName), sceneName);
    }
}

namespace UnityEngine.Serialization
{
    // The scripts import this namespace without using it.
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
