// Stand-in for the Unity engine, which can't be had here: only the members that the card control
// and the other stand-ins call. Nothing is drawn; objects, components, transforms and toggles keep
// their state in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }

        public string name { get; set; }
        public Transform transform { get; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        /// <summary>
        /// A null parent removes the object from its old parent.
        /// </summary>
        public void SetParent(Transform parent)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
        }

        public Transform Find(string name) => _children.Find(child => child.gameObject.name == name);
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() => $"({x}, {y})";
    }

    public class Texture2D
    {
        public string name { get; set; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private Action<T0> _calls;

        public void AddListener(Action<T0> call) => _calls += call;

        public void Invoke(T0 arg) => _calls?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool _isOn;
        private ToggleGroup _group;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>
        /// A new value raises onValueChanged; turning on turns the others of the group off.
        /// </summary>
        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                if (value)
                    _group?.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// A toggle that is on when it joins a group turns the group's others off.
        /// </summary>
        public ToggleGroup group
        {
            get => _group;
            set
            {
                _group?.Toggles.Remove(this);
                _group = value;
                _group?.Toggles.Add(this);
                if (_isOn)
                    _group?.NotifyToggleOn(this);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> Toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var other in Toggles.Where(other => other != toggle).ToList())
                other.isOn = false;
        }
    }
}
