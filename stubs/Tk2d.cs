// Stand-in for 2D Toolkit (tk2d), the add-on that draws the game's text and sprites: not 2D Toolkit,
// only the members the scripts call. Nothing is drawn; a text mesh keeps the text it shows and a
// sprite the id of its sprite.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = string.Empty;

	/// <summary>
	/// The text the mesh shows: the one last committed.
	/// </summary>
	public string shownText { get; private set; }

	void Awake () {
		Commit ();
	}

	public void Commit () {
		shownText = text;
	}
}

/// <summary>
/// A sprite of a collection; here it has only its name (the art is a blank placeholder).
/// </summary>
public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSpriteCollectionData {
	public tk2dSpriteDefinition[] spriteDefinitions;
}

public class tk2dSprite : MonoBehaviour {
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public tk2dSpriteDefinition CurrentSprite { get { return Collection.spriteDefinitions [spriteId]; } }

	/// <summary>
	/// -1 when the collection has no sprite of that name.
	/// </summary>
	public int GetSpriteIdByName (string name) {
		return Array.FindIndex (Collection.spriteDefinitions, d => d.name == name);
	}
}
