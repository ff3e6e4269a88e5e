/*
 * When this component starts, it destroys the persistent LevelMusic object if one exists and logs
 * that it was found.
 */
using UnityEngine;

public class LevelMusicStop : MonoBehaviour {

	public LevelMusicStop ()
	{
	}

	void Start ()
	{
		LevelMusic levelMusic = (LevelMusic)FindObjectOfType (typeof(LevelMusic));

		if (levelMusic)
		{
			Destroy (levelMusic.gameObject);
			Debug.Log ("Levelmusic found");
		}
		else 
		{

		}

	
	}
	
}
