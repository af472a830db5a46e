// Stand-in for the maker's utility library, events part (EduUtils.Events): mouse events from the
// engine's OnMouse* messages, collision and trigger events, and keyboard events.
using System;
using System.Collections.Generic;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EduUtils.Events
{
    public enum MouseEventType
    {
        DOWN, MouseDown = DOWN, MOUSE_DOWN = DOWN, PRESSED, UP, CLICK, ENTER, OVER = ENTER, EXIT
    }

    // Lives in the current scene: a new scene starts with hover events off.
    public class MouseEventProccessor
    {
        static MouseEventProccessor instance;
        int scene;
        public bool captureMouseMouveEvents { get; set; }

        public static MouseEventProccessor Instance
        {
            get
            {
                if (instance == null || instance.scene != SceneManager.loads)
                    instance = new MouseEventProccessor { scene = SceneManager.loads };
                return instance;
            }
        }
    }

    // A tap raises DOWN, UP and CLICK; ENTER and EXIT only while hover events are captured.
    public class MouseEventSystem : MonoBehaviour
    {
        public event Action<GameObject, MouseEventType> MouseEvent;

        internal virtual void Raise(MouseEventType type) { MouseEvent?.Invoke(gameObject, type); }

        void OnMouseDown() { Raise(MouseEventType.DOWN); }
        void OnMouseUp() { Raise(MouseEventType.UP); }
        void OnMouseUpAsButton() { Raise(MouseEventType.CLICK); }
        void OnMouseEnter() { if (MouseEventProccessor.Instance.captureMouseMouveEvents) Raise(MouseEventType.ENTER); }
        void OnMouseExit() { if (MouseEventProccessor.Instance.captureMouseMouveEvents) Raise(MouseEventType.EXIT); }
    }

    // Passes the ObjectSequence on its object instead of the object.
    public class SequenceMouseEvent : MouseEventSystem
    {
        public new event Action<ObjectSequence, MouseEventType> MouseEvent;

        internal override void Raise(MouseEventType type)
        {
            base.Raise(type);
            MouseEvent?.Invoke(GetComponent<ObjectSequence>(), type);
        }
    }

    public class ColliderEventSystem : MonoBehaviour
    {
        public event Action<ColliderEventSystem, Collider2D> ColliderEntered;
        public event Action<ColliderEventSystem, Collider2D> TriggerEntered;

        void OnCollisionEnter2D(Collider2D other) { ColliderEntered?.Invoke(this, other); }
        void OnTriggerEnter2D(Collider2D other) { TriggerEntered?.Invoke(this, other); }
    }

    public enum KeyboardEventType { PRESSED }

    // One per scene; a mapped key is reported as the key it maps onto.
    public class KeyboardEventSystem : MonoBehaviour
    {
        static KeyboardEventSystem instance;
        readonly Dictionary<KeyCode, KeyCode> keys = new Dictionary<KeyCode, KeyCode>();
        public event Action<KeyboardEventType, KeyCode> KeyBoardEvent;

        public static KeyboardEventSystem getInstance()
        {
            if (instance == null)
                instance = new GameObject("KeyboardEventSystem") { hidden = true }.AddComponent<KeyboardEventSystem>();
            return instance;
        }

        public void addKey(KeyCode key) { keys[key] = key; }
        public void addMap(KeyCode from, KeyCode to) { keys[from] = to; }

        void Update()
        {
            foreach (var key in keys)
                if (Input.GetKeyDown(key.Key))
                    KeyBoardEvent?.Invoke(KeyboardEventType.PRESSED, key.Value);
        }
    }
}
