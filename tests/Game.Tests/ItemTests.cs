/*
 * Checks what each board item does when the snake's head reaches it, and how the generator spawns
 * its queue of upcoming items. Most tests start from Round, which stops the generator and clears
 * its list, so only items placed by Ahead are in play; Ahead adds each item to mCurrentPropList as
 * a spawn would be. ParkTheSnake and NextSpawn are internal, so other test classes can watch the
 * generator without the head picking anything up.
 */
using System.Collections.Generic;
using System.Linq;
using CALNELIA.Common;
using UnityEngine;
using Xunit;

public class ItemTests
{
    static PropGenerator Generator => ManageTemplate<PropGenerator>.Instance;
    static List<Transform> Snake => ManageTemplate<PlayerManage>.Instance.mSnakeList;
    static IPrefsManage Prefs => ManageTemplate<IPrefsManage>.Instance;

    /// <summary>A round whose generator is stopped, so that only the test's items are on the board.</summary>
    static void Round()
    {
        Play.Start();
        Play.StartRound();
        Generator.mPause = true;
        // Spawns already in the list are destroyed and the list is emptied. The extra frame lets
        // Unity finish the destruction, which it defers to the end of a frame.
        foreach (GameObject ob in Generator.mCurrentPropList) Object.Destroy(ob);
        Generator.mCurrentPropList.Clear();
        Play.Frames(1);
    }

    /// <summary>An item of the generator's, put down a little ahead of the head.</summary>
    static GameObject Ahead(int id, float distance = 1.5f)
    {
        // The id is padded to two digits, so 7 loads prop07 and 30 loads prop30.
        var prefab = Resources.Load<GameObject>("Prefabs/Props/Props/prop" + id.ToString("00"));
        GameObject item = Object.Instantiate(prefab, Snake[0].position + Vector3.right * distance, Quaternion.identity);
        Generator.mCurrentPropList.Add(item);
        return item;
    }

    /// <summary>How many active objects have this name (renames them to count them).</summary>
    static int AllNamed(string name)
    {
        int n = 0;
        // Each match is renamed so the next Find returns a different object. The count ends when
        // none is left, and the matched objects keep the name "counted" afterwards.
        while (Engine.Find(name, false) is GameObject go) { go.name = "counted"; n++; }
        return n;
    }

    /// <summary>Stops the snake in a corner where nothing is spawned.</summary>
    internal static void ParkTheSnake()
    {
        ManageTemplate<PlayerManage>.Instance.mPause = true;
        Snake[0].position = new Vector3(8, 8, 0);
    }

    /// <summary>Waits for the generator's next spawn to land, takes it off the board and returns its picture's name.</summary>
    internal static string NextSpawn()
    {
        // The first entry to appear is the emitter that carries the item. Each wait gives up after
        // 200 frames.
        for (int i = 0; i < 200 && Generator.mCurrentPropList.Count == 0; i++) Play.Frames(1);
        GameObject emitter = Generator.mCurrentPropList[0];
        string sprite = emitter.GetComponent<SpriteRenderer>().sprite.name;
        for (int i = 0; i < 200 && Generator.mCurrentPropList.Contains(emitter); i++) Play.Frames(1);
        // Once the emitter has left the list, the landed item is at index 0. Removing and
        // destroying it keeps the board empty, so this item does not hold back the next spawn.
        GameObject item = Generator.mCurrentPropList[0];
        Generator.RemovePropList(item);
        Object.Destroy(item);
        // Returns the last two characters of the emitter's sprite name, so a name ending in 01
        // gives "01".
        return sprite.Substring(sprite.Length - 2);
    }

    static string[] Icons()
    {
        Transform icons = Play.Find("PropIcons").transform;
        var all = new List<Transform>();
        for (int i = 0; i < icons.childCount; i++) all.Add(icons.GetChild(i).GetChild(0));
        // Each icon's sprite sits on the first child of a PropIcons child. Sorting by x lists the
        // queue from left to right, and Substring(9) drops the first nine characters of each name,
        // leaving the part compared with ids such as "00".
        return all.OrderBy(t => t.position.x).Select(t => t.GetComponent<SpriteRenderer>().sprite.name.Substring(9)).ToArray();
    }

