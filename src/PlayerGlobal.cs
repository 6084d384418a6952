/*
 * Loads the current hero ID and requests 32 head and 32 body sprites once, in the static
 * constructor; calling the empty Init only forces that load.
 */
using UnityEngine;

public static class PlayerGlobal {

	private const int _maximum = 32;
	public static int mRoleID = 0;
	public static Sprite[] spriteHeads;
	public static Sprite[] spriteBodys;

	static PlayerGlobal() {
		mRoleID = ManageTemplate<IPrefsManage>.Instance.mCurrentHero;
		spriteHeads = IResources.LoadSprite ("Hero", "head", _maximum);
		spriteBodys = IResources.LoadSprite ("Hero", "body", _maximum);
	}

	public static void Init() {
	}
}
