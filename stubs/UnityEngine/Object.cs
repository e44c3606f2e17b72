// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool itsDestroyed;

        public virtual string name { get; set; }

        // False when null or destroyed, as the engine's own objects test.
        public static implicit operator bool(Object theObject)
        {
            return theObject is not null && !theObject.itsDestroyed;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object theObject)
        {
            Engine.itsDoomed.Add(theObject);
        }

        public static GameObject Instantiate(GameObject theOriginal, Transform theParent)
        {
            return Engine.Copy(theOriginal, theParent);
        }

        public static T[] FindObjectsOfType<T>(bool theInactiveToo) where T : Object
        {
            // Only components are searched, so a T of GameObject gives an empty array, unlike
            // Unity, which returns GameObjects.
            return Engine.itsComponents.OfType<T>()
                .Where(theItem => theInactiveToo || ((Component)(Object)theItem).gameObject.activeInHierarchy).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> itsComponents = new List<Component>();
        internal bool itsActiveSelf = true;

        public Transform transform { get; }

        public GameObject(string theName)
        {
            name = theName;
            Engine.itsObjects.Add(this);
            transform = (Transform)AddQuietly(typeof(Transform));
        }

        public bool activeSelf => itsActiveSelf;

        public bool activeInHierarchy => itsActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // A component of an inactive object wakes when its object is first activated.
        public void SetActive(bool theValue)
        {
            itsActiveSelf = theValue;
            if (theValue && !Engine.itsLoading)
            {
                Engine.Wake();
            }
        }

        public T GetComponent<T>()
        {
            return itsComponents.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type theType)
        {
            Component theComponent = AddQuietly(theType);
            if (!Engine.itsLoading)
            {
                Engine.Wake();
            }
            return theComponent;
        }

        internal Component AddQuietly(Type theType)
        {
            Component theComponent = (Component)Activator.CreateInstance(theType, true);
            theComponent.gameObject = this;
            itsComponents.Add(theComponent);
            Engine.itsComponents.Add(theComponent);
            return theComponent;
        }
    }

    public class Component : Object
    {
        internal bool isAwake;
        internal bool isStarted;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool theInactiveToo)
        {
            List<T> theResult = new List<T>();
            if (theInactiveToo || gameObject.activeInHierarchy)
            {
                theResult.AddRange(gameObject.itsComponents.OfType<T>());
                foreach (Transform theChild in transform.itsChildren)
                {
                    theResult.AddRange(theChild.GetComponentsInChildren<T>(theInactiveToo));
                }
            }
            return theResult.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs at once up to the first yield.
        public void StartCoroutine(IEnumerator theRoutine)
        {
            Engine.Step(new Engine.Routine { itsOwner = this, itsBody = theRoutine });
        }

        public void StartCoroutine(string theMethodName)
        {
            Engine.Step(new Engine.Routine { itsOwner = this, itsName = theMethodName, itsBody = (IEnumerator)Engine.Method(GetType(), theMethodName).Invoke(this, null) });
        }

        // Stops only the coroutines started by that name.
        public void StopCoroutine(string theMethodName)
        {
            Engine.itsRoutines.RemoveAll(theRoutine => theRoutine.itsOwner == this && theRoutine.itsName == theMethodName);
        }

        public void StopAllCoroutines()
        {
            Engine.itsRoutines.RemoveAll(theRoutine => theRoutine.itsOwner == this);
        }

        public static void print(object theMessage)
        {
            Console.WriteLine(theMessage);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> itsChildren = new List<Transform>();

        public Vector3 localPosition;

        public Transform parent { get; private set; }

        /// <summary>
        /// Parent positions are simply added, with no rotation or scale, unlike Unity's
        /// Transform.position.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

        public int childCount => itsChildren.Count;

        public Transform GetChild(int theIndex)
        {
            return itsChildren[theIndex];
        }

        /// <summary>
        /// localPosition is kept as is, unlike Unity's SetParent, which by default keeps the world
        /// position and changes localPosition.
        /// </summary>
        public void SetParent(Transform theParent)
        {
            parent?.itsChildren.Remove(this);
            parent = theParent;
            theParent?.itsChildren.Add(this);
        }

        // A name or a path such as "Fill Area/Fill"; inactive children are found too.
        public Transform Find(string thePath)
        {
            Transform theResult = this;
            foreach (string theName in thePath.Split('/'))
            {
                theResult = theResult?.itsChildren.FirstOrDefault(theChild => theChild.name == theName);
            }
            return theResult;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute
    {
    }
}
