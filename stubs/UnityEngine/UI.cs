// Stand-in for Unity's uGUI (UnityEngine.UI and UnityEngine.EventSystems; Unity is the host engine
// and is not rebuilt here): texts, images and toggles hold their values, nothing is drawn. The
// current EventSystem is the enabled one; the host selects objects and moves the pointer through it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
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
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler { void OnDeselect(BaseEventData eventData); }

    public class EventSystem : Behaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        GameObject selected;

        public EventSystem() { systems.Add(this); }

        public static EventSystem current
        {
            get { return systems.Find(system => system && system.enabled && system.gameObject.activeInHierarchy); }
        }

        public GameObject currentSelectedGameObject { get { return selected; } }

        /// <summary>Deselects the selected object's handlers, then selects the new one's.</summary>
        public void SetSelectedGameObject(GameObject selection)
        {
            if (selected)
                foreach (IDeselectHandler handler in selected.GetComponents<IDeselectHandler>())
                    handler.OnDeselect(new BaseEventData());
            selected = selection;
            if (selected)
                foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
                    handler.OnSelect(new BaseEventData());
        }

        /// <summary>Host side: the pointer enters or leaves the object.</summary>
        public void MovePointer(GameObject target, bool enter)
        {
            if (enter)
                foreach (IPointerEnterHandler handler in target.GetComponents<IPointerEnterHandler>())
                    handler.OnPointerEnter(new PointerEventData());
            else
                foreach (IPointerExitHandler handler in target.GetComponents<IPointerExitHandler>())
                    handler.OnPointerExit(new PointerEventData());
        }
    }
}
