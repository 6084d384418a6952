/*
 * Holds static references to the game's canvases and the Animators of their panels, filled by a
 * single call to mAwake. The fields stay null until mAwake runs. Every lookup uses an exact object
 * name. GameObject.Find returns null for a missing name, so renaming a scene object makes mAwake
 * throw at that line.
 */
using UnityEngine;

public static class UIGlobal {
	public static Animator mGameCanvas;
	public static GameObject mMenuGameCanvas;
	public static GameObject mHelpCanvas;
	public static GameObject mGiftCanvas;
	public static GameObject mPropCanvas;

	// MenuGameCanvas //

	public static Animator mOptionPanel;
	public static Animator mScorePanel;
	public static Animator mPlayAdsPanel;
	public static Animator mCountdownBox;
	public static Animator mDoubleGoldsBox;
	public static Animator mAdsFailedBox;
	public static Animator mExitBox;

	public static Animator mGiftPanel;
	public static Animator mFreeGoldPanel;
	public static Animator mFreeHeroPanel;
	public static Animator mUnlockPropPanel;
	public static Animator mUnlockPropIcon;
	public static Animator mLoadingPanel;
	public static Animator mX2Icon;

	public static Animator mLockPanel;

	/// <summary>
	/// GameObject.Find only sees active objects, so each canvas must be active when this runs.
	/// </summary>
	public static void mAwake() {
		mGameCanvas = GameObject.Find ("GameCanvas").GetComponent<Animator> ();
		mMenuGameCanvas = GameObject.Find ("MenuGameCanvas");
		mHelpCanvas = GameObject.Find ("HelpCanvas");
		mGiftCanvas = GameObject.Find ("GiftCanvas");
		mPropCanvas = GameObject.Find ("PropCanvas");

		Transform _tMenuCanvas = GameObject.Find ("MenuGameCanvas").transform;

		// Each name is looked up under the menu canvas; a missing child gives null, and the
		// GetComponent call on it then throws.
		mOptionPanel = _tMenuCanvas.FindChild ("OptionPanel").GetComponent<Animator> ();
		mScorePanel = _tMenuCanvas.FindChild ("ScorePanel").GetComponent<Animator> ();
		mPlayAdsPanel = _tMenuCanvas.FindChild ("PlayAdsPanel").GetComponent<Animator> ();
		mCountdownBox = _tMenuCanvas.FindChild ("CountdownBox").GetComponent<Animator> ();
		mDoubleGoldsBox = _tMenuCanvas.FindChild ("DoubleGoldsBox").GetComponent<Animator> ();
		mAdsFailedBox = _tMenuCanvas.FindChild ("AdsFailedBox").GetComponent<Animator> ();
		mExitBox = _tMenuCanvas.FindChild ("ExitBox").GetComponent<Animator> ();
		// X2Icon is found under the menu canvas even though its field is declared with the gift
		// group.
		mX2Icon = _tMenuCanvas.FindChild ("X2Icon").GetComponent<Animator> ();

		Transform _tGiftCanvas = GameObject.Find ("GiftCanvas").transform;

		mGiftPanel = _tGiftCanvas.FindChild("GiftPanel").GetComponent<Animator>();
		mFreeGoldPanel = _tGiftCanvas.FindChild("FreeGoldPanel").GetComponent<Animator>();
		mFreeHeroPanel = _tGiftCanvas.FindChild("FreeHeroPanel").GetComponent<Animator>();
		mUnlockPropPanel = _tGiftCanvas.FindChild("UnlockPropPanel").GetComponent<Animator>();
		mUnlockPropIcon = _tGiftCanvas.FindChild("UnlockPropIcon").GetComponent<Animator>();
		mLoadingPanel = _tGiftCanvas.FindChild("LoadingPanel").GetComponent<Animator>();

		Transform _tPropCanvas = GameObject.Find ("PropCanvas").transform;
		// Only LockPanel is taken from the prop canvas.
		mLockPanel = _tPropCanvas.FindChild ("LockPanel").GetComponent<Animator> ();
	}
}
