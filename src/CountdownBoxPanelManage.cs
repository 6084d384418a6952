/*
 * Holds two countdown sounds built in Start from the audio data. Play picks one by index, so it
 * needs Start to have run and accepts only 0 or 1.
 */
using UnityEngine;

public class CountdownBoxPanelManage : ControllerSingleton<CountdownBoxPanelManage>
{
    private CALNELIA.Audio.AudioDatas _data;
    private CALNELIA.Audio.mAudio[] _audios;

	private void Start()
    {
        _data = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        _audios = new CALNELIA.Audio.mAudio[] {
            new CALNELIA.Audio.mAudio(gameObject, false, _data.CountDown[0]),
            new CALNELIA.Audio.mAudio(gameObject, false, _data.CountDown[1]),
        };
    }

    public void Play(int id = 0)
    {
        _audios[id].Play();
    }
}
