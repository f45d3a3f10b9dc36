/*
 * Holds the game's sound clips and plays each one through the AudioSource that RequireComponent
 * keeps on this object. Other managers find the object by the name "SoundManager" and call one of
 * its Play methods.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class MySoundManager : MonoBehaviour {

	public AudioClip SoundClick, SoundStartClick, SoundDailyFreeCoin, SoundEndLevel, SoundCoinDrop, SoundEndStage, SoundEndCategory, SoundEndGame,
		 SoundSlide, SoundBlink;

	public void PlaySoundBlink()
	{
		// PlayOneShot lets clips overlap instead of cutting off one that is still playing.
		audio.PlayOneShot (SoundBlink);
	}

	public void PlaySoundSlide()
	{
		audio.PlayOneShot (SoundSlide);
	}

	public void PlaySoundClick()
	{
		audio.PlayOneShot (SoundClick);
	}

	public void PlaySoundStartClick()
	{
		audio.PlayOneShot (SoundStartClick);
	}

	public void PlaySoundDailyFreeCoin()
	{
		audio.PlayOneShot (SoundDailyFreeCoin);
	}

	public void PlaySoundEndLevel()
	{
		audio.PlayOneShot (SoundEndLevel);
	}

	public void PlaySoundCoinDrop()
	{
		audio.PlayOneShot (SoundCoinDrop);
	}

	public void PlaySoundEndStage()
	{
		audio.PlayOneShot (SoundEndStage);
	}

	public void PlaySoundEndCategory()
	{
		audio.PlayOneShot (SoundEndCategory);
	}

	public void PlaySoundEndGame()
	{
		audio.PlayOneShot (SoundEndGame);
	}

}
