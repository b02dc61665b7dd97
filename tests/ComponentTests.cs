/*
 * Runs game components one at a time inside a level or the menu that Play starts, wiring their
 * fields onto plain objects, advancing the clock through Host and reading back texts, transforms,
 * flags and PlayerPrefs. Steps run in order: a test asserts, changes input, a position or the
 * scene, runs more frames, then asserts again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Every object made here carries a Text, so a component that writes to a Text on its own
    /// object finds one.
    /// </summary>
    static T On<T>(string name, Vector3 position = default) where T : Component
    {
        var go = new GameObject(name, typeof(Text));
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    [Fact]
    public void ScoreRecordDeathsClockAndFpsTextsShowTheirCounts()
    {
        // The saved values go in before the level loads; the record text then reads 7 and the
        // score text 3, with a leading space.
        Play.Level(1, () => { PlayerPrefs.SetInt("ball", 7); PlayerPrefs.SetInt("tienvang", 3); });
        var record = On<textRecord>("record");
        var clock = On<time>("clock");
        clock.texttime = clock.GetComponent<Text>();
        var fps = On<FPSComponent>("fps");
        On<FPSDisplay>("fpsDisplay");
        Host.Run(3.9f);
        Assert.Equal("7", record.GetComponent<Text>().text);
        Assert.Equal("0:3", clock.texttime.text);
        Assert.Equal("3 s", CountUpTime.instance.timeShow.text);
        Assert.Equal(" 3", GameObject.Find("textScore").GetComponent<Text>().text);
        Assert.Equal(60, fps.FramesPerSec);
        Assert.Equal(60, Application.targetFrameRate);
        // Taking away more than the count, 7 - 10 and 3 - 5, leaves both texts at 0 rather than
        // negative.
        textRecord.Addpoint(-10);
        textScore.Addpoint(-5);
        Play.Drag(new Vector2(1.5f, -4), new Vector2(1.5f, -1.2f));
        Assert.Equal("0", record.GetComponent<Text>().text);
        Assert.Equal(" 0", GameObject.Find("textScore").GetComponent<Text>().text);
        Assert.Equal(" 1", GameObject.Find("textdeat").GetComponent<Text>().text);
        Host.Run(1);
        Assert.Equal("fps", GameObject.Find("fps").name);
    }

    [Fact]
    public void CamerasFollowTheBallAndShake()
    {
        Play.Level();
        var follow = Camera.main.gameObject.AddComponent<cameraflowX>();
        follow.ball = Play.Ball.transform;
        var target = new GameObject("BGao");
        target.transform.position = new Vector3(0, 3, 0);
        var classic = new GameObject("classicCamera").AddComponent<followclassic>();
        // One frame in, the follow camera's x is -4, and the classic camera has taken the y of the
        // object named BGao, which is 3.
        Host.Frame();
        Assert.Equal(-4, Camera.main.transform.position.x, 3);
        Assert.Equal(3, classic.transform.position.y, 3);
        Object.Destroy(follow);
        Host.Frame();
        Camera.main.GetComponent<CameraManager>().VibrateForTime(0.2f);
        Host.Frame();
        Vector3 shaken = Camera.main.transform.position;
        // One frame into a 0.2 s shake the camera sits a small nonzero distance off its rest point
        // (0, 0, -10); 0.3 s later it is back exactly.
        Assert.InRange((shaken - new Vector3(0, 0, -10)).magnitude, 1e-4f, 0.1f);
        Host.Run(0.3f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void SmallComponentsDoTheirPart()
    {
        Play.Start();
        var transition = On<TransitionScence>("transition");
        Host.Run(1.5f);
        Assert.Equal(0, sinhballmenu.instance.transform.GetChild(1).localScale.x, 3);
        Assert.Equal(1.5f, BlackBoxScript.instance.transform.localScale.x, 3);

        var point = On<creatpoint>("creatpoint");
        point.ballBG = new GameObject("ballBG");
        Host.Prefab(point.ballBG);
        point.cha = new GameObject("cha");
        point.con = new GameObject("con");
        point.chaao = new GameObject("chaao");
        // 192 pixels right of the screen point (540, 960) is one world unit to the right here, so
        // the press puts the new child of cha at (1, 0, 0).
        Host.SetMouse(new Vector3(540 + 192, 960), true);
        Host.Frame();
        Host.Frame();
        Assert.Equal(1, point.cha.transform.childCount);
        Assert.Equal(new Vector3(1, 0, 0), point.cha.transform.GetChild(0).position);
        Host.SetMouse(new Vector3(540, 960), false);
        Host.Frame();
        Assert.Equal(point.chaao.transform, point.con.transform.parent);

        var block = On<vatram>("vatram", new Vector3(2.4f, 0, 0));
        block.gameObject.AddComponent<BoxCollider2D>();
        block.gameObject.AddComponent<Rigidbody2D>();
        var wall = new GameObject("wall").AddComponent<BoxCollider2D>();
        wall.tag = "phai";
        wall.transform.position = new Vector3(3, 0, 0);
        Host.Frame();
        // With the wall tagged phai at x 3, a press sets dichuyenphai on the block at 2.4; a
        // release clears xettach, and moving the wall to x 9 clears dichuyenphai a frame later.
        block.xettach = true;
        Host.SetMouse(Vector3.zero, true);
        Host.Frame();
        Assert.True(block.dichuyenphai && block.xettach);
        Host.SetMouse(Vector3.zero, false);
        Host.Frame();
        Assert.False(block.xettach);
        wall.transform.position = new Vector3(9, 0, 0);
        Host.Frame();
        Assert.False(block.dichuyenphai);

        var lockIcon = new GameObject("lock");
        On<ansprite>("ansprite").lock1 = lockIcon;
        var tap = On<tptap>("tptap");
        Host.Frame();
        Assert.False(lockIcon.activeSelf);
        Assert.Equal(new Vector3(1.5f, 1, 1), tap.transform.localScale);
        SceneManager.LoadScene("menu");
        Host.Frame();
        // A UnityEngine.Object tests true while it exists, so the transition object survives
        // loading the menu scene.
        Assert.True(transition);
    }

    [Fact]
    public void SetSizeResizesAroundThePivot()
    {
        Play.Start();
        var rect = (RectTransform)new GameObject("rect", typeof(RectTransform)).transform;
        rect.sizeDelta = new Vector2(100, 50);
        rect.pivot = new Vector2(0, 1);
        // With pivot (0, 1) the top-left corner stays fixed as 100x50 becomes 140x80: offsetMin =
        // (0, 0) - (140 * 0, 80 * 1) = (0, -80) and offsetMax = (0, 0) + (140 * 1, 80 * 0) = (140,
        // 0).
        Utils.setSize(rect, 140, 80);
        Assert.Equal(new Vector2(140, 80), rect.rect.size);
        Assert.Equal(new Vector2(0, -80), rect.offsetMin);
        Assert.Equal(new Vector2(140, 0), rect.offsetMax);
    }
}
