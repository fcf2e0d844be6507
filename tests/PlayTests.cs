/*
 * Checks player movement, jumping and shooting, and the water, ice and vapour props and level
 * props that react to hot and cold shots. Each scene is built in code with SceneTest helpers, and
 * Wait and Frame advance it. Shot and swap prefabs sit under an inactive "Prefabs" holder and
 * carry a Tracker, so tests read Tracker.made in spawn order to count and inspect what was
 * instantiated. Shoot and Stand take a tag and a target prop and return the object they create.
 * Later null checks on that object show whether a prop consumed it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    private static void Press(string key)
    {
        Host.HoldKey(key);
        Host.Frame();
        Host.ReleaseKey(key);
    }

    private static void MoveTo(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
    }

    [Fact]
    public void QuitZoneQuitsOnlyWithBothPlayersInside()
    {
        // Inside and outside are switched by moving the players, and each 0.2 s wait lets the
        // trigger register the change. The order p2 out, p1 out, p2 in, p1 in shows that quitting
        // happens only when the second player arrives.
        GameObject zone = Obj("QuitZone");
        Box(zone, 4, 4, 4, true);
        Add<QuitScript>(zone);
        GameObject p1 = Stand("Player1", zone);
        GameObject p2 = Stand("Player2", zone);
        MoveTo(p2, 10, 0, 0);
        Wait(0.2f);
        MoveTo(p1, 10, 0, 0);
        Wait(0.2f);
        MoveTo(p2, 0, 0, 0);
        Wait(0.2f);
        Assert.False(Host.QuitRequested);
        MoveTo(p1, 0, 0, 0);
        Wait(0.2f);
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// The body stands at y 1 with GroundCheck at y 0 beneath it. Ground is a mask with only layer
    /// 8 set.
    /// </summary>
    private static PlayerRigidController Runner(string tag, float x)
    {
        GameObject body = Obj(tag, null, x, 1, 0, tag);
        Box(body, 1, 2, 1);
        Body(body);
        Add<Animator>(body);
        Obj("Model", body, x, 1, 0);
        Obj("GroundCheck", body, x, 0, 0);
        PlayerRigidController control = Add<PlayerRigidController>(body);
        control.Ground = 1 << 8;
        control.canmove = true;
        return control;
    }

    [Fact]
    public void EachPlayerMovesAndTurnsWithHisAxes()
    {
        Floor();
        PlayerRigidController p1 = Runner("Player1", 0);
        PlayerRigidController p2 = Runner("Player2", 10);
        // Axis names carry a per-player suffix. P1 gets only horizontal input and P2 only vertical
        // input, so each can be checked on one axis.
        Host.SetAxis("Horizontal_P1", 1);
        Host.SetAxis("Vertical_P2", -1);
        Wait(1f);
        // One second at full axis covers just under 5 units.
        Assert.InRange(p1.transform.position.x, 4.8f, 5f);
        Assert.InRange(p2.transform.position.z, -5f, -4.8f);
        // Each player faces its direction of travel: +x for P1 and -z for P2.
        Assert.True(p1.transform.forward == Vector3.right);
        Assert.True(p2.transform.forward == Vector3.back);
        Assert.True(p1.GetComponent<Animator>().GetBool("P1_isRunning"));

        Host.SetAxis("Horizontal_P1", 0);
        Host.SetAxis("Vertical_P2", 0);
        // One frame after the input stops, the running flag is cleared.
        Host.Frame();
        Assert.False(p1.GetComponent<Animator>().GetBool("P1_isRunning"));
    }

    [Fact]
    public void PlayersJumpFromTheGroundOnlyAndStayWhileFrozen()
    {
        Floor();
        PlayerRigidController p1 = Runner("Player1", 0);
        PlayerRigidController p2 = Runner("Player2", 10);
        // The short wait lets both runners settle on the floor before "c" (P1) and "," (P2) jump.
        Wait(0.1f);
        Press("c");
        Press(",");
        Rigidbody body = p1.GetComponent<Rigidbody>();
        Assert.True(body.velocity.y > 6f);
        Assert.True(p2.GetComponent<Rigidbody>().velocity.y > 6f);
        Wait(0.2f);
        float rising = body.velocity.y;
        // A second press in mid-air adds no lift, so vertical speed keeps falling.
        Press("c");
        Assert.True(body.velocity.y < rising);

        Wait(2f);
        // After landing, canmove false blocks movement, jumping and the running animation despite
        // held input.
        p1.canmove = false;
        Vector3 before = p1.transform.position;
        Host.SetAxis("Horizontal_P1", 1);
        Press("c");
        Wait(0.5f);
        Assert.True(p1.transform.position == before);
        Assert.False(p1.GetComponent<Animator>().GetBool("P1_isRunning"));
    }

    [Fact]
    public void OtherMoversFollowTheirInput()
    {
        Floor();
        // Three different movers and a follow camera run on one floor, each driven by its own
        // input for 50 frames.
        GameObject walker = Obj("Walker", null, 0, 5, 0);
        PlayerController keys = Add<PlayerController>(walker);
        keys.speed = 3;

        GameObject mover = Obj("Mover", null, 10, 1, 0, "Player1");
        PlayerMove move = Add<PlayerMove>(mover);
        move.controller = mover.AddComponent<CharacterController>();

        GameObject third = Obj("Third", null, 20, 10, 0, "Player1");
        ThirdPersonMovement turn = Add<ThirdPersonMovement>(third);
        turn.controller_P1 = third.AddComponent<CharacterController>();

        GameObject cam = Obj("Camera", null, 20, 13, -5);
        Add<FollowPlayer>(cam).player = third;

        Host.HoldKey("w");
        Host.SetAxis("Horizontal_P1", 1);
        Host.SetAxis("Jump_P1", 1);
        float top = 0;
        for (int i = 0; i < 50; i++)
        {
            Host.Frame();
            // Keeps the highest y reached, because the jump rises and falls within the loop.
            top = System.Math.Max(top, mover.transform.position.y);
        }
        Assert.Equal(3f, walker.transform.position.z, 1);
        Assert.Equal(12f, mover.transform.position.x, 1);
        Assert.InRange(top, 2f, 2.6f);
        Assert.Equal(26f, third.transform.position.x, 1);
        Assert.Equal(90f, Yaw(third), 0);
        // The camera keeps the offset it started with: (20,13,-5) minus (20,10,0) gives (0,3,-5).
        Assert.True(cam.transform.position - third.transform.position == new Vector3(0, 3, -5));
    }

    private static TPSshooter Shooter(string tag, float x, float mass = 0.5f)
    {
        // The holder is inactive, so the shot template itself never moves or collides. Its Tracker
        // adds each spawned copy to Tracker.made.
        GameObject holder = Obj("Prefabs", active: false);
        GameObject shot = Obj("Shot", holder, tag: "Cold");
        Box(shot, 0.2f, 0.2f, 0.2f);
        Body(shot, false).mass = mass;
        Add<Projectile_Script>(shot);
        Add<Tracker>(shot);
        GameObject body = Obj(tag, null, x, 1, 0, tag);
        Box(body, 1, 2, 1);
        TPSshooter shooter = Add<TPSshooter>(body);
        shooter.projectile = shot;
        // The muzzle is 1 unit in front of the body on z, which is where shots start.
        shooter.spawnProjectile = Obj("Muzzle", body, x, 1, 1);
        shooter.canshoot = true;
        return shooter;
    }

    [Fact]
    public void ShotsFlyForwardOneEachSevenTenthsAndEndAfterASecond()
    {
        Shooter("Player1", 0);
        // "v" fires for Player1, and the shot leaves at 10 units a second along +z.
        Press("v");
        Host.Frame();
        Assert.Single(Tracker.made);
        GameObject shot = Tracker.made[0];
        Assert.Equal(10f, shot.GetComponent<Rigidbody>().velocity.z, 3);
        Wait(0.5f);
        // A press 0.5 s after the first spawns nothing, so the list still holds one shot.
        Press("v");
        Host.Frame();
        Assert.Single(Tracker.made);
        // 6.6 is the muzzle's z of 1 plus 10 units a second for a little over half a second.
        Assert.Equal(6.6f, shot.transform.position.z, 1);
        Wait(0.4f);
        Assert.True(shot != null);
        // The shot still exists at about 0.9 s and is gone 0.1 s later.
        Wait(0.1f);
        Assert.True(shot == null);

        Shooter("Player2", 5);
        // "." fires for Player2, and its shot starts at that shooter's x of 5.
        Press(".");
        Host.Frame();
        Assert.Equal(2, Tracker.made.Count);
        Assert.Equal(5f, Tracker.made[1].transform.position.x, 3);
    }

    [Fact]
    public void ShotsPassPlayersAndEndOnAnythingElse()
    {
        Shooter("Player1", 0);
        // Player2 stands at z 3 and the wall's near face is at z 5.5. A shot past z 4 has crossed
        // the player, and its disappearance soon after comes from the wall.
        GameObject other = Obj("Player2", null, 0, 1, 3, "Player2");
        Box(other);
        Body(other, false);
        GameObject wall = Obj("Wall", null, 0, 1, 6);
        Box(wall, 4, 4, 1);
        Press("v");
        Wait(0.35f);
        GameObject shot = Tracker.made[0];
        Assert.True(shot != null);
        Assert.True(shot.transform.position.z > 4f);
        Wait(0.2f);
        Assert.True(shot == null);
    }

    [Fact]
    public void HotAndColdChangeTheWaterState()
    {
        Floor();
        GenericWaterProp water = Water(0, 0, "water");
        GenericWaterProp big = Water(5, 0, "water", "BigIce");
        Rigidbody body = water.GetComponent<Rigidbody>();
        Host.Frame();

        // Hot turns water to cloud: gravity off, mass 100, and only the third child's collider on.
        // The shot is consumed.
        GameObject shot = Shoot("Hot", water.gameObject);
        Host.Frame();
        Assert.True(water.isCloud && !water.isWater);
        Assert.Equal((false, 100f), (body.useGravity, body.mass));
        Assert.Equal(new[] { false, false, true }, new[] { 0, 1, 2 }.Select(i => water.transform.GetChild(i).GetComponent<Collider>().enabled));
        Assert.True(shot == null);

        // Cold on a cloud gives water again, with gravity on and mass 0.5.
        Shoot("Cold", water.gameObject);
        Host.Frame();
        Assert.True(water.isWater && body.useGravity);
        Assert.Equal(0.5f, body.mass);

        // Cold on water gives ice: mass 1 for the plain prop and 50 for the BigIce variant. Ice
        // enables the second child's collider.
        Shoot("Cold", water.gameObject);
        Shoot("Cold", big.gameObject);
        Host.Frame();
        Assert.True(water.isIce && big.isIce);
        Assert.Equal((1f, 50f), (body.mass, big.GetComponent<Rigidbody>().mass));
        Assert.True(water.transform.GetChild(1).GetComponent<Collider>().enabled);

        // Ice stays ice under more cold, and hot brings it back to water with mass 0.5.
        Shoot("Cold", water.gameObject);
        Host.Frame();
        Assert.True(water.isIce);
        Shoot("Hot", water.gameObject);
        Host.Frame();
        Assert.True(water.isWater && !water.isIce);
        Assert.Equal(0.5f, body.mass);
    }

    private static GameObject Prefab(GameObject holder, string name)
    {
        GameObject p = Obj(name, holder);
        Add<Tracker>(p);
        return p;
    }

    /// <summary>
    /// The behaviour sits on a child with a trigger, while the root is what gets replaced, so the
    /// test checks roots for destruction.
    /// </summary>
    private static T Swapping<T>(float x) where T : MonoBehaviour
    {
        GameObject root = Obj("Prop", null, x, 5, 0);
        GameObject child = Obj("State", root, x, 5, 0);
        Box(child, 1, 1, 1, true);
        return Add<T>(child);
    }

    [Fact]
    public void SwappingPropsPutTheOtherPrefabInTheirPlace()
    {
        GameObject holder = Obj("Prefabs", active: false);
        GameObject vapo = Prefab(holder, "Vapo");
        GameObject ice = Prefab(holder, "Ice");
        GameObject water = Prefab(holder, "Water");

        WaterProperties w1 = Swapping<WaterProperties>(0);
        WaterProperties w2 = Swapping<WaterProperties>(10);
        w1.vapo = w2.vapo = vapo;
        w1.ice = w2.ice = ice;
        IceProperties i1 = Swapping<IceProperties>(20);
        IceProperties i2 = Swapping<IceProperties>(30);
        i1.water = i2.water = water;
        VapoProperties v1 = Swapping<VapoProperties>(40);
        VapoProperties v2 = Swapping<VapoProperties>(50);
        v1.water = v2.water = water;
        GameObject[] roots = { w1.transform.parent.gameObject, w2.transform.parent.gameObject, i1.transform.parent.gameObject, i2.transform.parent.gameObject, v1.transform.parent.gameObject, v2.transform.parent.gameObject };
        Host.Frame();
        // Both vapour props start at y 5. v1's height after one frame is the baseline that v2,
        // which is left as vapour, must rise above.
        float vapoHeight = roots[4].transform.position.y;

        // Hot water gives Vapo, cold water Ice, hot ice Water, and cold vapour Water. Cold on ice
        // and hot on vapour make nothing. So four clones appear at x 0, 10, 20 and 40, and only
        // roots 3 and 5 survive.
        var shots = new[] { Shoot("Hot", w1.gameObject), Shoot("Cold", w2.gameObject), Shoot("Hot", i1.gameObject), Shoot("Cold", i2.gameObject), Shoot("Cold", v1.gameObject), Shoot("Hot", v2.gameObject) };
        Host.Frame();
        Host.Frame();
        Assert.Equal(new[] { "Vapo(Clone)", "Ice(Clone)", "Water(Clone)", "Water(Clone)" }, Tracker.made.Select(t => t.name));
        Assert.Equal(new[] { 0f, 10f, 20f, 40f }, Tracker.made.Select(t => t.transform.position.x));
        Assert.Equal(new[] { true, true, true, false, true, false }, roots.Select(r => r == null));
        Assert.True(shots.All(s => s == null));
        Assert.True(roots[5].transform.position.y > vapoHeight);
    }

    [Fact]
    public void BucketsEmptyAndFill()
    {
        Floor();
        GameObject b = Obj("BucketWater", null, 0, 0.5f, 0);
        Box(b);
        Body(b);
        Add<Animator>(b);
        Box(Obj("Trigger", b, 0, 0.5f, 0), 1, 1, 1, true);
        BucketWater bucket = Add<BucketWater>(b);
        bucket.iswater = true;
        bucket.endpoint = new Vector3(0, 10, 0);

        GameObject p = Obj("BucketProp", null, 5, 0.5f, 0);
        Box(p, 1, 1, 1, true);
        Body(p, false);
        BucketProp prop = Add<BucketProp>(p);
        Host.Frame();
        // The bucket prop starts at mass 12.
        Assert.Equal(12f, p.GetComponent<Rigidbody>().mass);

        // Hot turns the bucket to vapour: it loses gravity and rises toward y 1 in two frames. The
        // prop drops to mass 1.
        Shoot("Hot", b);
        Shoot("Hot", p);
        Host.Frame();
        Host.Frame();
        Assert.True(bucket.isvapo && !bucket.iswater && b.GetComponent<Animator>().GetBool("isCloud"));
        Assert.False(b.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(1f, b.transform.position.y, 1);
        Assert.Equal(1f, p.GetComponent<Rigidbody>().mass);

        // Cold restores water with gravity, and the prop goes back to mass 12.
        Shoot("Cold", b);
        Shoot("Cold", p);
        Host.Frame();
        Host.Frame();
        Assert.True(bucket.iswater && b.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(12f, p.GetComponent<Rigidbody>().mass);
    }

    [Fact]
    public void CheckZoneSaysWhetherThePropInsideIsInTheWantedState()
    {
        Floor();
        // iscorrect is true only where the two state names given to Check match.
        CheckWaterState right = Check(0, "ice", "ice");
        CheckWaterState wrong = Check(10, "cloud", "water");
        CheckWaterState water = Check(20, "water", "water");
        CheckWaterState cloud = Check(30, "cloud", "cloud", out GenericWaterProp prop);
        Wait(0.1f);
        Assert.Equal(new[] { true, false, true, true }, new[] { right.iscorrect, wrong.iscorrect, water.iscorrect, cloud.iscorrect });
        // A prop held as cloud has gravity off and mass 100, the same as a cloud made by a hot
        // shot.
        Assert.Equal((false, 100f), (prop.GetComponent<Rigidbody>().useGravity, prop.GetComponent<Rigidbody>().mass));
    }

    [Fact]
    public void ArrowTakesTheShotsColourAndTurnsAQuarter()
    {
        ArrowProperties arrow = Arrow(0);
        ArrowProperties fixedArrow = Arrow(10, false);
        Renderer mesh = arrow.transform.GetChild(0).GetComponent<Renderer>();
        // Under half a degree a frame, as the arrows turn in the levels.
        arrow.rotspeed = 20f;
        Host.Frame();
        // The fixed arrow takes cold in the same frame to show that colour still changes when
        // turning is off.
        Shoot("Hot", arrow.gameObject);
        Shoot("Cold", fixedArrow.gameObject);
        Host.Frame();
        Assert.Equal('H', arrow.colornow);
        Assert.Same(arrow.hotcolor, mesh.material);
        Assert.True(arrow.hitsound.isPlaying);
        Wait(5f);
        // After the hot hit, the arrow points 'R' at 90 degrees.
        Assert.Equal('R', arrow.direction);
        Assert.Equal(90f, Yaw(arrow.gameObject), 0);

        // Cold gives colour 'C' and direction 'L', and the arrow ends at 270 degrees.
        Shoot("Cold", arrow.gameObject);
        Wait(9.5f);
        Assert.Equal(('C', 'L'), (arrow.colornow, arrow.direction));
        Assert.Same(arrow.coldcolor, mesh.material);
        Assert.Equal(270f, Yaw(arrow.gameObject), 0);
        Assert.Equal('C', fixedArrow.colornow);
        // The fixed arrow changes colour but its yaw stays 0.
        Assert.Equal(0f, Yaw(fixedArrow.gameObject));
    }

    [Fact]
    public void IceCoverBalloonCrateAndFanAnswerShots()
    {
        GameObject icy = Icy(0).gameObject;
        GameObject cover = icy.transform.GetChild(0).gameObject;

        GameObject b = Obj("Balloon", null, 10, 0, 0);
        Box(b, 1, 1, 1, true);
        Body(b);
        Add<Animator>(b);
        BalloonProp balloon = Add<BalloonProp>(b);
        balloon.target = Obj("Up", null, 10, 3, 0);
        balloon.targetnotswallen = Obj("Down", null, 10, 0, 0);

        GameObject c = Obj("Crate", null, 20, 0, 0);
        Box(c, 1, 1, 1, true);
        for (int i = 0; i < 5; i++)
        {
            Obj("Part" + i, c, 20, 0, 0);
        }
        WoodBoxProp crate = Add<WoodBoxProp>(c);
        // The crate patrols between x 18 and 22 at speed 2, so after 0.5 s it has moved from 20 to
        // 21.
        crate.target_L = new Vector3(18, 0, 0);
        crate.target_R = new Vector3(22, 0, 0);
        crate.speed = 2;

        Vent_Prop fan = Fan(30);
        GameObject v = fan.gameObject;
        fan.speed = 90;

        Wait(0.5f);
        Assert.True(cover.activeSelf);
        Assert.Equal(21f, c.transform.position.x, 1);
        // Hot melts the ice cover, inflates the balloon to its target and starts the fan. Cold
        // holds the crate in place and shows its fifth part.
        Shoot("Hot", icy);
        Shoot("Hot", b);
        Shoot("Cold", c);
        Shoot("Hot", v);
        Wait(3f);
        Assert.False(cover.activeSelf);
        Assert.True(b.transform.position == balloon.target.transform.position);
        Assert.True(b.GetComponent<Animator>().GetBool("gonfiato"));
        Assert.Equal(21f, c.transform.position.x, 1);
        Assert.True(c.transform.GetChild(4).gameObject.activeSelf);
        Assert.True(fan.isactive && fan.activesound.isPlaying);
        Assert.Same(fan.activecolor, v.transform.GetChild(3).GetComponent<Renderer>().material);
        // After 3 s at speed 90, the blade's z rotation is checked within 260 to 280 degrees.
        Assert.InRange(v.transform.GetChild(1).rotation.eulerAngles.z, 260f, 280f);

        // The reverse shots restore the cover, drop the balloon back to y 0, move the crate to x
        // 19 and stop the fan.
        Shoot("Cold", icy);
        Shoot("Cold", b);
        Shoot("Hot", c);
        Shoot("Cold", v);
        Wait(2f);
        Assert.True(cover.activeSelf);
        Assert.Equal(0f, b.transform.position.y, 1);
        Assert.Equal(19f, c.transform.position.x, 1);
        Assert.False(fan.isactive);
        Assert.Same(fan.inactivecolor, v.transform.GetChild(3).GetComponent<Renderer>().material);
    }

    [Fact]
    public void LeversGoOffOnceCountAndOpenTheBanner()
    {
        Level level = BuildLevel<GameManager_First>("Cont", "Cont", "Cont");
        LeverProp[] levers = { Lever(level, 10), Lever(level, 20) };
        Wait(2.1f);
        // The 2.1 s wait lets the opening banner come up, and it is dismissed before any lever is
        // shot.
        ReadBanner(level);
        // Cold does nothing to a lever. Only hot turns it off, switches its material, counts it
        // and shows the banner.
        Shoot("Cold", levers[0].gameObject);
        Wait(0.5f);
        Shoot("Hot", levers[0].gameObject);
        Wait(0.6f);
        Assert.True(levers[0].isOff);
        Assert.Same(levers[0].inactivematerial, levers[0].switcher.GetComponent<Renderer>().material);
        Assert.Equal("1", level.Counter.text);
        Assert.True(level.Info.infoactive);
        ReadBanner(level);

        Shoot("Hot", levers[1].gameObject);
        // The banner for the last lever is not yet up 3.5 s after the shot but is up by 4.1 s.
        // Board child 1 then replaces child 0.
        Wait(3.5f);
        Assert.False(level.Info.infoactive);
        Wait(0.6f);
        Assert.True(level.Info.infoactive);
        Assert.Equal("2", level.Counter.text);
        Assert.False(level.Board.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(level.Board.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void ConditionersTurnColdOnceCountAndOpenTheBanner()
    {
        Level level = BuildLevel<GameManager_Third>("Cont", "Cont", "Cont");
        CondizProp[] conds = { Conditioner(level, 10), Conditioner(level, 20), Conditioner(level, 30), Conditioner(level, 40) };
        Wait(2.1f);
        ReadBanner(level);
        // Hot leaves a conditioner warm and shows no banner. Cold turns it cold, counts it and
        // shows the banner.
        Shoot("Hot", conds[0].gameObject);
        Wait(1.1f);
        Assert.False(conds[0].iscold || level.Info.infoactive);
        Shoot("Cold", conds[0].gameObject);
        Wait(1.1f);
        Assert.True(conds[0].iscold && level.Info.infoactive);
        Assert.Same(conds[0].coldcolor, conds[0].transform.GetChild(1).GetComponent<Renderer>().material);
        Assert.Equal("1", level.Counter.text);
        ReadBanner(level);

        // The first conditioner is shot cold again, yet the counter reaches 4 rather than 5.
        foreach (CondizProp c in conds)
        {
            Shoot("Cold", c.gameObject);
        }
        Host.Frame();
        Assert.Equal("4", level.Counter.text);
        Assert.True(level.Board.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void PadsShowWhoStandsOnThemAndShotsToggleThem()
    {
        Platform_Prop pad1 = Pad(0);
        Platform_Prop pad2 = Pad(10);
        Platform_Prop objectPad = Pad(20, "Object");
        Platform_Prop shotPad = Pad(30);
        GameObject p1 = Stand("Player1", pad1.gameObject);
        Stand("Player2", pad2.gameObject);
        Stand("Player1", objectPad.gameObject);
        Wait(0.1f);
        // Pads report '1' or '2' for the player on them. The pad tagged "Object" ignores players,
        // showing 'N' and staying off.
        Assert.Equal(new[] { '1', '2', 'N' }, new[] { pad1.actualel, pad2.actualel, objectPad.actualel });
        Assert.True(pad1.activated && !objectPad.activated);
        Assert.Same(pad1.materialP1, pad1.transform.GetChild(1).GetComponent<Renderer>().material);

        // An untagged object makes the Object pad show 'O' and activate. Moving Player1 off its
        // pad resets that pad to 'N' and off.
        GameObject crate = Stand("Untagged", objectPad.gameObject);
        MoveTo(p1, 0, 10, 0);
        Wait(0.1f);
        Assert.Equal(('N', 'O'), (pad1.actualel, objectPad.actualel));
        Assert.False(pad1.activated);
        Assert.True(objectPad.activated);

        // A hot shot turns a pad on and is consumed, and a cold shot turns it off.
        GameObject shot = Shoot("Hot", shotPad.gameObject);
        Wait(0.1f);
        Assert.True(shotPad.activated && shot == null);
        Assert.Same(shotPad.materialactive, shotPad.transform.GetChild(1).GetComponent<Renderer>().material);
        Shoot("Cold", shotPad.gameObject);
        Wait(0.1f);
        Assert.False(shotPad.activated);
    }
}
