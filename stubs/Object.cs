// Stand-in for the Unity engine, which hosts this game and is not rebuilt here: objects,
// components and the scene hierarchy, with only the members the game and its example call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool isDestroyed;

		public virtual string name { get; set; }

		// A destroyed object tests false, as a missing one does.
		public static implicit operator bool( Object theObject )
		{
			return theObject != null && !theObject.isDestroyed;
		}

		// Clones the whole hierarchy; references inside it point at the clone's own parts. The
		// parts stay inactive while they are built, so the clone wakes only once it is complete.
		public static GameObject Instantiate( GameObject theOriginal, Transform theParent = null )
		{
			var theMap = new Dictionary<Object, Object>();
			GameObject theClone = CloneTree( theOriginal, theParent, theMap );
			theClone.name = theOriginal.name + "(Clone)";
			foreach ( var thePair in theMap ) {
				if ( thePair.Key is Component theComponent && !( theComponent is Transform ) ) {
					( (Component)thePair.Value ).CopyFrom( theComponent, theMap );
				}
			}
			Host.Awaken( theClone );
			return theClone;
		}

		static GameObject CloneTree( GameObject theOriginal, Transform theParent, Dictionary<Object, Object> theMap )
		{
			var theClone = new GameObject( theOriginal.name ) { activeSelf = false };
			theClone.transform.parent = theParent;
			theClone.transform.localPosition = theOriginal.transform.localPosition;
			theMap[theOriginal] = theClone;
			theMap[theOriginal.transform] = theClone.transform;
			foreach ( Component theComponent in theOriginal.itsComponents ) {
				if ( !( theComponent is Transform ) ) {
					var theCopy = (Component)Activator.CreateInstance( theComponent.GetType(), true );
					theClone.Attach( theCopy );
					theMap[theComponent] = theCopy;
				}
			}
			foreach ( Transform theChild in theOriginal.transform.itsChildren ) {
				CloneTree( theChild.gameObject, theClone.transform, theMap );
			}
			theClone.activeSelf = theOriginal.activeSelf;
			return theClone;
		}

		public static void Destroy( Component theComponent )
		{
			// This stub destroys at once: the component leaves the object's list right away and
			// its coroutines stop. Unity's Destroy takes any Object and waits until after the
			// current Update loop.
			theComponent.isDestroyed = true;
			theComponent.gameObject.itsComponents.Remove( theComponent );
			Host.StopCoroutines( theComponent, null );
		}
	}


	[AttributeUsage( AttributeTargets.Field )]
	public class SerializeField : Attribute
	{
	}


	public class GameObject : Object
	{
		internal readonly List<Component> itsComponents = new List<Component>();

		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

		public GameObject( string theName )
		{
			name = theName;
			transform = new Transform();
			Attach( transform );
			Host.Register( this );
		}

		internal void Attach( Component theComponent )
		{
			theComponent.gameObject = this;
			itsComponents.Add( theComponent );
		}

		public void SetActive( bool theValue )
		{
			activeSelf = theValue;
			// Activation here runs only Awake; Unity also calls OnEnable on the scripts that
			// become active.
			Host.Awaken( this );
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var theComponent = new T();
			Attach( theComponent );
			Host.Awaken( this );
			return theComponent;
		}

		public T GetComponent<T>()
		{
			foreach ( Component theComponent in itsComponents ) {
				if ( theComponent is T theResult ) {
					return theResult;
				}
			}
			return default;
		}

		public T[] GetComponents<T>()
		{
			var theResult = new List<T>();
			foreach ( Component theComponent in itsComponents ) {
				if ( theComponent is T theFound ) {
					theResult.Add( theFound );
				}
			}
			return theResult.ToArray();
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			var theResult = new List<T>();
			Collect( this, includeInactive, theResult );
			return theResult.ToArray();
		}

		static void Collect<T>( GameObject theObject, bool includeInactive, List<T> theResult )
		{
			if ( !includeInactive && !theObject.activeInHierarchy ) {
				return;
			}
			theResult.AddRange( theObject.GetComponents<T>() );
			foreach ( Transform theChild in theObject.transform.itsChildren ) {
				Collect( theChild.gameObject, includeInactive, theResult );
			}
		}
	}


	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			return gameObject.GetComponentsInChildren<T>( includeInactive );
		}

		// Built-in components keep their whole state; a script keeps its public and
		// [SerializeField] fields only.
		internal void CopyFrom( Component theOriginal, Dictionary<Object, Object> theMap )
		{
			for ( Type theType = GetType(); theType != typeof( Component ); theType = theType.BaseType ) {
				if ( theType == typeof( MonoBehaviour ) ) {
					continue;
				}
				bool isScript = typeof( MonoBehaviour ).IsAssignableFrom( theType );
				foreach ( FieldInfo theField in theType.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if ( isScript && !theField.IsPublic && theField.GetCustomAttribute<SerializeField>() == null ) {
						continue;
					}
					object theValue = theField.GetValue( theOriginal );
					if ( theValue is Object theObject && theMap.TryGetValue( theObject, out Object theCopy ) ) {
						theValue = theCopy;
					}
					theField.SetValue( this, theValue );
				}
			}
		}
	}


	public class Transform : Component
	{
		Transform itsParent;
		internal readonly List<Transform> itsChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public int childCount => itsChildren.Count;

		public Transform parent
		{
			get => itsParent;
			set {
				itsParent?.itsChildren.Remove( this );
				// The local position is left as it was. Unity's parent setter keeps the world
				// position and changes localPosition to do so.
				itsParent = value;
				itsParent?.itsChildren.Add( this );
				Host.Awaken( gameObject );
			}
		}

		public Transform GetChild( int theIndex )
		{
			return itsChildren[theIndex];
		}

		// Finds a child by name, or a descendant by a path such as "a/b"; inactive ones too.
		public Transform Find( string thePath )
		{
			Transform theResult = this;
			foreach ( string theName in thePath.Split( '/' ) ) {
				theResult = theResult.itsChildren.Find( theChild => theChild.name == theName );
				if ( theResult == null ) {
					break;
				}
			}
			return theResult;
		}

		public void Translate( float x, float y, float z )
		{
			localPosition += new Vector3( x, y, z );
		}
	}


	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}


	public class MonoBehaviour : Behaviour
	{
		internal bool isAwoken;
		internal bool isStarted;

		public Coroutine StartCoroutine( string methodName, object value = null )
		{
			return Host.StartCoroutine( this, methodName, value );
		}

		public void StopCoroutine( string methodName )
		{
			Host.StopCoroutines( this, methodName );
		}

		public static void print( object message )
		{
			Debug.Log( message );
		}
	}
}
