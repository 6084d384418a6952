/*
 * Holds localized display data and prices for avatars and props: the current language, parallel
 * arrays of avatar names, prop names, prop effect lines (TOP), prop flavor lines (BOTTOM), prop
 * unlock prices, and Free coin amounts. Every array is null until mAwake runs. mAwake fills the
 * prices first, picks the language from the device's system language, then builds the text arrays
 * in that language, quoting prices inside the effect lines. IntToStr formats those prices with
 * thousands separators. Index i of each prop array describes the same prop, so all four prop
 * arrays must keep the same order.
 */
using UnityEngine;

//个人参数设置
public class BaseDatas : ManageTemplate<BaseDatas>
{
	/// <summary>
	/// These are the three values the language detection in mAwake can pick. CN and CNT both
	/// receive the same simplified-Chinese strings there, so only EN selects different text.
	/// </summary>
	public enum LANGUAGE
	{
		EN,			//英文
		CN,			//简体
		CNT,		//繁体
	}

	/// <summary>
	/// This is the expected length of mAvatarNameArray. Both language branches of mAwake supply
	/// exactly 32 names, so this count and those arrays have to change together.
	/// </summary>
	public const int mMaximumAvatar = 32;					//正常的数组元素个数;
	/// <summary>
	/// This is the expected length of each prop array: 32 prices, names, TOP lines and BOTTOM
	/// lines, where index i in every one of them refers to the same prop.
	/// </summary>
	public const int mMaximumProp = 32;						//正常的数组元素个数;
	/// <summary>
	/// It is assigned only inside mAwake, from Application.systemLanguage. Before mAwake runs it
	/// holds the enum default, EN.
	/// </summary>
	public LANGUAGE mCurrentLanguage;						//当前语言

	/// <summary>
	/// Holds 32 names in the detected language, and stays null until mAwake fills it.
	/// </summary>
	public string[] mAvatarNameArray;						//角色名称
	/// <summary>
	/// Display name of each prop, in the same index order as the price, TOP and BOTTOM arrays.
	/// </summary>
	public string[] mPropNameArray;									//道具名称
	/// <summary>
	/// One effect summary per prop, made of bracketed items separated by \n. Entries 4 to 31 end
	/// with an unlock item whose number comes from mPropPriceArray through IntToStr. The strings
	/// are built once in mAwake, so changing a price afterwards does not change this text.
	/// </summary>
	public string[] mPropLogArrayT;									//道具信息
	/// <summary>
	/// The second description per prop, marked BOTTOM in mAwake. It is plain text with no prices or
	/// other values filled in.
	/// </summary>
	public string[] mPropLogArrayB;									//道具信息
	/// <summary>
	/// Unlock cost per prop index. Indices 0 to 3 are 0, and their TOP lines carry no unlock item,
	/// while indices 4 to 31 rise from 100 to 800000. mAwake fills this array before any text array
	/// because the TOP lines read it by index; for example, mPropPriceArray[4] = 100 produces
	/// "[Unlock :100]".
	/// </summary>
	public int[] mPropPriceArray;									//道具价格
	/// <summary>
	/// Seven coin amounts, from 1000 to 30000, set the same way for every language.
	/// </summary>
	public int[] mFreeCoinArray;									//Free 可以兑换的金币列表

	/// <summary>
	/// Must run before any array or mCurrentLanguage is read. The order inside matters: prices,
	/// then Free amounts, then language detection, then the branch that builds the four text
	/// arrays. If the prices came after the text, indexing mPropPriceArray for the TOP lines would
	/// throw a NullReferenceException. Calling it again rebuilds every array and re-reads the
	/// system language.
	/// </summary>
	public void mAwake ()
	{
		//设置 商品价格
		mPropPriceArray = new  int[]{
			0,0,0,0,
			100,
			110,
			125,
			165,
			235,
			365,
			580,		
			930,		
			1450,
			2250,
			3350,
			5000,
			6800,
		 	9900,
			13500,
			18500,
		 	25000,
			32000,
			42000,
			55000,
			70000,
			88000,
		 	110000,
			136000,
			168000,
			215000,
			300000,
			800000};

		//============ 本地化 ================
		//金币兑换 FREE的数量
		mFreeCoinArray = new  int[]{1000,2000,5000,10000,20000,25000,30000};

		//判断当前语言
		if (Application.systemLanguage == SystemLanguage.Chinese
			|| Application.systemLanguage == SystemLanguage.ChineseSimplified
			|| Application.systemLanguage == SystemLanguage.ChineseTraditional) {

			// Any of the three Chinese system languages reaches this point. Only
			// ChineseTraditional yields CNT; Chinese and ChineseSimplified both yield CN.
			if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
				// CNT only affects mCurrentLanguage. The text branch below tests CN or CNT
				// together, so both get identical strings.
				mCurrentLanguage = LANGUAGE.CNT;
			} else {
				mCurrentLanguage = LANGUAGE.CN;
			}
		} else {
			// Every non-Chinese system language, for example Japanese or French, falls back to EN
			// and gets the English arrays.
			mCurrentLanguage = LANGUAGE.EN;
		}

