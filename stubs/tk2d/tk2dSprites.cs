// Stand-in for the 2D Toolkit (tk2d) sprite add-on: sprites (colour, scale, sprite name), sliced
// and tiled sprites (dimensions, anchor), text meshes (text, colour), sprite collections, fonts,
// camera and sprite animator. They draw nothing; each needs a MeshRenderer, as in tk2d, whose
// enabled flag says whether it would be drawn.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	public tk2dSpriteCollectionData Collection;
	[SerializeField] string spriteName = "";
	[SerializeField] Color spriteColor = Color.white;
	[SerializeField] Vector3 spriteScale = Vector3.one;

	public Color color { get { return spriteColor; } set { spriteColor = value; } }
	public Vector3 scale { get { return spriteScale; } set { spriteScale = value; } }
	public string CurrentSpriteName { get { return spriteName; } }

	public void SetSprite(string newSpriteName) { spriteName = newSpriteName; }

	public void SetSprite(tk2dSpriteCollectionData newCollection, string newSpriteName)
	{
		Collection = newCollection;
		spriteName = newSpriteName;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
	public Anchor anchor = Anchor.MiddleCenter;
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
	public Anchor anchor = Anchor.MiddleCenter;
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string textValue = "";
	[SerializeField] Color textColor = Color.white;

	public string text { get { return textValue; } set { textValue = value; } }
	public Color color { get { return textColor; } set { textColor = value; } }
}

public class tk2dSpriteCollectionData : Object { }

public class tk2dFontData : Object { }

public class tk2dCamera : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField] bool playing;

	public bool Playing { get { return playing; } }
	public void Play() { playing = true; }
	public void Stop() { playing = false; }
}
