/*
 * The constructor loads every clip at once from Resources/Sounds, through one of two helpers.
 * Single clips are loaded by name. Numbered sets are loaded by a base name and a count, so each
 * array has exactly that many entries. Any clip that is not found stays null in its field or slot;
 * callers such as mAudio receive the null as it is.
 */
using UnityEngine;

namespace CALNELIA.Audio
{
	/// <summary>
	/// 音效数据; 全部从 Resources 的 Sounds 目录载入, 数组按编号命名 (Coin0, Coin1 ...)
	/// </summary>
	public class AudioDatas : ManageTemplate<AudioDatas>
	{
		public AudioClip PropDrop, PropDie, GiftGold, GiftAvatar, Paper, UpdateProp, WindowEdge, Croak,
			PaggyBank_collide, Bottle, ShootArrow, BigHead, PowerWave, LaserStart, LaserLoop,
			ButtonDown, OpenPanel, StartButton;

		public AudioClip[] Coin, Lock, CountDown, GiftPackage, Balloon, UFO, Music;

		public AudioDatas ()
		{
			PropDrop = Load ("PropDrop");
			PropDie = Load ("PropDie");
			GiftGold = Load ("GiftGold");
			GiftAvatar = Load ("GiftAvatar");
			Paper = Load ("Paper");
			UpdateProp = Load ("UpdateProp");
			WindowEdge = Load ("WindowEdge");
			Croak = Load ("Croak");
			PaggyBank_collide = Load ("PaggyBank_collide");
			Bottle = Load ("Bottle");
			ShootArrow = Load ("ShootArrow");
			BigHead = Load ("BigHead");
			PowerWave = Load ("PowerWave");
			LaserStart = Load ("LaserStart");
			LaserLoop = Load ("LaserLoop");
			ButtonDown = Load ("ButtonDown");
			OpenPanel = Load ("OpenPanel");
			StartButton = Load ("StartButton");

			Coin = Load ("Coin", 3);
			Lock = Load ("Lock", 3);
			CountDown = Load ("CountDown", 2);
			GiftPackage = Load ("GiftPackage", 3);
			Balloon = Load ("Balloon", 3);
			UFO = Load ("UFO", 3);
			// 背景音乐: 0 菜单, 1 游戏, 2 生命锁, 3 奖励, 4 结束
			Music = Load ("Music", 5);
		}

		private AudioClip Load (string name)
		{
			// Resources.Load returns null when no asset exists at the path, for example
			// "Sounds/PropDrop" when that file is absent.
			return Resources.Load<AudioClip> ("Sounds/" + name);
		}

		private AudioClip[] Load (string name, int count)
		{
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++) {
				// The index is appended to the base name. Load("Coin", 3) reads Coin0, Coin1 and
				// Coin2 into slots 0 to 2.
				clips [i] = Load (name + i);
			}
			return clips;
		}
	}
}
