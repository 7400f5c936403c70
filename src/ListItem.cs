/*
 * Forwards a row click, with its index, to heroScene if set, otherwise to artifactScene.
 */
using UnityEngine;

public class ListItem : MonoBehaviour
{
	[System.NonSerialized] public int index;
	[System.NonSerialized] public HeroScene heroScene;
	[System.NonSerialized] public ArtifactScene artifactScene;

	public void onClick ()
	{
		if(heroScene != null)
			heroScene.onItem(index);
		else if(artifactScene != null)
			artifactScene.onItem(index);
	}
}