    [Fact]
    public void TheQueueSpawnsCoinCoinItemWithARandomSlotShiftsItsIconsAndWaitsForTheBoard()
    {
        Play.Start();
        Play.Run("frames 15", "call MenuCanvas/LoginPanel Btn_PlayGame", "frames 63", "call MenuGameCanvas/PlayAdsPanel Btn_PlayGame", "frames 45");
        Assert.Equal(new[] { "00", "00", "01", "00", "00" }, Icons());
        Assert.Empty(Generator.mCurrentPropList);
        Play.Frames(5);
        ParkTheSnake();

        var spawned = new List<string> { NextSpawn() };
        // After one spawn, the leftmost icon is gone, the others move left, and a new id, 02,
        // appears on the right.
        Assert.Equal(new[] { "00", "01", "00", "00", "02" }, Icons());
        for (int i = 0; i < 6; i++) spawned.Add(NextSpawn());
        // The seven spawns are the five first icons in order, followed by the ids that entered on
        // the right.
        Assert.Equal(new[] { "00", "00", "01", "00", "00", "02", "00" }, spawned);
        Assert.Equal(new[] { "00", "03", "00", "00", "32" }, Icons());

        // An item on the board holds back the next one.
        Play.Frames(60);
        // The snake is parked, so nothing picks this item up, and it stays the only entry through
        // the next 100 frames.
        GameObject onBoard = Generator.mCurrentPropList[0];
        Play.Frames(100);
        Assert.Single(Generator.mCurrentPropList);
        Assert.Equal(onBoard, Generator.mCurrentPropList[0]);
    }

    /// <summary>Runs frames until the condition holds, at most the given number.</summary>
    static void Until(System.Func<bool> done, int most)
    {
        // Stops as soon as done holds. The assertion after the loop turns a timeout into a
        // failure.
        for (int i = 0; i < most && !done(); i++) Play.Frames(1);
        Assert.True(done());
    }

    [Fact]
    public void ACoinPaysGoldAndScoreGrowsTheBodyPopsItsScoreAndLeavesTheBoardAndABombShortensIt()
    {
        Round();
        GameObject coin = Ahead(0);
        Play.Frames(25);
        Assert.Equal("5", Play.Text("GameCanvas/SceneUI/Money"));
        Assert.Equal("1", Play.Text("GameCanvas/SceneUI/Score"));
        Assert.Equal(5, Prefs.mGold);
        // A round starts with four segments, so the coin makes five.
        Assert.Equal(5, Snake.Count);
        Assert.Equal("+5", Play.Text("PopupScore(Clone)"));
        Assert.Equal(coin.transform.position, Play.Find("PopupScore(Clone)").transform.position);
        Assert.Empty(Generator.mCurrentPropList);
        // The coin leaves the list and loses its collider at once, but it is destroyed only within
        // the next 60 frames. The == null check uses Unity's test for destroyed objects.
        Assert.Null(coin.GetComponent<CircleCollider2D>());
        Play.Frames(60);
        Assert.Null(Engine.Find("PopupScore(Clone)", true));
        Assert.True(coin == null);

        // The bomb takes ten segments, then its clip plays the explosion, which removes it.
        GameObject bomb = Ahead(7);
        Play.Frames(25);
        // Starting from five segments, the loss leaves only the head.
        Assert.Single(Snake);
        Assert.Equal("state", bomb.GetComponent<Animator>().currentState);
        Play.Frames(50);
        Assert.Equal("Do", bomb.GetComponent<Animator>().currentState);
        Play.Frames(50);
        Assert.True(bomb == null);
    }

    [Fact]
    public void TheSafeLockCountsDownItsHpLockOnceASecondAndASecondLockPaysTheBonus()
    {
        Round();
        Ahead(1);
        Play.Frames(25);
        var head = ControllerSingleton<PlayerHeadCollider>.Instance;
        Assert.Equal("Open", Play.State("PropCanvas/LockPanel"));
        Assert.False(head.mIsCheck);
        head.mHit();
        // While the lock panel is open, the head's mIsCheck is off, and a direct mHit leaves HP at
        // 1.
        Assert.Equal(1f, ManageTemplate<PlayerState>.Instance.mHP);

        Ahead(1);
        Play.Frames(25);
        // The second lock pays 1000 gold, shown with a thousands separator, while the score stays
        // at 1.
        Assert.Equal("1,000", Play.Text("GameCanvas/SceneUI/Money"));
        Assert.Equal("1", Play.Text("GameCanvas/SceneUI/Score"));
        Assert.Equal("+1000", Play.Text("PopupScore(Clone)"));

        ParkTheSnake();
        Until(() => Play.Text("PropCanvas/LockPanel/Text") == "10", 600);
        // The fill is half at 10, so this lock counts from 20, as the mushroom's lock does.
        Assert.Equal(0.5f, Play.Get<UnityEngine.UI.Image>("PropCanvas/LockPanel/Fill").fillAmount);
        Play.Frames(49);
        Assert.Equal("10", Play.Text("PropCanvas/LockPanel/Text"));
        // 49 frames plus 451 makes 500 frames after the count first showed 10; ten steps of 50
        // frames bring it to 0.
        Play.Frames(10 * 50 + 1 - 50);
        Assert.Equal("0", Play.Text("PropCanvas/LockPanel/Text"));
        Assert.Equal("Open", Play.State("PropCanvas/LockPanel"));
        Play.Frames(50);
        // The panel stays open for 50 frames at 0, then closes and turns the head's checks back
        // on.
        Assert.Equal("Close", Play.State("PropCanvas/LockPanel"));
        Assert.True(head.mIsCheck);
        Assert.True(ControllerSingleton<CountdownPanel>.Instance.mGetEnd());
        Play.Frames(100);
        Assert.Null(Engine.Find("prop01(Clone)", true));
    }

