/*
 * Keeps one persistent music player across scene loads. The first instance survives loading and
 * later copies destroy themselves, while a copy flagged StopMusic destroys both the existing
 * player and itself. On start it picks a clip from the Playlist enum and plays it unless
 * PauseMusicOnStart is set. After each later scene load it resumes playback if stopped, except for
 * the scene at build index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using BitStrap;

public class LevelMusic : MonoBehaviour {

	public enum Playlist
	{
		Casino,
		Warehouse,
		Appartment,
		Restaurant,
		Street,
		Hotel,
		Pangea,
		Market,
		Moth
	}
	
	public bool StopMusic;
	public bool PauseMusicOnStart;
	/// <summary>
	/// Static, so it outlives scene loads along with the object kept by DontDestroyOnLoad.
	/// </summary>
	static LevelMusic instance = null;

	public AudioSource _audioSource;

	[SerializeField]
	AudioClip _musicCasino;
	[SerializeField]
	AudioClip _musicWarehouse;
	[SerializeField]
	AudioClip _musicApartment;
	[SerializeField]
	AudioClip _musicRestaurant;
	[SerializeField]
	AudioClip _musicStreet;
	[SerializeField]
	AudioClip _musicHotel;
	[SerializeField]
	AudioClip _musicPangea;
	[SerializeField]
	AudioClip _musicMarket;
	[SerializeField]
	AudioClip _musicMoth;
	public Playlist MusicList;

	void Awake()
	{

		if (StopMusic)
		{
			if (instance != null)
			{
				Destroy(instance.gameObject);
			}

			Destroy(gameObject);
			return;
		}
		else
		{
			if (instance != null)
			{
				// Destroy is deferred to the end of the frame, so this duplicate still runs the
				// rest of Awake.
				Destroy(gameObject);
			}
			else
			{
				instance = this;
				DontDestroyOnLoad(gameObject);
			}
		}


		_audioSource = GetComponent<AudioSource>();
		
	}
	void Start()
	{	
			_audioSource = GetComponent<AudioSource>();
			_audioSource.volume = 1.0f;

			PlayMusic();
			if (!PauseMusicOnStart)
			{
				_audioSource.Play();
			}
	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnSceneLoaded(Scene arg0, LoadSceneMode arg1)
	{

		// Loading build index 2 leaves the music in its current state, whether playing, paused or
		// stopped.
		if (arg0.buildIndex == 2)
			return;

		if (!_audioSource.isPlaying)
		{
			_audioSource.Play();
		}
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void OnAllEnemiesDead()
	{
		_audioSource.FadeOut(1);
	}

	void PlayMusic()
	{
		// Each enum value maps to one serialized clip; an unassigned clip leaves the source's clip
		// null.
		switch (MusicList)
		{

			case Playlist.Casino:
				_audioSource.clip = _musicCasino;
				break;

			case Playlist.Warehouse:
				_audioSource.clip = _musicWarehouse;
				break;

			case Playlist.Appartment:
				_audioSource.clip = _musicApartment;
				break;

			case Playlist.Restaurant:
				_audioSource.clip = _musicRestaurant;
				break;

			case Playlist.Street:
				_audioSource.clip = _musicStreet;
				break;

			case Playlist.Hotel:
				_audioSource.clip = _musicHotel;
				break;

			case Playlist.Pangea:
				_audioSource.clip = _musicPangea;
				break;

			case Playlist.Market:
				_audioSource.clip = _musicMarket;
				break;

			case Playlist.Moth:
				_audioSource.clip = _musicMoth;
				break;
		}
	}
}
