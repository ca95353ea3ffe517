/*
 * Stand-in for Unity UI (Button, Image, Text, UnityEvent) and for the ScrollSnap of Unity UI
 * Extensions. The host invokes a button's onClick only for an active, interactable button.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.UI.Extensions
{
    /// <summary>Pages through PageCount screens, stopping at either end.</summary>
    public class ScrollSnap : MonoBehaviour
    {
        public int PageCount = 1;
        public int CurrentPage;

        public void NextScreen()
        {
            CurrentPage = CurrentPage < PageCount - 1 ? CurrentPage + 1 : CurrentPage;
        }

        public void PreviousScreen()
        {
            CurrentPage = CurrentPage > 0 ? CurrentPage - 1 : CurrentPage;
        }
    }
}
