// Stand-in for the game engine's (Unity's) uGUI: texts, images and buttons keep their state so the host
// can show them; a button's click runs the listeners bound to it. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Component
    {
    }
    public class CanvasRenderer : Component
    {
    }
    public class Canvas : Behaviour { public int sortingOrder; }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action a) { listeners.Add(a); }
        /// <summary>Runs each listener; one that throws is printed and the rest still run, as in the engine.</summary>
        public void Invoke()
        {
            foreach (Action a in listeners.ToArray())
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Selectable : MonoBehaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>A click: the bound listeners run when the button is active and interactable.</summary>
        public void Click()
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }
}
