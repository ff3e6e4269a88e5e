using UnityEngine;

public class LevelMusicStop : MonoBehaviour {

	public LevelMusicStop ()
	{
	}

	void Start ()
	{
		// Removes the persistent music player if one exists, and does nothing otherwise.
		LevelMusic _levelMusic = (LevelMusic)FindObjectOfType (typeof(LevelMusic));

		if (_levelMusic)
		{
			Destroy (_levelMusic.gameObject);
			Debug.Log ("Levelmusic found");
		}
		else 
		{

		}

	
	}
	
}