    [Fact]
    public void TheMushroomAfterASafeLockHasEndedStartsItsOwnLockAndTheSnakeMovesOn()
    {
        Round();
        Ahead(1);
        Play.Frames(25);
        ParkTheSnake();
        // The first lock must have ended before the mushroom is taken. After that, the head goes
        // back to the origin and moves again.
        Until(() => ControllerSingleton<CountdownPanel>.Instance.mGetEnd(), 1100);
        Snake[0].position = Vector3.zero;
        ManageTemplate<PlayerManage>.Instance.mPause = false;

        Ahead(9);
        Play.Frames(25);
        Assert.Equal("Open", Play.State("PropCanvas/LockPanel"));
        Assert.Equal("20", Play.Text("PropCanvas/LockPanel/Text"));
        Assert.Equal(1f, Play.Get<UnityEngine.UI.Image>("PropCanvas/LockPanel/Fill").fillAmount);
        Assert.False(ControllerSingleton<PlayerHeadCollider>.Instance.mIsCheck);
        Play.Frames(40);
        Transform picture = Snake[0].GetChild(0);
        // During the lock the head's picture is scaled to 4, and the head keeps moving.
        Assert.Equal(4f, picture.localScale.x);
        Vector3 at = Snake[0].position;
        Play.Frames(5);
        Assert.True(Snake[0].position.x > at.x);

        ParkTheSnake();
        Until(() => Play.State("PropCanvas/LockPanel") == "Close", 1100);
        Play.Frames(20);
        // After the panel closes, the picture shrinks: it is still above 1.5 after 20 frames and
        // back at 1 after 40.
        Assert.True(picture.localScale.x > 1.5f);
        Play.Frames(20);
        Assert.Equal(1f, picture.localScale.x);
        Assert.True(ControllerSingleton<PlayerHeadCollider>.Instance.mIsCheck);
    }

    [Fact]
    public void ThePiggyBankCheeseFrogAndFrogJar()
    {
        Round();
        var player = ManageTemplate<PlayerManage>.Instance;
        GameObject bank = Ahead(2);
        Play.Frames(8);
        // The snake is held after 8 frames. The bank still plays die and leaves the list, and 80
        // frames later it is gone, leaving five coins.
        player.mPause = true;
        Play.Frames(100);
        Assert.Equal("die", bank.GetComponent<Animator>().currentState);
        Assert.DoesNotContain(bank, Generator.mCurrentPropList);
        Play.Frames(80);
        Assert.True(bank == null);
        Assert.Equal(5, AllNamed("prop00(Clone)"));

        // The cheese heals 0.1 a hit, the Mousse 0.2, three hits each, from 0.25.
        foreach (var (id, hp) in new[] {(3, 0.55f), (15, 0.85f)})
        {
            Round();
            ManageTemplate<PlayerManage>.Instance.mPause = true;
            // Three hits from 1 bring HP to 0.25. The 30 frames after each hit cover the time in
            // which a further hit is ignored.
            for (int i = 0; i < 3; i++)
            {
                ControllerSingleton<PlayerHeadCollider>.Instance.mHit();
                Play.Frames(30);
            }
            Assert.Equal(0.25f, ManageTemplate<PlayerState>.Instance.mHP, 3);
            GameObject cheese = Ahead(id, 0.7f);
            Play.Frames(110);
            Assert.Equal(hp, ManageTemplate<PlayerState>.Instance.mHP, 3);
            Assert.True(cheese == null);
        }

        Round();
        GameObject frog = Ahead(4, 6);
        Vector3 at = frog.transform.position;
        Play.Frames(130);
        // In 130 frames the frog moves exactly 2 units from where it was put.
        Assert.Equal(2f, Vector3.Distance(at, frog.transform.position), 3);
        ManageTemplate<PlayerManage>.Instance.mPause = true;
        Snake[0].position = frog.transform.position;
        Play.Frames(2);
        // Touching the frog with the paused head pays 100 gold within two frames, and the frog is
        // gone 50 frames later.
        Assert.Equal(100, Prefs.mGold);
        Play.Frames(50);
        Assert.True(frog == null);

        Round();
        Ahead(6);
        Play.Frames(25);
        // The jar sends out ten emitters, which AllNamed renames. 45 frames later a frog, prop04,
        // has landed at y = -11.
        Assert.Equal(10, AllNamed("PropParaCurve(Clone)"));
        Play.Frames(45);
        GameObject landed = Engine.Find("prop04(Clone)", true);
        Assert.Equal(-11f, landed.transform.position.y, 3);
    }

