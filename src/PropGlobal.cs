/*
 * Loads prop icons and prop prefabs once in the static constructor; the empty Init only triggers
 * that load.
 */
using UnityEngine;

public static class PropGlobal {

	public static Sprite[] sprites;
	public static GameObject[] props;

	static PropGlobal() {
		sprites = IResources.LoadSprite ("Props", "PropIcon_", 33);
		props = IResources.LoadGameObject ("Prefabs/Props/Props", "prop", BaseDatas.mMaximumProp);
	}

	public static void Init() {
	}
}