		//中文
		if (mCurrentLanguage == LANGUAGE.CN || mCurrentLanguage == LANGUAGE.CNT) {
			//角色名称
			mAvatarNameArray = new string[] { 
				"安德烈",
				"惹惹",
				"鬼鬼",
				"海哥",
				"替代者",
				"木木",
				"绿头",
				"艾朗",
				"豆豆",
				"小白",
				"泰勒",
				"白兔",
				"索菲亚",
				"洛根",
				"迦勒",
				"艾米丽",
				"艾玛",
				"伊桑",
				"诺亚",
				"赖安",
				"汉娜",
				"迈克尔",
				"伊莎贝拉",
				"奥利",
				"麦迪逊",
				"阿比盖尔",
				"尼古拉斯",
				"艾娃",
				"莎拉",
				"小兰",
				"鼠哥",
				"扎卡里"
			};

			//道具名称
			mPropNameArray = new string[] { 
				"小金币",
				"生命锁",
				"存钱罐",
				"奶酪",
				"小青蛙",
				"气球",
				"玻璃罐",
				"小炸弹",
				"小球球",
				"红蘑菇",
				"毛毛球",
				"彩虹糖",
				"银奖杯",
				"棒棒糖",
				"金奖杯",
				"甜点",
				"灯泡",
				"蝙蝠帽",
				"大电池",
				"闪电",
				"小金币机",
				"飞行器",
				"大金币机",
				"蓝色专线",
				"彩蛋",
				"紫罗兰",
				"木乃盒",
				"大汉堡",
				"外星人",
				"催化剂",
				"飞碟",
				"终极武器"

			};
			
			//道具信息 TOP
			mPropLogArrayT = new string[]{
				"[金币奖励:+5]\n[分数奖励:+1]",
				
				"[生命值锁定:20秒]",
				
				"[金币奖励:+100]\n[分数奖励:+5]",
				
				"[增加血量:+30%]",
				
				
				
				"[金币奖励:+100]\n[分数奖励:+1]\n[解锁需要金币:" + IntToStr (mPropPriceArray [4]) + "]",
				
				"[增加获取范围:+200%]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [5]) + "]",
				
				"[金币奖励:+100]\n[分数奖励:+10]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [6]) + "]",
				
