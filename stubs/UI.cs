// Stand-in for the Unity engine, which hosts this game and is not rebuilt here: its UI controls,
// events and pointer clicks.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>( T0 arg0 );


	public class UnityEvent
	{
		readonly List<UnityAction> itsListeners = new List<UnityAction>();

		public void AddListener( UnityAction call )
		{
			itsListeners.Add( call );
		}

		public void Invoke()
		{
			foreach ( UnityAction theCall in itsListeners ) {
				theCall();
			}
		}
	}


	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> itsListeners = new List<UnityAction<T0>>();

		public void AddListener( UnityAction<T0> call )
		{
			itsListeners.Add( call );
		}

		public void Invoke( T0 arg0 )
		{
			foreach ( UnityAction<T0> theCall in itsListeners ) {
				theCall( arg0 );
			}
		}
	}
}


namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick( PointerEventData eventData );
	}


	public class PointerEventData
	{
		public enum InputButton
		{
			Left,
			Right,
			Middle
		}

		public InputButton button;
	}
}


namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}


	public class Text : Behaviour
	{
		public string text { get; set; } = "";
	}


	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}


	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}


	// Takes a click only while interactable.
	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick { get; } = new UnityEvent();
		public SpriteState spriteState { get; set; }

		/// <summary>
		/// This stub acts whatever button eventData holds, unlike Unity's Button, which ignores
		/// clicks other than the left one.
		/// </summary>
		public void OnPointerClick( PointerEventData eventData )
		{
			if ( interactable ) {
				onClick.Invoke();
			}
		}
	}


	// Keeps one toggle of the group on.
	public class ToggleGroup : Behaviour
	{
		internal readonly List<Toggle> itsToggles = new List<Toggle>();
	}


	public class Toggle : Selectable, IPointerClickHandler
	{
		ToggleGroup itsGroup;
		bool itsIsOn;

		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

		public ToggleGroup group
		{
			get => itsGroup;
			// Null throws here, and a toggle moved to another group stays in the old one, unlike
			// Unity, whose setter accepts null and unregisters from the previous group.
			set {
				itsGroup = value;
				itsGroup.itsToggles.Add( this );
			}
		}

		// Turning one on turns the rest of its group off first.
		public bool isOn
		{
			get => itsIsOn;
			set {
				if ( itsIsOn == value ) {
					return;
				}
				itsIsOn = value;
				if ( value && itsGroup != null ) {
					foreach ( Toggle theOther in itsGroup.itsToggles ) {
						if ( theOther != this ) {
							theOther.isOn = false;
						}
					}
				}
				onValueChanged.Invoke( value );
			}
		}

		// A click on the group's toggle that is on leaves it on.
		public void OnPointerClick( PointerEventData eventData )
		{
			// Unlike Unity's Toggle, a click with other than the left button still switches it
			// here.
			if ( interactable && !( itsIsOn && itsGroup != null ) ) {
				isOn = !itsIsOn;
			}
		}
	}


	public class Slider : Selectable
	{
		float itsValue;

		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

		public float value
		{
			get => itsValue;
			set {
				float theOld = itsValue;
				SetValueWithoutNotify( value );
				if ( itsValue != theOld ) {
					onValueChanged.Invoke( itsValue );
				}
			}
		}

		public void SetValueWithoutNotify( float input )
		{
			itsValue = System.Math.Clamp( input, minValue, maxValue );
		}
	}
}