    [Fact]
    public void AnItemThatLandsOnTheHeadActsAsWhenTheHeadRunsIntoIt()
    {
        Round();
        ParkTheSnake();
        // The emitter is given prop05 and the parked head's position. Once the emitter has
        // destroyed itself, the head carries a Balloon child, just as when the head runs into
        // prop05.
        GameObject emitter = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Props/PropParaCurve"));
        emitter.GetComponent<PropEmitter>().mStart(Resources.Load<GameObject>("Prefabs/Props/Props/prop05"), null,
            Vector3.zero, Snake[0].position, Dir.Up, 5.5f, 1.5f);
        Until(() => emitter == null, 200);
        Play.Frames(2);
        Assert.NotNull(Snake[0].Find("Balloon(Clone)"));
    }

    [Fact]
    public void TheBalloonUfoAndLaserGun()
    {
        Round();
        Ahead(5);
        Play.Frames(25);
        // The balloon turns off the head's trigger collider, its second child. Even so, a coin put
        // 1.1 ahead of the paused head still pays 5 gold.
        Transform trigger = Snake[0].GetChild(1);
        Assert.False(trigger.GetComponent<CircleCollider2D>().enabled);
        Assert.NotNull(Snake[0].Find("Balloon(Clone)"));
        ManageTemplate<PlayerManage>.Instance.mPause = true;
        Ahead(0, 1.1f);
        Play.Frames(2);
        Assert.Equal(5, Prefs.mGold);
        Play.Frames(1000);
        // 1000 frames later the trigger is back on and the balloon is playing die; it is removed
        // within 60 more frames.
        Assert.True(trigger.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal("die", Snake[0].Find("Balloon(Clone)").GetComponent<Animator>().currentState);
        Play.Frames(60);
        Assert.Null(Snake[0].Find("Balloon(Clone)"));

        // A mushroom pops it, and the head can pick items up again.
        Round();
        Ahead(5);
        Play.Frames(25);
        ParkTheSnake();
        Ahead(9, 1.1f);
        Play.Frames(2);
        Assert.Equal("die", Snake[0].Find("Balloon(Clone)").GetComponent<Animator>().currentState);
        // The mushroom at 1.1 sets the balloon to die and turns the trigger back on within two
        // frames.
        Assert.True(Snake[0].GetChild(1).GetComponent<CircleCollider2D>().enabled);

        Round();
        GameObject ufo = Ahead(30);
        Play.Frames(25);
        ParkTheSnake();
        Assert.Equal("start", ufo.GetComponent<Animator>().currentState);
        Vector3 from = ufo.transform.position;
        Until(() => ufo.GetComponent<Animator>().currentState == "halo", 2000);
        // The UFO moves between its start and halo states. 26 frames into halo, a coin stands at
        // its position, and the UFO is still in the list.
        Assert.NotEqual(from, ufo.transform.position);
        Play.Frames(26);
        Assert.Equal(ufo.transform.position, Engine.Find("prop00(Clone)", true).transform.position);
        Assert.Contains(ufo, Generator.mCurrentPropList);
        Until(() => ufo.GetComponent<Animator>().currentState == "end", 10000);
        // The UFO leaves the list when it reaches end and is destroyed 51 frames later, having
        // dropped five coins in all.
        Assert.DoesNotContain(ufo, Generator.mCurrentPropList);
        Play.Frames(51);
        Assert.True(ufo == null);
        Assert.Equal(5, AllNamed("prop00(Clone)"));

        Round();
        ManageTemplate<PlayerManage>.Instance.mAddBody(8);
        Ahead(31);
        Play.Frames(25);
        // Eight added segments make 12, and taking the laser gun does not change the count.
        Assert.Equal(12, Snake.Count);
        Play.Frames(20);
        Assert.True(Engine.Find("LaserGun(Clone)/Line", true).activeSelf);
        Play.Frames(50);
        // Once the line has fired, the body is back at four, so the shot removed the eight added
        // segments.
        Assert.Equal(4, Snake.Count);
        Assert.False(Engine.Find("LaserGun(Clone)/Line", true).activeSelf);
    }
}