				"[减少身体:-10]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [7]) + "]",
				
				"[金币奖励:+200]\n[分数奖励:+10]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [8]) + "]",
				
				"[增加获取范围:+200%]\n[生命值锁定:20秒]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [9]) + "]",
				
				"[金币奖励:+400]\n[分数奖励:+16]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [10]) + "]",
				
				"[保护墙:持续30秒]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [11]) + "]",
				
				"[金币奖励:+400]\n[分数奖励:+1]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [12]) + "]",
				
				"[自动获取金币:持续40秒]\n[金币奖励:3X]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [13]) + "]",
				
				"[金币奖励:+800]\n[分数奖励:+1]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [14]) + "]",
				
				"[增加血量:+60%]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [15]) + "]",
				
				"[金币奖励:+800]\n[分数奖励:+5]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [16]) + "]",
				
				"[增加获取范围:+350%]\n[生命值锁定:20秒]\n[金币奖励:3X]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [17]) + "]",
				
				"[金币奖励:+1,600]\n[分数奖励:+8]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [18]) + "]",
				
				"[减少身体:-30]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [19]) + "]",
				
				"[金币奖励:+500~1,500]\n[分数奖励:+1]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [20]) + "]",
				
				"[增加获取范围:+400%]\n[生命值锁定:20秒]\n[金币奖励:5X]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [21]) + "]",
				
				"[金币奖励:+1,500~3,000]\n[分数奖励:+1]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [22]) + "]",
				
				"[保护墙:持续30秒]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [23]) + "]",
				
				"[金币奖励:+2,400]\n[分数奖励:+8]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [24]) + "]",
				
				"[自动获取金币:持续40秒]\n[金币奖励:5X]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [25]) + "]",
				
				"[金币奖励:+6,000]\n[分数奖励:+40]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [26]) + "]",
				
				"[增加血量:+100%]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [27]) + "]",
				
				"[金币奖励:+4,800]\n[分数奖励:+16]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [28]) + "]",
				
				"[增加获取范围:+400%]\n[生命值锁定:20秒]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [29]) + "]",
				
				"[金币奖励:+24,000]\n[分数奖励:+80]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [30]) + "]",
				
				"[减少身体:消除所有身体 - -! ]\n[移动速度:+1]\n[解锁需要金币 :" + IntToStr (mPropPriceArray [31]) + "]",
				
				
			};

			//道具信息 BOTTOM
			mPropLogArrayB = new string[]{

"从收集第一个小金币开始吧 !",																									//	小金币

"要注意倒计时哦 , 你只有20秒的时间自由活动 .",																				//	生命锁

"看来还是刷卡方便一些 ...",																									//	存钱罐 

"吃饱喝足后再去收集金币吧 !",																									//	奶酪




"这是个狡猾的小家伙 . 不过看起来它不是很聪明 ...",                                         	//	小青蛙

"置身事外的感觉还是不错的 . 只是有点缺氧 ~",                                                 //	气球

"你应该没有见过一群青蛙赛跑吧 ?",                                                          	//	玻璃罐

" \" 嘣 \" 的一声就变短了 ...",                                                              //	小炸弹



"看起来它没有那只青蛙狡猾 ! 但为什么它身上的金币越来越少 ?",                               //	小球球

"似曾相识的样子 , 似曾相识的效果 , 但完全不同的感觉 !",                                    //	红蘑菇

"它们是什么已经不重要了. 重要的是数量越多金币就越多 !",                                    //	毛毛球

"如果撞到它 , 说明你犯困了 ... 它会让你好好睡一觉的 .",                                     //	彩虹糖



"这个就算是一个鼓励奖吧 .",                                                                 //	银奖杯

"所有的金币都变成了棒棒糖 ....",                                                            //	棒棒糖

"不错的奖励 ! 加油 !",                                                                      //	金奖杯

"好吃的蛋糕 . 三大口就吃掉不算过分 !",                                                      //	甜点



"要注意它们身上的数字 . 不要打乱顺序哦 ~",                                                  //	灯泡

"这就是传说中的 \" 声波攻击 ! \" . 还有额外收获呢 !",                                      //	蝙蝠帽

"遵守规则总是会收集到更多的金币 ! 不是吗 ?!",                                             //	大电池

"在收集金币的道路上减轻一些负重可不是个坏事 .",                                           //	闪电





" \" 勤奋 \" 总是会有回报的, 但有时候也需要一点点运气 ~",                                   //	小金币机

"金币永远都不够用 , 让它们翻上几倍吧 !",                                                    //	飞行器

"虽然运气很重要 , 但也不要忘记 \" 一分耕耘,一分收获 \" 哦 !",                             //	大金币机

"勇往直前不是坏事 , 不过有时候转个弯也许风景更美哦 ~",                                      //	蓝色专线



"它不像一个蛋吗 ? 真的不像 ?? 好吧.至少收获颇丰 !",                                        //	彩蛋

"不用自己去收集金币也是一件很惬意的事情 !",                                                //	紫罗兰

"不要以为会有个木乃伊蹦出来 , 这可不是个恐怖游戏 .",                                       //	木乃盒

"玩了这么久应该饿了吧 ? 那就吃个饱吧 ! ",                                                   //	大汉堡



"不要小瞧这个绿色家伙 . 让它们交出金币可不是件容易的事 !",                                   //	外星人

"只要脸足够大就可以了 , 其他的都不重要 !",                                                  //	催化剂

"伙计 , 还是听天由命吧 ...",                                                               //	飞碟

"恭喜你坚持到了最后 ! 但是 ...不过 ...其实...现在才刚刚开始 ..."                         //	终极武器          
			};
		} else {
			//角色名称
			mAvatarNameArray = new string[] { 
				"Andrew",
				"Aiden",
				"Jack",
				"Dylan",
				"Jacob",					
				"Joshua",
				"Jaden",					
				"Connor",
				"Caden",
				"Kaitlyn",					
				"Tyler",
				"Matthew",
				"Sophia",
				"Logan",
				"Caleb",
				"Emily",
				"Emma",
				"Ethan",
				"Noah",
				"Ryan",
				"Hannah",
				"Michael",					
				"Isabella",					
				"Olivia",
				"Madison",
				"Abigail",					
				"Nicholas",
				"Ava",
				"Sarah",
				"Hailey",					
				"Alexande",					
				"Zachary"					

			};
			
			//道具名称
			mPropNameArray = new string[] { 
				"Gold",
				"SafeLock",
				"Piggybank",
				"Cheese",
				"Frog",
				"Balloon",
				"FrogJar",
				"Bomb",
				"Chuzzle",
				"Mushroom",
				"FluffyBall",
				"ColorSponge",
				"SilverCup",
				"Lollipop",
				"GoldenCup",
				"Mousse",
				"Bulb",
				"BatHat",
				"Battery",
				"Thunder",
				"Bandit",
				"Aerocraft",
				"Octopus",
				"BlueArrow",
				"Egg",
				"Violet",
				"Mummy",
				"Hamburger",
				"Alien",
				"Catalyzer",
				"UFO",
				"LaserGun"
			};
			
			//道具信息 TOP
			mPropLogArrayT = new string[]{
				"[Gold:+5]\n[Scores:+1]",
				
				"[Injury Free:Lasts for 20s]",
				
				"[Gold:+100]\n[Scores:+5]",
				
				"[HP:+30%]",
				
				
				
				"[Gold:+100]\n[Scores:+1]\n[Unlock :" + IntToStr (mPropPriceArray [4]) + "]",
				
				"[Range:+200%]\n[Unlock :" + IntToStr (mPropPriceArray [5]) + "]",
				
				"[Gold:+100]\n[Scores:+10]\n[Unlock :" + IntToStr (mPropPriceArray [6]) + "]",
				
				"[Body:-10]\n[Unlock :" + IntToStr (mPropPriceArray [7]) + "]",
				
				"[Gold:+200]\n[Scores:+10]\n[Unlock :" + IntToStr (mPropPriceArray [8]) + "]",
				
				"[Range:+200%]\n[Injury Free:Lasts for 20s]\n[Unlock :" + IntToStr (mPropPriceArray [9]) + "]",
				
				"[Gold:+400]\n[Scores:+16]\n[Unlock :" + IntToStr (mPropPriceArray [10]) + "]",
				
				"[Protective wall:Lasts for 30s]\n[Unlock :" + IntToStr (mPropPriceArray [11]) + "]",
				
				"[Gold:+400]\n[Scores:+1]\n[Unlock :" + IntToStr (mPropPriceArray [12]) + "]",
				
				"[Automatic:Lasts for 40s]\n[Gold:3X]\n[Unlock :" + IntToStr (mPropPriceArray [13]) + "]",
				
				"[Gold:+800]\n[Scores:+1]\n[Unlock :" + IntToStr (mPropPriceArray [14]) + "]",
				
				"[HP:+60%]\n[Unlock :" + IntToStr (mPropPriceArray [15]) + "]",
				
				"[Gold:+800]\n[Scores:+5]\n[Unlock :" + IntToStr (mPropPriceArray [16]) + "]",
				
				"[Range:+350%]\n[Injury Free:Lasts for 20s]\n[Gold:3X]\n[Unlock :" + IntToStr (mPropPriceArray [17]) + "]",
				
				"[Gold:+1,600]\n[Scores:+8]\n[Unlock :" + IntToStr (mPropPriceArray [18]) + "]",
				
				"[Body:-30]\n[Unlock :" + IntToStr (mPropPriceArray [19]) + "]",
				
				"[Gold:+500~1,500]\n[Scores:+1]\n[Unlock :" + IntToStr (mPropPriceArray [20]) + "]",
				
				"[Range:+400%]\n[Injury Free:Lasts for 20s]\n[Gold:5X]\n[Unlock :" + IntToStr (mPropPriceArray [21]) + "]",
				
				"[Gold:+1,500~3,000]\n[Scores:+1]\n[Unlock :" + IntToStr (mPropPriceArray [22]) + "]",
				
				"[Protective wall:Lasts for 30s]\n[Unlock :" + IntToStr (mPropPriceArray [23]) + "]",
				
				"[Gold:+2,400]\n[Scores:+8]\n[Unlock :" + IntToStr (mPropPriceArray [24]) + "]",
				
				"[Automatic:Lasts for 40s]\n[Gold:5X]\n[Unlock :" + IntToStr (mPropPriceArray [25]) + "]",
				
				"[Gold:+6,000]\n[Scores:+40]\n[Unlock :" + IntToStr (mPropPriceArray [26]) + "]",
				
				"[HP:+100%]\n[Unlock :" + IntToStr (mPropPriceArray [27]) + "]",
				
				"[Gold:+4,800]\n[Scores:+16]\n[Unlock :" + IntToStr (mPropPriceArray [28]) + "]",
				
				"[Range:+400%]\n[Injury Free:Lasts for 20s]\n[Unlock :" + IntToStr (mPropPriceArray [29]) + "]",
				
				"[Gold:+24,000]\n[Scores:+80]\n[Unlock :" + IntToStr (mPropPriceArray [30]) + "]",
				
				"[Body:-all]\n[Speed:+1]\n[Unlock :" + IntToStr (mPropPriceArray [31]) + "]",
				
				
			};
			
			//道具信息 BOTTOM
			mPropLogArrayB = new string[]{
				
				"Let's start from collecting the first gold coin!",																							//Gold
				
				"Pay attention to the countdown. You only have 20 seconds for free activity.",																//SafeLock

				"Seems like paying by card is more convenient...",																								//Piggybank

				"Feed yourself before collecting coins!",																										//Cheese
				
				
				
				
				"A tricky character, but looks not so smart…",                                       															//Frog
				
				"Keeping out of the affair is good. A bit out of breath though...",                                    										//Balloon

				"Bet you haven’t seen a race among a group of tortoise, right?",                                              													//FrogJar

				"Turning short with a\"Bang\"!",                                                              			//Bomb
				
				
				
				"Looks he’s not so tricky as that one but why his coins are dropping?",               														//Chuzzle

				"Deja vu but a totally different feeing!",			                                                    	//Mushroom

				"What matters now is that the more you get the coins increase. What they are is no longer important.",       //FluffyBall

				"Crashed into him? You are sleepy he knows and he would let you have a sweet dream…",                         //ColorSponge

				
				
				"Well, sort of an encouragement..",     																										//Silver cup

				"All the coins become lollypop…",                 																								//lollypop

				"Nice reward! Keep going!",                 																									//Golden cup

				"A yummy cake deserves being eaten up in three bites.",                 																		//mousse

				
				
				"Notice the numbers on them. Be careful don’t get messed up!",               																	//Bulb

				"The legendary SOUND ATTACK! Extra bonus!",        																							//BatHat
				
				"Sticking to the rules is always giving you extra coins, isn’t it?",                                       										//Battery
				
				"It’s wise to light the burdens on a coin collecting way.",
				
				
				
				
				"Every drop of sweat counts but some times you need some luck.",                                              										//Bandit

				"Always short of coins…let’s make them them increase for several times!",           																		//Aerocraft

				"Lucky is great! Don’t forget \"No pains, no gains\"!",                                        																//Octopus
				
				"Always srtaight forward…Try to make a turn?",
				
				
				
				"Doesn’t it look like an egg? Doesn’t it? Alright at least we’ve gained a lot.",                                               												//Egg

				"There's nothing better than watching coins coming by doing nothing!",                                             															//Violet

				"There wouldn’t be any mommy since this isn’t a horror game.",                                              													//Mummy

				"Hungry after playing for such a long time? Have a big meal!",
				
				
				
				"Don’t look down on this little green guy. It’s not easy to get coins from them!",                          																		//Alien

				"A big face is enough! Nothing else matters!",                                       																						//Catalyzer

				"Buddy, rely on God…",                                            																								//UFO

				"Congratulations on your persistence! But…actually…we just get started..."                        																		//LaserGun
				
			};
		}
	}

	/// <summary>
	/// Formats a number with a comma after every three digits counted from the right; mAwake uses
	/// it for the unlock prices in the TOP lines. It works on the decimal string and inserts commas
	/// from right to left, so each position computed from the original length stays valid. For
	/// example, 800000 becomes "800,000" and 1234567 becomes "1,234,567", while values of three
	/// digits or fewer, such as 930 or 0, come back unchanged.
	/// </summary>
	public string IntToStr (int num)
	{
		// These are the plain digits of num. The length below is taken from this string before any
		// comma is added.
		string str = num.ToString ();
		int len = str.Length;
		int x = 0;
		
		// A string of at most three characters needs no separator, so it skips the loop entirely.
		if (len > 3) {
			// Runs len / 3 times using integer division, one pass per possible group. A length of
			// 4 gives 1 pass, 6 gives 2, and 7 gives 2.
			for (int i = 1; i < len / 3 + 1; i++) {
				// This position is i*3 characters from the right end of the original digits. For
				// 1234567, i = 1 gives 4 and i = 2 gives 1.
				x = len - i * 3;
				// x reaches 0 on the last pass when len is a multiple of three, as with 800000 at
				// i = 2. A comma there would land before the first digit, so it is skipped.
				if (x > 0) {
					// Inserting at the larger x first leaves every character to its left in place,
					// so the next, smaller x still falls between the right digits: "1234567"
					// becomes "1234,567" and then "1,234,567".
					str = str.Insert (x, ",");
				}
			}
		}
		return str;
	}
}
