// Stand-in for Unity (UnityEngine): audio clips and sources (no sound card: playing is timed with Time.time and logged).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip(float length) { this.length = length; }
		/// <summary>Seconds.</summary>
		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		bool playing;
		float playedAt;

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			playedAt = Time.time;
			Debug.Log("Audio: play " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying) Debug.Log("Audio: stop " + clip.name);
			playing = false;
		}

		/// <summary>From Play until Stop, or until the clip has played through when not looping.</summary>
		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - playedAt < clip.length); }
		}
	}
}
