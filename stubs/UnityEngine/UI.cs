// A plain stand-in for Unity's UI, event system and navigation, not Unity itself: only what src/ calls.
using System;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action _listeners;

            public void AddListener(Action call) => _listeners += call;
            public void Invoke() => _listeners?.Invoke();
        }

        /// <summary>A copied button gets a click event of its own.</summary>
        internal override Component Clone()
        {
            var copy = (Button)base.Clone();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger
    {
        public class Entry { }
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navmesh: each frame the engine moves the agent a fixed step straight toward its destination.</summary>
    public class NavMeshAgent : Component
    {
        public float speed = 0.1f;
        Vector3? _destination;

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            return true;
        }

        internal void Move()
        {
            if (_destination is not Vector3 target) return;
            var gap = target - transform.position;
            transform.position = gap.magnitude <= speed ? target : transform.position + gap.normalized * speed;
        }
    }
}
