/*
 * Starts the game and checks the menu scenes' animated decorations frame by frame: a blinking eye,
 * a pulsing button, a turning sun, a shaking button, the avatar arrows and swipe sound, a fading
 * shop list and the number spinner on one prop. Each check reads a transform or component found by
 * scene path after a counted number of frames, so the expected values depend on those exact frame
 * counts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DecorationTests
{
    [Fact]
    public void BlinkingBreathingRotationSwayShakeArrowsFadesAndTheNumberSpinner()
    {
        Play.Start();
        Transform eye = Play.Find("MenuCanvas/LoginPanel/Eye").transform;
        float least = 1;
        // The lowest vertical scale seen over 400 frames must reach 0 to three decimals, and the
        // eye must be back at 1 at the end.
        for (int i = 0; i < 400; i++) { Play.Frames(1); least = Mathf.Min(least, eye.localScale.y); }
        Assert.Equal(0f, least, 3);
        Assert.Equal(1f, eye.localScale.y);

        Transform button = Play.Find("MenuCanvas/LoginPanel/PlayButton").transform;
        Transform sun = Play.Find("MenuCanvas/LoginPanel/Sun").transform;
        Transform sub = Play.Find("MenuCanvas/LoginPanel/Cloud/Sub").transform;
        Transform facebook = Play.Find("MenuCanvas/LoginPanel/FacebookButton").transform;
        float angle = sun.rotation.eulerAngles.z, breath = button.localScale.x;
        Play.Frames(25);
        Assert.InRange(button.localScale.x, 1f, 1.1f);
        Assert.NotEqual(breath, button.localScale.x);
        // The sun turns one degree a frame. From a start of 350 it ends at (350 + 25) % 360 = 15,
        // which matches the 0 to 360 range that eulerAngles uses.
        Assert.Equal((angle + 25) % 360, sun.rotation.eulerAngles.z, 2);
        sun.rotation = Quaternion.Euler(30, 0, 0);
        Play.Frames(5);
        Assert.Equal(30f, sun.rotation.eulerAngles.x, 2);
        Assert.NotEqual(Quaternion.identity, sub.rotation);
        bool shook = false, restored = false;
        for (int i = 0; i < 150; i++)
        {
            Play.Frames(1);
            // restored is set only when x is back at 0 after a shake, so both a move and a return
            // must fall within the 150 frames.
            if (facebook.position.x != 0) shook = true;
            else if (shook) restored = true;
        }
        Assert.True(shook && restored);

        Play.Run("call MenuCanvas/LoginPanel Btn_avatar", "frames 2");
        Assert.Equal(1f, Play.Get<Image>("MenuAvatarCanvas/Arrows/ArrowL").color.a);
        Assert.Equal(0f, Play.Get<Image>("MenuAvatarCanvas/Arrows/ArrowR").color.a);
        Play.Run("pointer MenuAvatarCanvas down 100 100", "frames 1", "pointer MenuAvatarCanvas up 300 100", "frames 1");
        Assert.True(Play.Get<AudioSource>("__AvatarScriptManagerment__").isPlaying);

        Play.Run("call MenuAvatarCanvas/AvatarPanel Btn_LoadLevel 1", "frames 12", "call MenuCanvas/LoginPanel Btn_shopCart", "frames 2");
        // The expected alphas are 1 - 25/45 ≈ 0.444 for Item0 and 1 - 5/45 ≈ 0.889 for Item2.
        Assert.Equal(1 - 25f / 45, Play.Get<CanvasGroup>("PurchaseCanvas/PurchasePanel/List/Item0").alpha, 3);
        Assert.Equal(1 - 5f / 45, Play.Get<CanvasGroup>("PurchaseCanvas/PurchasePanel/List/Item2").alpha, 3);

        var machine = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Props/Props/prop20")).GetComponent<z_number>();
        Assert.InRange(machine._goldNum, 500, 1500);
        Assert.False(machine._numRenderers[0].enabled);
        Play.Frames(4);
        Assert.Equal("BlurNum3", machine._bnumRenderers[2].sprite.name);
        Play.Frames(26);
        Assert.True(machine._numRenderers[0].enabled);
        Assert.False(machine._numRenderers[1].enabled);
        // Integer division gives the leading digits: a _goldNum of 734 expects the sprite Num7.
        Assert.Equal("Num" + machine._goldNum / 100, machine._numRenderers[0].sprite.name);
        Play.Frames(20);
        Assert.True(machine._numRenderers[2].enabled);
    }
}
