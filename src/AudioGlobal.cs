/*
 * Keeps the music and sound switches in static fields, read once from IPrefsManage when the class
 * is first used; each setter updates its field and also writes the value back to prefs.
 */
using UnityEngine;

public static class AudioGlobal {

	private static bool _isPlayMusic = false;
	private static bool _isPlaySound = false;

	static AudioGlobal() {
		_isPlayMusic = ManageTemplate<IPrefsManage>.Instance.mIsMusic;
		_isPlaySound = ManageTemplate<IPrefsManage>.Instance.mIsSound;
	}

	public static bool IsPlayMusic {
		get {return _isPlayMusic;}
		set{
			_isPlayMusic = value;
			// 保存到本地
			ManageTemplate<IPrefsManage>.Instance.mIsMusic = value;
		}
	}

	public static bool IsPlaySound {
		get {return _isPlaySound;}
		set{
			_isPlaySound = value;
			// 保存到本地
			ManageTemplate<IPrefsManage>.Instance.mIsSound = value;
		}
	}
}
