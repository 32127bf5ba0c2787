// A stand-in for the Unity engine, not the engine: GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfRaw = true;
        internal int sceneHandle;
        Transform ownTransform;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws a UnityException when the tag
        /// is set to a name that is not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            sceneHandle = SceneManager.activeHandle;
            Attach(rect ? new RectTransform() : new Transform());
            World.Register(this);
        }

        public Transform transform => ownTransform;

        public bool activeSelf => activeSelfRaw;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfRaw) return false;
                }
                return !destroyed;
            }
        }

        public Scene scene
        {
            get
            {
                Transform root = ownTransform;
                while (root.parent != null) root = root.parent;
                return new Scene(root.gameObject.sceneHandle);
            }
        }

        internal void SetScene(int handle)
        {
            sceneHandle = handle;
        }

        internal void Attach(Component component)
        {
            component.gameObjectRaw = this;
            if (component is Transform t)
            {
                if (ownTransform != null) components.Remove(ownTransform);
                ownTransform = t;
                components.Insert(0, t);
            }
            else
            {
                components.Add(component);
            }
            World.RegisterComponent(component);
        }

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            activeSelfRaw = value;
            World.Refresh(this);
        }

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(RectTransform)) return (T)(Component)ownTransform.ToRect();
            T component = (T)Activator.CreateInstance(typeof(T), true);
            if (component is MonoBehaviour) InitSerialized(component, 0);
            Attach(component);
            World.Refresh(this, false);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed) return found;
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found, true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found, false);
            return found.ToArray();
        }

        internal static void Collect<T>(GameObject go, List<T> found, bool first)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component component in go.components)
            {
                if (component is T match && !component.destroyed)
                {
                    found.Add(match);
                    if (first) return;
                }
            }
            foreach (Transform child in go.ownTransform.children)
            {
                Collect(child.gameObject, found, first);
                if (first && found.Count > 0) return;
            }
        }

        /// <summary>
        /// A tag that is not defined in the project gives null here, and FindGameObjectsWithTag
        /// below gives an empty array for it; Unity throws a UnityException from both for such a
        /// tag.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in World.objects)
            {
                if (go.tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in World.objects)
            {
                if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRaw;
        internal bool awoken;

        public GameObject gameObject => gameObjectRaw;

        public Transform transform => gameObjectRaw.transform;

        public override string name { get => gameObjectRaw.name; set => gameObjectRaw.name = value; }

        public string tag { get => gameObjectRaw.tag; set => gameObjectRaw.tag = value; }

        public T GetComponent<T>() => gameObjectRaw.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObjectRaw.GetComponentsInChildren<T>();

        public void GetComponentsInChildren<T>(List<T> results)
        {
            results.Clear();
            GameObject.Collect(gameObjectRaw, results, false);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledRaw = true;
        internal bool live;

        public bool enabled
        {
            get => enabledRaw;
            set
            {
                if (enabledRaw == value) return;
                enabledRaw = value;
                World.Refresh(gameObjectRaw, false);
            }
        }

        internal bool isLive => live && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return World.StartCoroutine(this, routine);
        }
    }
}
