// Stand-in for the Unity engine, which hosts this game and is not rebuilt here: its maths and
// value types.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static int Clamp( int value, int min, int max )
		{
			// Math.Clamp throws ArgumentException when min is greater than max; Unity's
			// Mathf.Clamp does not throw and returns a bound instead.
			return Math.Clamp( value, min, max );
		}

		public static float Clamp01( float value )
		{
			return Math.Clamp( value, 0f, 1f );
		}

		public static int Max( int a, int b )
		{
			return Math.Max( a, b );
		}

		public static float Log( float f, float p )
		{
			return (float)Math.Log( f, p );
		}

		public static float Pow( float f, float p )
		{
			return (float)Math.Pow( f, p );
		}

		public static int RoundToInt( float f )
		{
			return (int)Math.Round( f );
		}

		public static int CeilToInt( float f )
		{
			return (int)Math.Ceiling( f );
		}
	}


	public static class Random
	{
		static readonly System.Random itsRandom = new System.Random();

		// The upper bound is excluded.
		public static int Range( int minInclusive, int maxExclusive )
		{
			return itsRandom.Next( minInclusive, maxExclusive );
		}
	}


	public struct Vector2
	{
		public float x, y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}
	}


	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z = 0f )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}
	}


	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}


	public struct Rect
	{
		public float x, y, width, height;

		public Rect( float x, float y, float width, float height )
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}


	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a = 1f )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color( 1f, 1f, 1f );
	}
}
