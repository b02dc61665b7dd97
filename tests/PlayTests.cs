/*
 * Plays the first levels as a player would and checks what the game leaves in the scene, in its
 * static fields and in PlayerPrefs. Each test first calls Play.Level, which resets the host,
 * clears the game's mutable statics, sets prefs through its callback and loads the play scene.
 * Input then comes only through Play.Drag or Host.SetMouse, and time passes through Host.Frame and
 * Host.Run. Play.Drag reads the ball's current position, so it must follow a loaded level, and
 * each drag goes on from wherever the ball last stopped.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// A property rather than a stored field, so every read finds the instance created by the
    /// latest scene load.
    /// </summary>
    static GameManage Manage => GameManage.instance;

    [Fact]
    public void TheLevelLoadsFromResourcesWithTheChosenSkinAndTrail()
    {
        Play.Level(1, () => PlayerPrefs.SetInt("MC", 6));
        // "(Clone)" in the name shows the map was instantiated from a prefab, not already placed
        // in the scene.
        Assert.Equal("Level(Clone)", Loadmap.instance._map.name);
        // With MC set to 6 the ball shows sprite "c7"; the shop tests show the same index-plus-one
        // naming.
        Assert.Equal("c7", Play.Ball.GetComponent<SpriteRenderer>().sprite.name);
        var trail = Play.Ball.transform.GetChild(0).gameObject;
        Assert.Equal(("trail0(Clone)", "Eff_Move"), (trail.name, trail.tag));
        Assert.True(Manage.video.activeSelf && !Manage.panelwin.activeSelf && Manage.tatgameplay.activeSelf);

        // A second Play.Level in the same test fully restarts the game, so MC 11 gets a new ball
        // with a different trail.
        Play.Level(2, () => PlayerPrefs.SetInt("MC", 11));
        Assert.Equal("trail3(Clone)", Play.Ball.transform.GetChild(0).name);
    }

    [Fact]
    public void TheBallFollowsTheFingerAndWallsStopIt()
    {
        Play.Level();
        Play.Drag(new Vector2(-1, -3));
        Assert.Equal(new Vector3(-1, -3, 0), Play.Ball.transform.position);
        // The drag aims for x = -4, but a wall stops the ball at -2.3 while the finger goes on.
        Play.Drag(new Vector2(-4, -3));
        Assert.Equal(-2.3f, Play.Ball.transform.position.x, 3);
        Play.Drag(new Vector2(-2.3f, -2.5f), new Vector2(1, -2.5f));
        Assert.Equal(-0.2f, Play.Ball.transform.position.x, 3);

        // With movePlayer off, the drag toward (-1, -1) leaves y at the -2.5 where the last drag
        // ended.
        gamemenu.instance.movePlayer = false;
        Play.Drag(new Vector2(-1, -1));
        Assert.Equal(-2.5f, Play.Ball.transform.position.y, 3);
    }

    [Fact]
    public void MouseDragsStopAtWallsAndTheDragPermissionFollowsTheCount()
    {
        Play.Level();
        var mover = new GameObject("mouseBall");
        mover.AddComponent<controllerPlayer>().mask = LayerMask.GetMask("Wall");
        var probe = new GameObject("testBall");
        probe.AddComponent<test>().mask = LayerMask.GetMask("Wall");
        probe.transform.position = new Vector3(0, 1, 0);
        // The press at (540, 960) comes first, then one frame, so the later positions count as a
        // held drag.
        Host.SetMouse(new Vector3(540, 960), true);
        Host.Frame();
        // Twenty steps of 40 pixels, from 540 up to 1300, so both objects are pushed to the right
        // until the wall stops them at x = 2.3.
        for (int x = 540; x <= 1300; x += 40)
        {
            Host.SetMouse(new Vector3(x, 960), true);
            Host.Frame();
        }
        Assert.Equal(2.3f, mover.transform.position.x, 3);
        Assert.Equal(2.3f, probe.transform.position.x, 3);
        // The probe is only blocked sideways, so its y stays at the starting 1.
        Assert.Equal(1, probe.transform.position.y, 3);

        var drag = Play.Ball.AddComponent<Gamecontroller>();
        Host.Frame();
        // A count of 1 allows the drag and a count of 2 forbids it; after OnEndDrag, canmove stays
        // false even at count 1.
        controller.instance.count = 1;
        drag.OnDrag(null);
        Assert.True(drag.canmove);
        controller.instance.count = 2;
        drag.OnDrag(null);
        Assert.False(drag.canmove);
        controller.instance.count = 1;
        drag.OnDrag(null);
        drag.OnEndDrag(null);
        Assert.False(drag.canmove);
    }

    [Fact]
    public void ReachingTheGoalWinsTheLevel()
    {
        Play.Level();
        Play.Win();
        Assert.True(Loadmap.instance.checkwin && Manage.panelwin.activeSelf && !Manage.tatgameplay.activeSelf);
        // Winning level 1 moves curren to 2, saves map 2 and unlocks level 2, with one tick.
        Assert.Equal(2, Loadmap.curren);
        Assert.Equal((2, 2, 1), (PlayerPrefs.GetInt("map"), PlayerPrefs.GetInt("LevelUnlock2"), PlayerPrefs.GetInt("ticklock2")));
        Assert.Equal(10, PlayerPrefs.GetInt("tienvang"));
        Assert.Equal((10, 1, 1), (textScore.score, Loadmap.checkGift, GameManage.checkLater3));
        Assert.False(Play.Ball.GetComponent<SpriteRenderer>().enabled);
        // The score label has a leading space before the 10 coins.
        Assert.Equal(" 10", GameObject.Find("textScore").GetComponent<Text>().text);
    }

    [Fact]
    public void TheGoalNeedsTheWinConditionAndAReplayKeepsTheProgress()
    {
        Play.Level(3, () => PlayerPrefs.SetInt("map", 7));
        // One obstacle still counted in sovatcan blocks the goal, so the same drag neither wins
        // nor changes the level.
        dieukienwin.instance.sovatcan = 1;
        Play.Win();
        Assert.False(Loadmap.instance.checkwin);
        Assert.Equal(3, Loadmap.curren);

        dieukienwin.instance.sovatcan = 0;
        // The drag starts where the ball stopped at the blocked goal and enters it again once
        // sovatcan is 0.
        Play.Drag(new Vector2(-0.5f, 2), new Vector2(-0.5f, 3.8f));
        Host.Run(1.1f);
        Assert.True(Loadmap.instance.checkwin);
        // The saved map stays at 7 because it is already past level 3, while curren still goes to
        // 4.
        Assert.Equal((4, 7), (Loadmap.curren, PlayerPrefs.GetInt("map")));
    }

    [Fact]
    public void AHazardKillsTheBallAndTheLevelRevives()
    {
        Play.Level();
        var camera = Camera.main.transform;
        Play.Drag(new Vector2(1.5f, -4), new Vector2(1.5f, -1.2f));
        // Ball looks the ball up by its "player" tag, so null means the ball object is gone.
        Assert.Null(Play.Ball);
        Assert.Equal(1, textdeat.score);
        Assert.True(GameManage.reborn && Manage.eff_dead.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Manage.btnShop.enabled || Manage.btnSetting.enabled);
        // The camera is off its (0, 0, -10) position while the death effect plays.
        Assert.NotEqual(new Vector3(0, 0, -10), camera.position);
        Host.Run(0.7f);

        Assert.False(GameManage.reborn);
        Assert.True(Manage.objReborn.activeSelf);
        // After 0.7 s the revive panel is shown and the ball is back, but hidden at zero scale
        // with its click control off.
        Assert.Equal(Vector3.zero, Play.Ball.transform.localScale);
        Assert.False(Play.Ball.GetComponent<controllerclick>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("deat"));
        Host.Run(1.1f);
        Assert.False(Manage.objReborn.activeSelf);
        Assert.Equal(0.35f, Play.Ball.transform.localScale.x, 3);
        Assert.True(Play.Ball.GetComponent<controllerclick>().enabled);
        // Clicks stay blocked for about another 0.5 s after the ball is back at scale 0.35.
        Assert.False(GameManage.nhanclick);
        Host.Run(0.5f);
        Assert.True(GameManage.nhanclick);
    }

    [Fact]
    public void HazardsMoveUntilTheGamePauses()
    {
        Play.Level();
        Host.Run(0.5f);
        Vector3 mover = Play.Part("Mover").position;
        float spin = Play.Part("Circle").localEulerAngles.z, swing = Play.Part("Swinger").localEulerAngles.z;
        // Only one decimal place is checked, because Host.Run time steps make the position
        // inexact.
        Assert.Equal(1.7f, mover.x, 1);
        Manage.vaosetting();
        // While the settings panel is open, one second passes and nothing moves.
        Host.Run(1);
        Assert.Equal(mover, Play.Part("Mover").position);
        Assert.Equal(spin, Play.Part("Circle").localEulerAngles.z);
        Assert.Equal(swing, Play.Part("Swinger").localEulerAngles.z);
        Manage.thoatseting();
        Host.Run(0.5f);
        // Half a second after leaving settings, x goes from 1.7 to 2.2, as if the paused second
        // never ran.
        Assert.Equal(2.2f, Play.Part("Mover").position.x, 1);
        Assert.NotEqual(spin, Play.Part("Circle").localEulerAngles.z);
    }

    [Fact]
    public void TheLaserFiresAfterItsWarningHoldsTheFirstColliderAndKillsInItsPath()
    {
        Play.Level();
        Transform laser = Play.Part("Laser");
        var trail = laser.GetChild(0).GetComponent<SpriteRenderer>();
        // The beam's length in world units is the sprite width times the x scale.
        float beam() => trail.size.x * trail.transform.localScale.x;
        Host.Run(1.5f);
        // At 1.5 s only the warning parts (children 0 and 1) are on.
        Assert.True(trail.gameObject.activeSelf && laser.GetChild(1).gameObject.activeSelf);
        Assert.False(laser.GetChild(2).gameObject.activeSelf);
        Host.Run(1.2f);
        Assert.True(laser.GetChild(2).gameObject.activeSelf && laser.GetChild(3).gameObject.activeSelf);
        // By 2.7 s the beam (children 2 and 3) is firing at its full length of about 2.2 units.
        Assert.InRange(beam(), 2.15f, 2.2f);
        Host.Run(1);
        Assert.False(trail.gameObject.activeSelf || laser.GetChild(2).gameObject.activeSelf);
        Assert.NotNull(Play.Ball);

        Host.Run(4.4f);
        var box = new GameObject("box").AddComponent<BoxCollider2D>();
        (box.size, box.transform.position) = (new Vector2(0.4f, 0.4f), new Vector3(2, -2.5f, 0));
        Host.Run(0.1f);
        // A 0.4-unit box in the path cuts the beam to about 0.25–0.3, so it stops at the first
        // collider.
        Assert.InRange(beam(), 0.25f, 0.3f);
        box.transform.position = new Vector3(1.5f, 0, 0);
        Host.Run(0.1f);
        Assert.InRange(beam(), 2.15f, 2.2f);
        // The drag brings the ball into the beam's path, and the ball is killed there.
        Play.Drag(new Vector2(0.8f, -4), new Vector2(0.8f, -2.5f));
        Assert.Null(Play.Ball);
        Assert.True(GameManage.reborn);
    }

    [Fact]
    public void LaserSpawnersRespawnWhatTheirExitRemovesAndLasersCutMovers()
    {
        Play.Level();
        var shot = new GameObject("shot", typeof(xoalaze), typeof(BoxCollider2D), typeof(Rigidbody2D));
        Host.Prefab(shot);
        var spawners = new MonoBehaviour[] { new GameObject("s").AddComponent<sinhlaze>(), new GameObject("s32").AddComponent<sinhlaze32>(), new GameObject("s34").AddComponent<sinhlaze34>() };
        (sinhlaze.instance, sinhlaze32.instance, sinhlaze34.instance) = ((sinhlaze)spawners[0], (sinhlaze32)spawners[1], (sinhlaze34)spawners[2]);
        ((sinhlaze)spawners[0]).ball = ((sinhlaze32)spawners[1]).ball = ((sinhlaze34)spawners[2]).ball = new[] { shot };
        ((sinhlaze)spawners[0]).vitrisinh = ((sinhlaze32)spawners[1]).vitrisinh = ((sinhlaze34)spawners[2]).vitrisinh = new Vector3[1];
        Host.Frame();
        Assert.Equal(new Vector3(6.326f, -0.671f, 0), spawners[0].transform.GetChild(0).position);
        string[] exits = { "xoalaze", "xoalaze1", "xoalaze2" };
        for (int i = 0; i < 3; i++)
        {
            GameObject first = spawners[i].transform.GetChild(0).gameObject;
            var exit = new GameObject("exit").AddComponent<BoxCollider2D>();
            (exit.tag, exit.isTrigger, exit.transform.position) = (exits[i], true, first.transform.position);
            Host.Frame();
            Host.Frame();
            Object.Destroy(exit.gameObject);
            // A destroyed Unity object is false in a bool check, so the ternary turns it into real
            // null for Assert.Null.
            Assert.Null(first ? first : null);
            // Still exactly one child: the removed shot was replaced.
            Assert.Equal(1, spawners[i].transform.childCount);
        }
        var cutter = new GameObject("cutter", typeof(Rigidbody2D)).AddComponent<BoxCollider2D>();
        (cutter.tag, cutter.isTrigger, cutter.transform.position) = ("xoalaze", true, Play.Part("Mover").position);
        Host.Frame();
        Host.Frame();
        Assert.Null(GameObject.Find("Mover"));
    }

    [Fact]
    public void TeleportsMoveTheBallAndEndTheDrag()
    {
        Play.Level();
        Play.Drag(new Vector2(-2, -4), new Vector2(-2, 1.7f), new Vector2(-2, 3));
        // Passing the teleport at y 1.7 sends the ball to (0, 0, 1) and ends the drag, so the last
        // leg to y 3 does not move it.
        Assert.Equal(new Vector3(0, 0, 1), Play.Ball.transform.position);
        Assert.False(controllerclick.xetbegen);
    }
}
