/*
 * Wraps PlayerPrefs. Every property reads or writes its key from Name on each access, with no
 * cached copy. Booleans are stored as 1 or 0. mAwake writes default user data while the login
 * counter is zero or below, so a fresh install starts with music and sound on and four props
 * counted. Hero ownership lives in one int key that is handed to IBit together with a hero index.
 */
using UnityEngine;

public class IPrefsManage : ManageTemplate<IPrefsManage> {

	/// <summary>
	/// Key strings in PlayerPrefs; the hero and prop purchase constants are named differently from
	/// their stored text, and changing the text, not the name, would point at different saved data.
	/// </summary>
	public class Name {
		public const string Score = "Score";
		public const string Best = "Best";
		public const string Gold = "Gold";
		public const string UnlockPropGold = "UnlockPropGold";
		public const string RoleID = "RoleID";
		public const string LoginNum = "LoginNum";
		public const string HeroPurchaseData = "RoleBuyData";
		public const string PropPurchaseData = "PropBuyData";
		public const string EffectiveNum = "EffectiveNum";
		public const string IsPermanent2X = "IsPermanent2X";
		public const string IsHerosUnlocked = "IsHerosUnlocked";
		public const string IsPropsUnlocked = "IsPropsUnlocked";
		public const string IsMusic = "IsMusic";
		public const string IsSound = "IsSound";
		public const string CtrlMode = "CtrlMode";
	}

	/// <summary>
	/// Upper bound on hero indexes, matching the 32 bits of the int that holds them.
	/// </summary>
	private const int _maximumRole = 32;
	private const int _maximumProp = 32;

	public int mLoginNum {
		get{ return PlayerPrefs.GetInt (Name.LoginNum); }
		set{ PlayerPrefs.SetInt (Name.LoginNum, value); }
	}

	public int mEffectiveNum {
		get{ return PlayerPrefs.GetInt (Name.EffectiveNum); }
		set{ PlayerPrefs.SetInt (Name.EffectiveNum, value); }
	}

	public bool mIsPermanent2X {
		// Only a stored 1 reads as true; a missing key gives 0 and therefore false.
		get {if (PlayerPrefs.GetInt (Name.IsPermanent2X) == 1) return true; return false;}
		set {if(value)PlayerPrefs.SetInt (Name.IsPermanent2X, 1); else PlayerPrefs.SetInt (Name.IsPermanent2X, 0);}
	}

	public bool mIsAllHerosUnlocked {
		get {if (PlayerPrefs.GetInt (Name.IsHerosUnlocked) == 1) return true; return false;}
		set {if(value)PlayerPrefs.SetInt (Name.IsHerosUnlocked, 1); else PlayerPrefs.SetInt (Name.IsHerosUnlocked, 0);}
	}

	public bool mIsAllPropsUnlocked {
		get {if (PlayerPrefs.GetInt (Name.IsPropsUnlocked) == 1) return true; return false;}
		set {if(value)PlayerPrefs.SetInt (Name.IsPropsUnlocked, 1); else PlayerPrefs.SetInt (Name.IsPropsUnlocked, 0);}
	}

	public int mScore {
		get{return PlayerPrefs.GetInt (Name.Score);}
		set{PlayerPrefs.SetInt(Name.Score, value);}
	}

	public int mBest {
		get{return PlayerPrefs.GetInt (Name.Best);}
		set{PlayerPrefs.SetInt(Name.Best, value);}
	}

	public int mGold {
		get{return PlayerPrefs.GetInt (Name.Gold);}
		set{PlayerPrefs.SetInt(Name.Gold, value);}
	}

	public int mCurrentHero {
		get{return PlayerPrefs.GetInt (Name.RoleID);}
		set{PlayerPrefs.SetInt(Name.RoleID, value);}
	}

	public int mPropUnlockData {
		get{return PlayerPrefs.GetInt (Name.PropPurchaseData);}
		set{PlayerPrefs.SetInt(Name.PropPurchaseData, value);}
	}

	public int mPropUnlockGold {
		get{return PlayerPrefs.GetInt (Name.UnlockPropGold);}
		set{PlayerPrefs.SetInt(Name.UnlockPropGold, value);}
	}

	public bool mIsMusic {
		get{if (PlayerPrefs.GetInt (Name.IsMusic) == 1) return true; return false;}
		set{if(value)PlayerPrefs.SetInt (Name.IsMusic, 1); else PlayerPrefs.SetInt (Name.IsMusic, 0);}
	}

	public bool mIsSound {
		get{if (PlayerPrefs.GetInt (Name.IsSound) == 1) return true; return false;}
		set{if(value)PlayerPrefs.SetInt (Name.IsSound, 1); else PlayerPrefs.SetInt (Name.IsSound, 0);}
	}

	private int _heroUnlockData {
		get{return PlayerPrefs.GetInt (Name.HeroPurchaseData);}
		set{PlayerPrefs.SetInt(Name.HeroPurchaseData, value);}
	}

	public int mCtrlMode {
		get{ return PlayerPrefs.GetInt(Name.CtrlMode);}
		set{ PlayerPrefs.SetInt (Name.CtrlMode, value);}
	}

	public void mAwake () {
		Debug.Log ("mLoginNum   :    " + mLoginNum);
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch gets defaults; because
		// mFirstInitUserData itself writes 0, this repeats on every mAwake until SetLoginCounter
		// raises the count.
		if (mLoginNum <= 0) {
			Debug.Log ("------------------------>");
			mFirstInitUserData ();
		}
	}

	public void SetLoginCounter() {
		mLoginNum++;
	}

	private void mFirstInitUserData() {
		mIsPermanent2X = false;
		mIsAllHerosUnlocked = false;
		mIsAllPropsUnlocked = false;
		mLoginNum = 0;
		mCurrentHero = 0;
		mScore = 0;
		mBest = 0; 
		mGold = 0;
		mEffectiveNum = 0;
		// Hero purchase data starts as the int 1, so only its lowest bit is set.
		_heroUnlockData = 1;
		// Count of unlocked props; the first four cost nothing and start unlocked.
		mPropUnlockData = 4;
		mIsMusic = mIsSound = true;
		mCtrlMode = 0;
	}

	public bool mGetHeroPurchaseData(int index) {
		// Indexes of 32 or more return false before prefs are read.
		if (index >= _maximumRole)
			return false;
		return IBit.GetBoolFromInt (PlayerPrefs.GetInt (Name.HeroPurchaseData), index);
	}

	public bool[] mGetHeroAllPurchaseData() {
		// Asks IBit to expand the stored int into _maximumRole (32) entries.
		return IBit.IntegerToBoolArray (PlayerPrefs.GetInt (Name.HeroPurchaseData), _maximumRole);
	}

	public void mSetHeroPurchaseData(int index, bool isTrue) {
		// The current stored int is read and passed to IBit.SetInt with the index, and the result
		// replaces the whole key.
		PlayerPrefs.SetInt (Name.HeroPurchaseData, IBit.SetInt (PlayerPrefs.GetInt (Name.HeroPurchaseData), index, isTrue));
	}

	public void mSetHeroPurchaseData(bool[] barray) {
		PlayerPrefs.SetInt (Name.HeroPurchaseData, IBit.BoolArrayToInteger (barray));
	}

	public void mSetHero_AllUnlock() {
		// Passes 1 and _maximumRole with true to IBit.SetInt on the current value, then stores the
		// result over the key.
		PlayerPrefs.SetInt (Name.HeroPurchaseData, IBit.SetInt (PlayerPrefs.GetInt (Name.HeroPurchaseData), 1, _maximumRole, true));
	}
}
