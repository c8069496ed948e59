// Stand-in for Unity's runtime API (UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems, TMPro):
// UnityEvents, UI components and pointer event interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Persistent listeners (the serialized ones, copied by Instantiate) run first, then runtime ones.</summary>
    public abstract class UnityEventBase
    {
        internal sealed class PersistentCall { internal Object target; internal string methodName; internal object argument; internal bool hasArgument; }

        internal List<PersistentCall> persistent = new List<PersistentCall>();
        internal readonly List<Delegate> runtime = new List<Delegate>();

        /// <summary>Stand-in for a listener wired in the editor: target's method (any visibility), called by name
        /// with no argument or the event's own arguments.</summary>
        public void AddPersistentListener(Object target, string methodName) =>
            persistent.Add(new PersistentCall { target = target, methodName = methodName });

        /// <summary>A wired listener with a fixed argument (bool, number, string, enum or Object), as the inspector allows.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument) =>
            persistent.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });

        /// <summary>Removes the runtime listeners only, as Unity does.</summary>
        public void RemoveAllListeners() => runtime.Clear();

        protected void InvokePersistent(object[] args)
        {
            foreach (var call in persistent.ToArray())
            {
                if (!call.target) continue;
                var type = call.target.GetType();
                var a = call.hasArgument ? new[] { call.argument } : args;
                var mi = Engine.FindMethod(type, call.methodName, a.Length) ?? Engine.FindMethod(type, call.methodName, 0);
                if (mi == null) { Debug.LogError($"Missing method {call.methodName} on {type.Name}"); continue; }
                var ps = mi.GetParameters();
                try { mi.Invoke(call.target, ps.Length == 0 ? null : new[] { Convert(a[0], ps[0].ParameterType) }); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); }
            }
        }

        static object Convert(object v, Type to)
        {
            if (v == null || to.IsInstanceOfType(v)) return v;
            if (to.IsEnum) return v is string s ? Enum.Parse(to, s) : Enum.ToObject(to, v);
            return System.Convert.ChangeType(v, to, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>A fresh event of the same type with the persistent listeners, Object targets and arguments passed through remap.</summary>
        internal UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            copy.persistent = persistent.Select(p => new PersistentCall
            {
                target = p.target is null ? null : remap(p.target),
                methodName = p.methodName,
                argument = p.argument is Object o ? remap(o) : p.argument,
                hasArgument = p.hasArgument,
            }).ToList();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void RemoveListener(UnityAction call) => runtime.RemoveAll(d => d.Equals(call));
        public void Invoke()
        {
            InvokePersistent(Array.Empty<object>());
            foreach (UnityAction a in runtime.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> a in runtime.ToArray()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// EventSystem is an empty plain class here, unlike Unity, where it is a MonoBehaviour
    /// component that routes input.
    /// </summary>
    public class EventSystem { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Button : MonoBehaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;

        /// <summary>Fires onClick when active and enabled.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // This stub ignores the event data, so null is accepted, and it checks only
            // isActiveAndEnabled; Unity's Button reacts only to the left button and also requires
            // interactable.
            if (isActiveAndEnabled) m_OnClick.Invoke();
        }
    }

    public class Slider : MonoBehaviour
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged => m_OnValueChanged;
        /// <summary>Clamped to [0, 1]; onValueChanged fires only when the value changes.</summary>
        public virtual float value { get => m_Value; set => Set(value); }

        void Set(float v)
        {
            // This stub always clamps to 0..1, unlike Unity's Slider, which clamps to its minValue
            // and maxValue and can round to whole numbers.
            v = Mathf.Clamp01(v);
            if (v == m_Value) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }
}

namespace TMPro
{
    // The game only imports this namespace; no TextMeshPro type is used.
    internal static class TMP_Namespace { }
}
