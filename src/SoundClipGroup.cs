/*
 * Cycles through clips in turn; the first call returns clips[1] when there are two or more,
 * wrapping to clips[0] after the last.
 */
using UnityEngine;

[System.Serializable]
public class SoundClipGroup {
	public SoundClip[] clips;
	int track;

	public SoundClip getNextTrack(){
		track ++;
		if(clips.Length == track){
			track = 0;
		}
		return clips[track];
	}
}
