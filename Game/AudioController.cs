using UnityEngine;
//音效控制：每个声道一个 AudioSource，按 AudioType 播放 clips 里对应的声音
public class AudioController : MonoInstance<AudioController>
{
	public AudioClip[] clips;
	public AudioSource[] channels;

	public void play(AudioType type)
	{
		play(type,0);
	}

	public void play(AudioType type,int channel)
	{
		// Music and the engine loop keep their own channels so a button sound does not cut them.
		if(type == AudioType.Game_BG)
			channel = 1;
		else if(type == AudioType.Engine)
			channel = 2;
		AudioSource source = channels[channel];
		source.clip = clips[(int)type];
		source.loop = channel > 0;
		source.Play();
	}
}
