// Stand-in for the Unity engine, which hosts this game and is not rebuilt here: the player loop
// (Awake, Start, Update, coroutines), its clock and the event system's click delivery.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> itsObjects = new List<GameObject>();
		static readonly List<Coroutine> itsCoroutines = new List<Coroutine>();
		static double itsClock;
		static int itsFrame;

		// Every object made since the last Reset, in the order they were made.
		public static IReadOnlyList<GameObject> objects => itsObjects;

		// Set by Application.Quit: the host's run ends.
		public static bool hasQuit { get; internal set; }

		// Starts a new run: no objects, the clock at 0, default screen, volume and input.
		public static void Reset()
		{
			itsObjects.Clear();
			itsCoroutines.Clear();
			itsClock = 0;
			itsFrame = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			hasQuit = false;
			Input.mouseButton0 = false;
			Screen.SetSize( 1024, 768 );
			AudioListener.volume = 1f;
		}

		internal static void Register( GameObject theObject )
		{
			itsObjects.Add( theObject );
		}

		// Advances the clock by one frame's time and runs the frame: Start where it is due,
		// Update, then the coroutines that are ready to go on.
		public static void Step( float theDeltaTime )
		{
			itsFrame++;
			itsClock += theDeltaTime;
			Time.time = (float)itsClock;
			Time.deltaTime = theDeltaTime;
			var theScripts = new List<MonoBehaviour>();
			foreach ( GameObject theObject in itsObjects ) {
				theScripts.AddRange( theObject.GetComponents<MonoBehaviour>() );
			}
			foreach ( MonoBehaviour theScript in theScripts ) {
				if ( !theScript.isStarted && IsRunning( theScript ) ) {
					theScript.isStarted = true;
					Call( theScript, "Start" );
				}
			}
			foreach ( MonoBehaviour theScript in theScripts ) {
				if ( theScript.isStarted && IsRunning( theScript ) ) {
					Call( theScript, "Update" );
				}
			}
			foreach ( Coroutine theRoutine in itsCoroutines.ToArray() ) {
				if ( !theRoutine.isDone && theRoutine.lastFrame < itsFrame && IsReady( theRoutine ) ) {
					Resume( theRoutine );
				}
			}
			itsCoroutines.RemoveAll( theRoutine => theRoutine.isDone );
		}

		static bool IsRunning( MonoBehaviour theScript )
		{
			return theScript && theScript.isAwoken && theScript.enabled && theScript.gameObject.activeInHierarchy;
		}

		static void Call( MonoBehaviour theScript, string theName )
		{
			MethodInfo theMethod = theScript.GetType().GetMethod( theName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes );
			theMethod?.Invoke( theScript, null );
		}

		// Runs Awake once for every script under the object that is now active in the hierarchy.
		internal static void Awaken( GameObject theObject )
		{
			if ( !theObject.activeInHierarchy ) {
				return;
			}
			foreach ( MonoBehaviour theScript in theObject.GetComponentsInChildren<MonoBehaviour>() ) {
				if ( !theScript.isAwoken ) {
					theScript.isAwoken = true;
					Call( theScript, "Awake" );
				}
			}
		}

		internal static Coroutine StartCoroutine( MonoBehaviour theOwner, string theName, object theValue )
		{
			MethodInfo theMethod = theOwner.GetType().GetMethod( theName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			object[] theArgs = theMethod.GetParameters().Length == 0 ? null : new[] { theValue };
			var theRoutine = new Coroutine {
				owner = theOwner,
				name = theName,
				routine = (IEnumerator)theMethod.Invoke( theOwner, theArgs )
			};
			itsCoroutines.Add( theRoutine );
			Resume( theRoutine );
			return theRoutine;
		}

		// Stops the owner's coroutines started under the name, or all of them for null.
		internal static void StopCoroutines( Component theOwner, string theName )
		{
			foreach ( Coroutine theRoutine in itsCoroutines ) {
				if ( theRoutine.owner == theOwner && ( theName == null || theRoutine.name == theName ) ) {
					theRoutine.isDone = true;
				}
			}
		}

		static bool IsReady( Coroutine theRoutine )
		{
			if ( theRoutine.waitWhile != null ) {
				return !theRoutine.waitWhile();
			}
			return theRoutine.waitUntil - 1e-6 <= itsClock;
		}

		// Runs the coroutine up to its next yield; a WaitWhile that is already over goes on at once.
		static void Resume( Coroutine theRoutine )
		{
			theRoutine.lastFrame = itsFrame;
			while ( true ) {
				if ( !theRoutine.routine.MoveNext() || theRoutine.isDone ) {
					theRoutine.isDone = true;
					return;
				}
				object theYield = theRoutine.routine.Current;
				theRoutine.waitUntil = 0;
				theRoutine.waitWhile = null;
				if ( theYield is WaitForSeconds theSeconds ) {
					theRoutine.waitUntil = itsClock + theSeconds.seconds;
				}
				else if ( theYield is WaitWhile theWhile ) {
					if ( !theWhile.predicate() ) {
						continue;
					}
					theRoutine.waitWhile = theWhile.predicate;
				}
				return;
			}
		}

		// Delivers a pointer click to the object's handlers, as the event system does after its
		// raycast has found the object.
		public static void Click( GameObject theTarget, PointerEventData.InputButton theButton )
		{
			var theEvent = new PointerEventData { button = theButton };
			foreach ( IPointerClickHandler theHandler in theTarget.GetComponents<IPointerClickHandler>() ) {
				theHandler.OnPointerClick( theEvent );
			}
		}
	}


	public class Coroutine
	{
		internal Component owner;
		internal string name;
		internal IEnumerator routine;
		internal int lastFrame;
		internal bool isDone;
		internal double waitUntil;
		internal Func<bool> waitWhile;
	}


	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds = seconds;
		}
	}


	public class WaitWhile
	{
		internal readonly Func<bool> predicate;

		public WaitWhile( Func<bool> predicate )
		{
			this.predicate = predicate;
		}
	}


	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
}
