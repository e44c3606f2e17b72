// Stand-in for the Unity engine: the player loop that the host drives. Scene load and unload,
// Awake, Start, Update and OnDestroy, coroutines, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour itsOwner;
            internal string itsName;
            internal IEnumerator itsBody;
            internal int itsFrame;
            internal double itsWakeTime;
        }

        internal static readonly List<GameObject> itsObjects = new List<GameObject>();
        internal static readonly List<Component> itsComponents = new List<Component>();
        internal static readonly List<Object> itsDoomed = new List<Object>();
        internal static readonly List<Routine> itsRoutines = new List<Routine>();
        internal static bool itsLoading;
        static readonly Dictionary<(Type, string), MethodInfo> itsMethods = new Dictionary<(Type, string), MethodInfo>();
        static int itsFrame;
        static double itsTime;

        // Set by Application.Quit; the host's loop ends on it.
        public static bool quitRequested { get; internal set; }

        public static void SetPrefsPath(string thePath)
        {
            PlayerPrefs.itsPath = thePath;
            PlayerPrefs.itsValues = null;
        }

        public static void SetMouse(Vector3 thePosition, bool theHeld)
        {
            Input.mousePosition = thePosition;
            Input.itsHeld[0] = theHeld;
        }

        // The build makes every object and sets every field; then the active ones wake.
        public static void LoadScene(Action theBuild)
        {
            quitRequested = false;
            itsLoading = true;
            theBuild();
            itsLoading = false;
            Wake();
            Flush();
        }

        public static void UnloadScene()
        {
            itsDoomed.AddRange(itsObjects.Where(theObject => theObject.transform.parent == null));
            Flush();
            itsRoutines.Clear();
        }

        public static void RunFrame(float theDeltaTime)
        {
            ++itsFrame;
            itsTime += theDeltaTime;
            Time.time = (float)itsTime;
            Time.deltaTime = theDeltaTime;
            Input.NextFrame();
            foreach (AudioSource theSource in itsComponents.OfType<AudioSource>())
            {
                theSource.Advance(theDeltaTime);
            }
            foreach (Component theComponent in itsComponents.ToArray())
            {
                if (IsRunning(theComponent) && !theComponent.isStarted)
                {
                    theComponent.isStarted = true;
                    Call(theComponent, "Start");
                }
            }
            foreach (Component theComponent in itsComponents.ToArray())
            {
                if (IsRunning(theComponent) && theComponent.isStarted)
                {
                    // Only Update is called each frame; unlike Unity, this stub has no LateUpdate
                    // or FixedUpdate pass, so such methods never run here.
                    Call(theComponent, "Update");
                }
            }
            foreach (Routine theRoutine in itsRoutines.ToArray())
            {
                if (theRoutine.itsFrame < itsFrame && theRoutine.itsWakeTime <= itsTime && itsRoutines.Remove(theRoutine))
                {
                    Step(theRoutine);
                }
            }
            Flush();
        }

        static bool IsRunning(Component theComponent)
        {
            return theComponent is MonoBehaviour theBehaviour && theBehaviour.isAwake && theBehaviour.enabled
                && !theBehaviour.itsDestroyed && theBehaviour.gameObject.activeInHierarchy;
        }

        // Awake runs in creation order for each component of an active object, once.
        internal static void Wake()
        {
            foreach (Component theComponent in itsComponents.ToArray())
            {
                if (!theComponent.isAwake && !theComponent.itsDestroyed && theComponent.gameObject.activeInHierarchy)
                {
                    theComponent.isAwake = true;
                    // Only Awake is called; this stub never calls OnEnable or OnDisable, which
                    // Unity calls when a component or its object becomes enabled or disabled.
                    Call(theComponent, "Awake");
                }
            }
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds that much time.
        internal static void Step(Routine theRoutine)
        {
            if (!theRoutine.itsOwner.itsDestroyed && theRoutine.itsBody.MoveNext())
            {
                theRoutine.itsFrame = itsFrame;
                // Any yield other than WaitForSeconds, a nested IEnumerator included, waits just
                // one frame here, whereas Unity runs a yielded IEnumerator as a nested coroutine
                // and waits for it to finish.
                theRoutine.itsWakeTime = theRoutine.itsBody.Current is WaitForSeconds theWait ? itsTime + theWait.itsSeconds - 1e-6 : 0;
                itsRoutines.Add(theRoutine);
            }
        }

        internal static MethodInfo Method(Type theType, string theName)
        {
            if (!itsMethods.TryGetValue((theType, theName), out MethodInfo theMethod))
            {
                for (Type theLevel = theType; theMethod == null && theLevel != null; theLevel = theLevel.BaseType)
                {
                    theMethod = theLevel.GetMethod(theName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                itsMethods[(theType, theName)] = theMethod;
            }
            return theMethod;
        }

        static void Call(Component theComponent, string theName)
        {
            Method(theComponent.GetType(), theName)?.Invoke(theComponent, null);
        }

        static void Flush()
        {
            while (itsDoomed.Count > 0)
            {
                Object theObject = itsDoomed[0];
                itsDoomed.RemoveAt(0);
                if (theObject is GameObject theGameObject && !theGameObject.itsDestroyed)
                {
                    theGameObject.itsDestroyed = true;
                    itsDoomed.AddRange(theGameObject.transform.itsChildren.Select(theChild => theChild.gameObject));
                    itsDoomed.AddRange(theGameObject.itsComponents);
                    theGameObject.transform.SetParent(null);
                    itsObjects.Remove(theGameObject);
                }
                else if (theObject is Component theComponent && !theComponent.itsDestroyed)
                {
                    theComponent.itsDestroyed = true;
                    if (theComponent.isAwake)
                    {
                        // Unity calls OnDisable before OnDestroy on an enabled component; this
                        // stub calls only OnDestroy.
                        Call(theComponent, "OnDestroy");
                    }
                    theComponent.gameObject.itsComponents.Remove(theComponent);
                    itsComponents.Remove(theComponent);
                }
            }
        }

        // Copies the object, its children and their components with their field values; references
        // inside the copied tree point into the copy. Scripts keep only their serialized fields.
        internal static GameObject Copy(GameObject theOriginal, Transform theParent)
        {
            Dictionary<Object, Object> theMap = new Dictionary<Object, Object>();
            GameObject theCopy = CopyTree(theOriginal, theParent, theMap);
            foreach (KeyValuePair<Object, Object> thePair in theMap.Where(thePair => thePair.Key is Component && thePair.Key is not Transform))
            {
                for (Type theLevel = thePair.Key.GetType(); theLevel != typeof(Component); theLevel = theLevel.BaseType)
                {
                    foreach (FieldInfo theField in theLevel.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (theLevel.Assembly == typeof(Engine).Assembly || theField.IsPublic || theField.IsDefined(typeof(SerializeFieldAttribute)))
                        {
                            object theValue = theField.GetValue(thePair.Key);
                            theField.SetValue(thePair.Value, theValue is Object theTarget && theMap.TryGetValue(theTarget, out Object theMapped) ? theMapped : theValue);
                        }
                    }
                }
            }
            Wake();
            return theCopy;
        }

        static GameObject CopyTree(GameObject theSource, Transform theParent, Dictionary<Object, Object> theMap)
        {
            GameObject theCopy = new GameObject(theSource.name) { itsActiveSelf = theSource.itsActiveSelf };
            theCopy.transform.SetParent(theParent);
            theCopy.transform.localPosition = theSource.transform.localPosition;
            theMap[theSource] = theCopy;
            theMap[theSource.transform] = theCopy.transform;
            foreach (Component theComponent in theSource.itsComponents.Where(theComponent => theComponent is not Transform))
            {
                theMap[theComponent] = theCopy.AddQuietly(theComponent.GetType());
            }
            foreach (Transform theChild in theSource.transform.itsChildren.ToArray())
            {
                CopyTree(theChild.gameObject, theCopy.transform, theMap);
            }
            return theCopy;
        }
    }
}
