/*
 * Wraps one AudioSource that is added to a given object, and checks the global sound switch on
 * every play request.
 */
using UnityEngine;

namespace CALNELIA.Audio
{
	/// <summary>
	/// 挂在物体上的一个音源; 音效关闭时 (AudioGlobal.IsPlaySound) 不播放
	/// </summary>
	public class mAudio
	{
		private AudioSource _source;

		public mAudio (GameObject ob, bool loop, AudioClip clip, bool isPlay = false)
		{
			// Every mAudio adds its own AudioSource, so several wrappers on one object have
			// separate sources that can sound at the same time.
			_source = ob.AddComponent<AudioSource> ();
			_source.clip = clip;
			_source.loop = loop;
			_source.playOnAwake = false;

			if (isPlay) {
				Play ();
			}
		}

		public void Play ()
		{
			// When sound is off the request is dropped. Stop, SetVolume and IsPlay still act on
			// the source.
			if (AudioGlobal.IsPlaySound) {
				_source.Play ();
			}
		}

		public void Stop ()
		{
			_source.Stop ();
		}

		public void SetVolume (float volume)
		{
			_source.volume = volume;
		}

		public bool IsPlay ()
		{
			return _source.isPlaying;
		}
	}
}
