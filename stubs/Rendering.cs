// Stand-in for the Unity engine, which hosts this game and is not rebuilt here: textures,
// sprites and what shows them. Nothing is drawn; each part keeps what it would show.
namespace UnityEngine
{
	public enum SpriteMeshType
	{
		FullRect
	}


	// Blank: the art is a placeholder, and nothing reads its pixels or its size.
	public class Texture2D : Object
	{
		public Texture2D( int width, int height )
		{
		}
	}


	public class Sprite : Object
	{
		public Rect rect { get; private set; }

		public static Sprite Create( Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border = default )
		{
			return new Sprite { rect = rect };
		}
	}


	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}


	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}


	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset( string text )
		{
			this.text = text;
		}
	}
}
