/*
 * Streams background music from a remote folder. EnableStream(true) downloads the playlist. Stream
 * then picks a random track different from the last one, and LoadMusic downloads it, plays it once
 * ready and schedules checkStream. checkStream calls Stream again when playback stops. Pause and
 * EnableStream(false) stop the polling and any running LoadMusic.
 */
using UnityEngine;
using System.Collections;
using System;

public class MusicStream : MonoBehaviour {

	public AudioSource MusicSource;
	private string music_url = "https://media-host.example/Music/";
	private string track_url = string.Empty;
	private Coroutine music_stream;	
	private char[] symbols = new char[]{';'};
    public GUIText TrackLabel;
	private string TrackName = string.Empty;
	private int LastTrack = -1;
	private bool musicLoaded;
	private string[] TrackList;

	public static MusicStream Instance;


	void Awake(){
		Instance = this;
		
	}

	void Start () {
	
	}

	public void EnableStream(bool value){
		if(value){
			music_stream = StartCoroutine(Load());
		} else {
			// Stopping by name works because Stream also starts LoadMusic by name.
			StopCoroutine("LoadMusic");
			CancelInvoke("checkStream");
		}
	}
 
	private void checkStream(){
		if(!MusicSource.isPlaying){
			// Polling is cancelled before Stream runs, so the next LoadMusic's InvokeRepeating
			// does not stack on the old one.
			CancelInvoke("checkStream");
			Stream();
		}
	}

	
	/// <summary>
	/// The playlist is a semicolon-separated list of file names relative to music_url; empty
	/// entries are dropped. A failed download loads nothing.
	/// </summary>
	IEnumerator Load(){
		WWW www = new WWW(music_url+"playlist.txt");
		yield return www;
		if(www.isDone && www.error == null){
			string track_list = www.text;
			TrackList = track_list.Split(symbols, StringSplitOptions.RemoveEmptyEntries);
			if(TrackList!=null){
				musicLoaded = true;
			}
		}
	}
     
	public void Stream(){
		// Calls made before the playlist loads are dropped.
		if(musicLoaded){
			CancelInvoke("Stream");
			int randomtrack = UnityEngine.Random.Range(0,TrackList.Length);
			// With a single track, the repeat check is skipped, because it could never find a
			// different index.
			if(TrackList.Length>1) {
				while(randomtrack == LastTrack){
					randomtrack = UnityEngine.Random.Range(0,TrackList.Length);
				}
			}
			LastTrack = randomtrack;
			string name = TrackList[randomtrack];
			// Trimming removes whitespace such as newlines around names; an entry that is only
			// whitespace starts no download.
			TrackName = name.Trim();
			if(TrackName.Length>0){
				track_url = music_url+TrackName;
				TrackLabel.text = "loading next track...";
				MusicSource.Stop();
				StartCoroutine("LoadMusic", track_url);
			}
		}
	}

	public void Pause(){
		MusicSource.Pause();
		CancelInvoke("checkStream");
		StopCoroutine("LoadMusic");
	}

    IEnumerator LoadMusic(string load_url) {
        WWW www = new WWW(load_url);
        yield return www;
        if (www.isDone) {
            TrackLabel.text = TrackName;
            MusicSource.Stop();
            // Requests a 2D clip in streaming mode.
            MusicSource.clip = www.GetAudioClip(false, true);
            // A failed download never becomes ready: it is not played, and checkStream moves on.
            while (www.error == null && !MusicSource.audio.clip.isReadyToPlay) {
                yield return new WaitForSeconds(1);
            }
            if (www.error == null)
                MusicSource.Play();
			// The first check comes after 30 s, then checks repeat every 2 s.
			InvokeRepeating("checkStream", 30, 2);
        }
    }
}
