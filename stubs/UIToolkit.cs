// Stand-in for the UI toolkit's label and sprite, which no registry serves: components that hold
// what they are given. Drawing them is a renderer's work and is not rebuilt.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}
