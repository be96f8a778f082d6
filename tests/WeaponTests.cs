/*
 * Tests weapon selection, the hand-held block display, the bow, rockets and riding by assembling
 * objects directly and checking visibility, Builder static flags, spawned clones and destroyed
 * objects. Assert.False on a GameObject passes once Unity has destroyed it, which the tests use to
 * detect kills and cleanup. At reads back the block name at a world position, with null for an
 * empty cell.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    [Fact]
    public void ChoosingAWeaponShowsItAndSetsThePower()
    {
        GameObject go = Obj("Weapons");
        var arms = go.AddComponent<silahlar>();
        arms.weapons = Enumerable.Range(0, 8).Select(i => Obj("W" + i)).ToArray();
        arms.weapons2 = Enumerable.Range(0, 8).Select(i => Obj("T" + i)).ToArray();
        // The power is set before choosing a weapon, so the test shows that choice 2 keeps power 3
        // and sets _isAlet.
        arms.SetPower(3);
        arms.SetActiveveapon(2);
        // Only index 2 is active across both arrays, so choosing a weapon hides every other one.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 8).Where(i => arms.weapons[i].activeSelf || arms.weapons2[i].activeSelf));
        Assert.True(arms.weapons2[2].activeSelf);
        Assert.True(Builder._isAlet && silahlar._silahPower == 3);
        // Choice 7 clears _isAlet and resets the power to 1.
        arms.SetActiveveapon(7);
        Assert.False(Builder._isAlet || silahlar._silahPower != 1);

        GameObject rigs = Obj("Rigs", active: false);
        var cubes = rigs.AddComponent<SetActiveCube>();
        cubes.fpsParent = Obj("Fps", parent: rigs);
        cubes.tpsParent = Obj("Tps", parent: rigs);
        foreach (GameObject hand in new[] { cubes.fpsParent, cubes.tpsParent })
            foreach (string id in new[] { "300", "301" }) Obj(id, parent: hand).AddComponent<MeshRenderer>();
        rigs.SetActive(true);
        Host.Step();
        MeshRenderer[] meshes = rigs.GetComponentsInChildren<MeshRenderer>();
        // After start-up only the 300 meshes are enabled; SetCube with 301 swaps to the 301 meshes
        // in both hands.
        Assert.Equal(new[] { true, false, true, false }, meshes.Select(m => m.enabled));
        rigs.BroadcastMessage("SetCube", 301, SendMessageOptions.DontRequireReceiver);
        Assert.Equal(new[] { false, true, false, true }, meshes.Select(m => m.enabled));
    }

    [Fact]
    public void BowDrawsAfterASecondAndItsArrowFlies()
    {
        Obj("Player", "Player");
        Camera cam = Obj("Camera", "MainCamera").AddComponent<Camera>();
        GameObject arrow = Obj("Arrow");
        arrow.AddComponent<Rigidbody>().isKinematic = true;
        // The arrow template is kinematic with its script disabled, so the clone's state shows
        // that release switches both.
        arrow.AddComponent<ok>().enabled = false;
        GameObject go = Obj("Bow", active: false);
        go.AddComponent<Animator>();
        var bow = go.AddComponent<okKontrol>();
        bow._arrow = Obj("Nocked", active: false);
        bow.okPoint = Obj("OkPoint").transform;
        bow.okPoint.position = new Vector3(0.5f, 1.5f, 0.5f);
        bow.okObje = arrow;
        go.SetActive(true);
        // The cow stands in the line from okPoint along +z, and a stone sits further along at z
        // 14.
        GameObject cow = Cow(new Vector3(0.5f, 1.5f, 5));
        Put(0, 1, 14, "Stone");

        // Held for 1.5 s the bow draws and blocks building, but releasing then spawns no arrow.
        Fire(true);
        Host.Run(1.5f);
        Assert.False(Builder._isAvaible);
        Assert.True(bow._arrow.activeSelf && go.GetComponent<Animator>().GetBool("cek"));
        Fire(false);
        Host.Step();
        Assert.True(Builder._isAvaible);
        Assert.Null(GameObject.Find("Arrow(Clone)"));

        // Held for 2.1 s the field of view narrows into 48 to 57 and release spawns an arrow at
        // okPoint.
        Fire(true);
        Host.Run(2.1f);
        Assert.InRange(cam.fieldOfView, 48, 57);
        Fire(false);
        Host.Step();
        GameObject shot = GameObject.Find("Arrow(Clone)");
        Assert.True(shot.GetComponent<ok>().enabled && !shot.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(bow.okPoint.position, shot.transform.position);
        Host.Run(0.2f);
        // Within 0.2 s the arrow has passed z 5 and the cow is gone; 0.3 s later the arrow is gone
        // and the stone at z 14 was removed.
        Assert.True(shot.GetComponent<Rigidbody>().mass > 1 && shot.transform.position.z > 5);
        Assert.False(cow);
        Host.Run(0.3f);
        Assert.False(shot);
        Assert.Null(At(0, 1, 14));
    }

    [Fact]
    public void RocketClearsTheBlockAheadAndKillsWhatItTouches()
    {
        Obj("Player", "Player");
        GameObject rocket = Obj("Rocket");
        // The rocket starts 0.7 in front of the stone; the effect spawns on the first step while
        // the stone is still there.
        rocket.transform.position = new Vector3(0.5f, 1.5f, 0.3f);
        rocket.AddComponent<rocketControl>()._efekt = Host.Prefab(Obj("Boom", "boom"));
        Put(0, 1, 1, "Stone");
        Host.Step();
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        Assert.Equal("Stone", At(0, 1, 1));
        // Within 0.5 s the block is cleared and the rocket destroyed, and 2.1 s later the effect
        // clone is gone as well.
        Host.Run(0.5f);
        Assert.Null(At(0, 1, 1));
        Assert.False(rocket);
        Assert.Single(GameObject.FindGameObjectsWithTag("boom"));
        Host.Run(2.1f);
        Assert.Null(GameObject.Find("Boom(Clone)"));

        GameObject cow = Cow(new Vector3(5, 1, 5));
        rocket = Obj("Rocket2");
        // A second rocket with a Rigidbody, no effect assigned and 0.4 in front of the cow kills
        // it within two steps.
        rocket.transform.position = new Vector3(5, 1.5f, 5.4f);
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<rocketControl>();
        Host.Step();
        Host.Step();
        Assert.False(cow);
    }

    [Fact]
    public void RidingSteersTheMountUntilTheRiderGetsOff()
    {
        GameObject player = Player(new Vector3(0.5f, 1, 0.5f));
        Builder builder = player.GetComponent<Builder>();
        GameObject mount = Obj("Horse", active: false);
        mount.transform.position = new Vector3(5, 1, 5);
        mount.AddComponent<CharacterController>();
        mount.AddComponent<CharacterMotor>();
        mount.AddComponent<CharacterMotorSwimming>();
        mount.AddComponent<Animator>();
        mount.AddComponent<animalsAI>().rayPoint = mount.transform;
        var horse = mount.AddComponent<Binek>();
        horse.karaktersp = Obj("Seat", parent: mount).transform;
        horse.karaktersp.localPosition = new Vector3(0, 1, 0);
        mount.SetActive(true);
        Host.Step();
        // The ride button stays hidden until someone mounts.
        Assert.False(builder.binekinbuton.activeSelf);

        horse.bin(player);
        Vector3 forward = mount.transform.forward;
        float yaw = mount.transform.eulerAngles.y;
        Host.axes["Vertical"] = 1;
        // Forward input plus a touch on the right side with x delta 20 steers the mount.
        Host.touches = new[] { new Touch { position = new Vector2(1000, 300), deltaPosition = new Vector2(20, 0) } };
        Host.Step();
        Assert.True(builder.binek && builder.binekObj == mount && builder.binekinbuton.activeSelf);
        Assert.False(mount.GetComponent<animalsAI>().enabled);
        // The move direction equals the forward captured before this step, while the same step
        // turns the mount 2 to 8 degrees.
        Assert.Equal(forward, mount.GetComponent<CharacterMotor>().inputMoveDirection);
        Assert.True(mount.GetComponent<Animator>().GetBool("Walk"));
        Assert.InRange((mount.transform.eulerAngles.y - yaw + 360) % 360, 2, 8);
        Assert.Equal(horse.karaktersp.position, player.transform.position);
        Host.axes["Vertical"] = 0;
        Host.Step();
        Assert.False(mount.GetComponent<Animator>().GetBool("Walk"));

        // The U key dismounts: the mount's AI is re-enabled and the builder and mount flags are
        // cleared.
        Host.keys.Add(KeyCode.U);
        Host.Step();
        Assert.True(mount.GetComponent<animalsAI>().enabled);
        Assert.False(builder.binek || builder.binekObj || horse.binilmis);
        horse.bin(player);
        // BinekDenin on the builder also ends the ride.
        builder.BinekDenin();
        Assert.False(builder.binek || horse.binilmis);
    }
}
