/*
 * Creature tests stand animals, mobs, NPCs and a fish on the grass layer from World, then move the
 * player or place blocks with Put and advance time with Host.Step or Host.Run. Results are read
 * from animator state hashes, motor input, health, the quest counter suankigorev, analytics hits
 * and instantiated clones. Distances and timings are chosen so one behaviour applies at a time.
 */
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CreatureTests : GameTest
{
    /// <summary>A layer of grass on the map, its top at y 0, and the player at pos.</summary>
    static GameObject World(Vector3 pos)
    {
        var grass = new System.Text.StringBuilder();
        // 6,400 cells, x and z from -40 to 39 at y -1, each written as one "x y z name" line for
        // MapLoader.Import.
        for (int x = -40; x < 40; x++)
            for (int z = -40; z < 40; z++) grass.AppendLine(x + " -1 " + z + " Grass");
        MapLoader.Import(System.Text.Encoding.UTF8.GetBytes(grass.ToString()), "grass");
        return Player(pos, builder: false);
    }

    /// <summary>
    /// State returns the Animator's current state hash, compared with Hash of a state name.
    /// </summary>
    static int State(Component c) { return c.GetComponent<Animator>().state; }
    static int Hash(string s) { return Animator.StringToHash(s); }
    static float Move(Component c) { return c.GetComponent<CharacterMotor>().inputMoveDirection.magnitude; }
    /// <summary>
    /// With zero rotation forward is +z, so from (0.5, 1, 0.5) a block put at (0, 1, 1) is straight
    /// ahead.
    /// </summary>
    static void Face(Component c) { c.transform.eulerAngles = Vector3.zero; }
    /// <summary>
    /// Only Instantiate copies, which Unity names with "(Clone)", are counted, so the source prefab
    /// is left out.
    /// </summary>
    static int Clones(string name) { return GameObject.FindGameObjectsWithTag("inek").Count(g => g.name == name + "(Clone)"); }

    [Fact]
    public void WildAnimalGrazesAfarRunsNearAndSleepsFarAway()
    {
        // The player starts 20 units off, where the wild cow must stay in "otlanma" without
        // moving; at 5 units it must switch to "yurume", move at 1.4 to 1.5 and play ses once.
        GameObject player = World(new Vector3(20.5f, 1, 0.5f));
        animalsAI cow = Creature<animalsAI>(new Vector3(0.5f, 1, 0.5f), a => a.AI = animalsAI.AILevel.yabani);
        Host.Run(0.5f);
        Assert.Equal((Hash("otlanma"), 0f), (State(cow), Move(cow)));

        player.transform.position = new Vector3(5.5f, 1, 0.5f);
        Host.Step();
        Assert.Equal(Hash("yurume"), State(cow));
        Assert.InRange(Move(cow), 1.4f, 1.5f);
        Assert.Equal(new[] { cow.ses }, cow.GetComponent<AudioSource>().played);

        // At 60 units the animator and motor are expected off, and back on at 20.
        player.transform.position = cow.transform.position + new Vector3(60, 0, 0);
        Host.Step();
        Assert.False(cow.GetComponent<Animator>().enabled || cow.GetComponent<CharacterMotor>().enabled);
        player.transform.position = cow.transform.position + new Vector3(20, 0, 0);
        Host.Step();
        Assert.True(cow.GetComponent<Animator>().enabled && cow.GetComponent<CharacterMotor>().enabled);

        Vector3 p = cow.transform.position;
        // Water put into the cow's own cell must remove it within 1.1 s; Unity's bool conversion
        // is false for a destroyed object.
        Put(Mathf.FloorToInt(p.x), Mathf.FloorToInt(p.y), Mathf.FloorToInt(p.z), "Water");
        Host.Run(1.1f);
        Assert.False(cow);
    }

    [Fact]
    public void TameAnimalCreepsNearAndTurnsOrJumpsAtBlocks()
    {
        // The tame cow also grazes with the player 10 units off, but at 2 units it must creep at
        // 0.1.
        GameObject player = World(new Vector3(10.5f, 1, 0.5f));
        animalsAI cow = Creature<animalsAI>(new Vector3(0.5f, 1, 0.5f), a => a.AI = animalsAI.AILevel.evcil);
        Host.Step();
        Assert.Equal((Hash("otlanma"), 0f), (State(cow), Move(cow)));
        player.transform.position = new Vector3(2.5f, 1, 0.5f);
        Face(cow);
        // Stone straight ahead must turn it to 45° without a jump, while Grass in the same cell
        // must make it jump.
        Put(0, 1, 1, "Stone");
        Host.Step();
        Assert.Equal(Hash("yurume"), State(cow));
        Assert.Equal(0.1f, Move(cow), 3);
        Assert.Equal(45, cow.transform.eulerAngles.y, 1);
        Assert.False(cow.GetComponent<CharacterMotor>().inputJump);
        Face(cow);
        Put(0, 1, 1, "Grass");
        Host.Step();
        Assert.True(cow.GetComponent<CharacterMotor>().inputJump);
    }

    [Fact]
    public void HitAnimalFlashesFleesAndDiesIntoMeat()
    {
        World(new Vector3(20.5f, 1, 0.5f));
        // A hit at _silahPower 4 during quest step 3 must leave health 6, the AIState field at 7,
        // and a red flash on the Body renderer that is white again 0.25 s later.
        GoogleAnalyticsV4 analytics = Events();
        GameObject body = Obj("Body");
        animalsAI cow = Creature<animalsAI>(new Vector3(0.5f, 1, 0.5f), a => { a.AI = animalsAI.AILevel.yabani; a._renders = new Renderer[] { body.AddComponent<MeshRenderer>() }; });
        Host.Step();
        Object.FindObjectOfType<GorevSistemi>().suankigorev = 3;
        silahlar._silahPower = 4;
        cow.SendMessage("Can", SendMessageOptions.DontRequireReceiver);
        Assert.Equal(6, cow._can);
        Assert.Equal(7, Get<int>(cow, "AIState"));
        Assert.Equal(Color.red, cow._renders[0].material.GetColor("_Color"));
        Host.Run(0.25f);
        Assert.Equal(Color.white, cow._renders[0].material.GetColor("_Color"));

        // A second hit at power 5 must kill it: the event is sent, the quest moves 3 → 4 and Meat
        // appears one unit below where the cow stood.
        silahlar._silahPower = 5;
        Vector3 p = cow.transform.position;
        cow.SendMessage("Can", SendMessageOptions.DontRequireReceiver);
        Host.Step();
        Assert.False(cow);
        Assert.Contains("event:Kill/Wild Animal ", analytics.hits);
        Assert.Equal(4, Object.FindObjectOfType<GorevSistemi>().suankigorev);
        Assert.Equal(p - Vector3.up, GameObject.Find("Meat(Clone)").transform.position);
    }

    [Fact]
    public void MobWalksJumpsAndFallsOverAfterThreeHits()
    {
        GameObject player = World(new Vector3(5.5f, 1, 0.5f));
        // The mob has no CharacterMotor, so its own movement is measured: about 0.5 units in 0.5 s
        // with the player 5 units off, and one sound.
        hayvanZeka mob = Creature<hayvanZeka>(new Vector3(0.5f, 1, 0.5f), m => m.labelTransform = m.transform, motor: false);
        Host.Step();
        Vector3 start = mob.transform.position;
        Host.Run(0.5f);
        Assert.Equal(Hash("yurume"), State(mob));
        Assert.Equal(0.5f, Vector3.Distance(start, mob.transform.position), 1);
        Assert.Single(mob.GetComponent<AudioSource>().played);

        // A 0.4-unit collider placed 0.7 ahead must lift the mob above y 1.5 within 0.1 s.
        GameObject wall = Obj("Wall");
        wall.AddComponent<Collider>();
        wall.transform.position = mob.transform.position + mob.transform.forward * 0.7f;
        wall.transform.localScale = Vector3.one * 0.4f;
        Host.Run(0.1f);
        Assert.True(mob.transform.position.y > 1.5f);
        Object.Destroy(wall);

        // With the player 30 off, the mob gets 1 s to settle, then must hold still in "otlanma".
        player.transform.position = mob.transform.position + new Vector3(30, 0, 0);
        Host.Run(1);
        start = mob.transform.position;
        Host.Run(0.5f);
        Assert.Equal((Hash("otlanma"), start), (State(mob), mob.transform.position));

        // The first CanDus must show "2/10" in the GUI; after the third the mob is disabled,
        // tipped to 270° about z, drops Et, and is gone 2.1 s later.
        mob.SendMessage("CanDus", SendMessageOptions.DontRequireReceiver);
        Host.Step();
        Assert.Contains("2/10", Host.gui);
        mob.SendMessage("CanDus", SendMessageOptions.DontRequireReceiver);
        mob.SendMessage("CanDus", SendMessageOptions.DontRequireReceiver);
        Assert.False(mob.enabled);
        Assert.Equal(270, mob.transform.localEulerAngles.z, 1);
        Assert.NotNull(GameObject.Find("Et(Clone)"));
        Host.Run(2.1f);
        Assert.False(mob);
    }

    [Fact]
    public void AnimalsLandOnTheGeneratedGrassAndATwoBlockWallHoldsAMobBack()
    {
        Obj("Generator").AddComponent<FlatMapGenerator>().GenerateTerrain(Map.instance);
        Player(new Vector3(20.5f, 5, 10.5f), builder: false);
        animalsAI cow = Creature<animalsAI>(new Vector3(5.5f, 9, 5.5f), a => a.AI = animalsAI.AILevel.evcil);
        // Both creatures must end on the generated top at y 5; the mob, turned to face +x toward
        // the stones at x 17, must stop between 16.4 and 16.5 without climbing.
        hayvanZeka mob = Creature<hayvanZeka>(new Vector3(15.5f, 5, 10.5f), m => m.labelTransform = m.transform, motor: false);
        Put(17, 4, 10, "Stone");
        Put(17, 5, 10, "Stone");
        Host.Step();
        mob.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Run(2);
        Assert.True(cow.GetComponent<CharacterController>().isGrounded);
        Assert.Equal(5, cow.transform.position.y, 3);
        Assert.InRange(mob.transform.position.x, 16.4f, 16.5f);
        Assert.Equal(5, mob.transform.position.y, 3);
    }

    /// <summary>
    /// The hi sprites also serve as smile, suprise and sad, so only the angry sprites differ and
    /// the mood test can tell them apart.
    /// </summary>
    static npcAI Npc(bool enemy, float x = 0.5f)
    {
        GameObject emoji = Obj("Emoji");
        return Creature<npcAI>(new Vector3(x, 1, 0.5f), n =>
        {
            n.AI = npcAI.AILevel.yabani;
            n._isEnemy = enemy;
            n._emoji = emoji.AddComponent<SpriteRenderer>();
            n._renders = new Renderer[0];
            n.hi = new[] { new Sprite(), new Sprite() };
            n.smile = n.suprise = n.sad = n.hi;
            n.angry = new[] { new Sprite(), new Sprite() };
        });
    }

    [Fact]
    public void NpcGreetsWalksUpAndEnemiesAttack()
    {
        GameObject player = World(new Vector3(5.5f, 1, 0.5f));
        // Enemy and villager start 5 units either side of the player; within 0.1 s the enemy must
        // show a hi sprite and walk.
        npcAI enemy = Npc(true), villager = Npc(false, 10.5f);
        Host.Run(0.1f);
        Assert.Contains(enemy._emoji.sprite, enemy.hi);
        Assert.Equal(Hash("Walk"), State(enemy));
        Assert.True(Move(enemy) > 0);

        healthSystem health = player.GetComponent<healthSystem>();
        // With the player 1.5 from the enemy and the villager 1.5 beyond, the enemy must attack
        // and the villager idle, and 0.5 s of attacks leave health at 81 to 84.
        player.transform.position = enemy.transform.position + new Vector3(1.5f, 0, 0);
        villager.transform.position = player.transform.position + new Vector3(1.5f, 0, 0);
        Host.Step();
        Assert.Equal((Hash("Attack"), Hash("idle")), (State(enemy), State(villager)));
        Host.Run(0.5f);
        Assert.InRange(health._can, 81, 84);

        // The world is rebuilt with _gameMode 1 set before the NPC is made, and its enemy flag
        // must be cleared after one frame.
        Host.Reset();
        World(new Vector3(5.5f, 1, 0.5f));
        mainMenuManager._gameMode = 1;
        enemy = Npc(true);
        Host.Step();
        Assert.False(enemy._isEnemy);
    }

    [Fact]
    public void HitsRaiseTheMoodUntilTheNpcDies()
    {
        World(new Vector3(5.5f, 1, 0.5f));
        GoogleAnalyticsV4 analytics = Events();
        npcAI enemy = Npc(true), villager = Npc(false, 9.5f);
        Host.Step();
        Object.FindObjectOfType<GorevSistemi>().suankigorev = 6;
        villager.SendMessage("Can", SendMessageOptions.DontRequireReceiver);
        Assert.Contains(villager._emoji.sprite, villager.smile);
        Assert.True(Get<bool>(villager, "_kac"));

        // 1000 health keeps the enemy alive through 30 hits; from the seventh hit on, every sprite
        // shown must be angry and both angry sprites must appear.
        enemy._can = 1000;
        var seen = new HashSet<Sprite>();
        for (int i = 0; i < 30; i++)
        {
            enemy.SendMessage("Can", SendMessageOptions.DontRequireReceiver);
            if (i > 5) seen.Add(enemy._emoji.sprite);
        }
        Assert.Equal(enemy.angry.ToHashSet(), seen);
        // With health 1 each dies on the next hit: both Kill events are sent, the quest moves 6 →
        // 7 and two Meat clones remain.
        enemy._can = 1;
        enemy.SendMessage("Can", SendMessageOptions.DontRequireReceiver);
        villager._can = 1;
        villager.SendMessage("Can", SendMessageOptions.DontRequireReceiver);
        Host.Step();
        Assert.False(enemy || villager);
        Assert.Contains("event:Kill/Enemy", analytics.hits);
        Assert.Contains("event:Kill/NPC", analytics.hits);
        Assert.Equal(7, Object.FindObjectOfType<GorevSistemi>().suankigorev);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Meat(Clone)"));
    }

    [Fact]
    public void NpcJumpsStepsTurnsAtWallsAndFacesThePlayer()
    {
        World(new Vector3(0.5f, 1, -5.5f));
        npcAI npc = Npc(false);
        Host.Step();
        Face(npc);
        // One block ahead makes ZiplamaDenetle set the jump; a second stacked on it must turn the
        // NPC to 90° instead.
        Put(0, 1, 1, "Stone");
        npc.ZiplamaDenetle();
        Assert.True(npc.GetComponent<CharacterMotor>().inputJump);
        Put(0, 2, 1, "Stone");
        npc.ZiplamaDenetle();
        Assert.Equal(90, npc.transform.eulerAngles.y, 1);
        // The third call must clear the jump and turn it to 180°, toward the player at z -5.5.
        npc.ZiplamaDenetle();
        Assert.False(npc.GetComponent<CharacterMotor>().inputJump);
        Assert.Equal(180, npc.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void FishSwimsTheWaypointsHidesAfarAndBitesAPlayerInWater()
    {
        GameObject player = World(new Vector3(100, 23.84f, 0));
        GameObject points = Obj("Waypoints", "Waypoints");
        // Waypoints at x 0, 10, 20 and 30 lie at the fish's height; the fish must start at one of
        // the first three and cover 10 to 12 units in 1 s without changing height.
        foreach (int x in new[] { 0, 10, 20, 30 }) Obj("P", parent: points).transform.position = new Vector3(x, 23.84f, 0);
        GameObject fish = Obj("Fish", active: false);
        fish.AddComponent<Animator>();
        fish.AddComponent<FishAI>()._mesh = Obj("Mesh", parent: fish);
        fish.SetActive(true);
        Host.Step();
        Vector3 p = fish.transform.position;
        Assert.Contains((int)Math.Round(p.x), new[] { 0, 10, 20 });
        Host.Run(1);
        Assert.InRange(Vector3.Distance(p, fish.transform.position), 10, 12.01f);
        Assert.Equal(23.84f, fish.transform.position.y, 2);

        // With the player moved far off, the animator must be off, the mesh child destroyed and
        // the fish set to y 23.
        player.transform.position = new Vector3(300, 23.84f, 0);
        Host.Step();
        Assert.False(fish.GetComponent<Animator>().enabled || GameObject.Find("Mesh"));
        Assert.Equal(23, fish.transform.position.y);

        // With the player in water at (15, 23, 0), the fish must close to within 0.5 to 2 units in
        // 3 s, and its bites take health from 100 to 69 to 72 in 0.5 s.
        player.transform.position = new Vector3(15.5f, 23.84f, 0.5f);
        Put(15, 23, 0, "Water");
        Host.Run(3);
        Assert.InRange(Vector3.Distance(fish.transform.position, player.transform.position), 0.5f, 2);
        healthSystem health = player.GetComponent<healthSystem>();
        health._can = 100;
        Host.Run(0.5f);
        Assert.InRange(health._can, 69, 72);
    }

    [Fact]
    public void SpawnersRestockAroundThePlayerOrThemselves()
    {
        GameObject player = World(new Vector3(0, 1, 0));
        GameObject cow = Prefab("Cow");
        cow.tag = "inek";
        GameObject go = Obj("Animals", active: false);
        go.AddComponent<AnimalManager>().hayvan = new[] { cow.transform };
        go.SetActive(true);
        // The manager must spawn nothing before 3.9 s and five cows by 4.2 s, each within 60 units
        // of x 0 at y 6.
        Host.Run(3.9f);
        Assert.Equal(0, Clones("Cow"));
        Host.Run(0.3f);
        GameObject[] cows = GameObject.FindGameObjectsWithTag("inek");
        Assert.Equal(5, cows.Length);
        Assert.All(cows, c => Assert.True(Math.Abs(c.transform.position.x) <= 60 && c.transform.position.y == 6));
        // Once destroyed, none may return in the next 140 s, and five must be back 12 s later.
        foreach (GameObject c in cows) Object.Destroy(c);
        Host.Run(140, 1);
        Assert.Equal(0, Clones("Cow"));
        Host.Run(12, 1);
        Assert.Equal(5, Clones("Cow"));
        Object.Destroy(go);

        // The creator at x 100 must spawn five with the player 30 units off; at 10 units five more
        // must appear within 3 units of it in x and z.
        player.transform.position = new Vector3(130, 1, 0);
        go = Obj("Creator", active: false);
        go.transform.position = new Vector3(100, 0, 0);
        go.AddComponent<AnimalCreator>().hayvan = new[] { cow.transform };
        go.SetActive(true);
        Host.Run(0.5f);
        Assert.Equal(5, Clones("Cow"));
        player.transform.position = new Vector3(110, 1, 0);
        Host.Run(0.2f);
        Assert.Equal(10, Clones("Cow"));
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("inek").Count(c => Math.Abs(c.transform.position.x - 100) <= 3 && Math.Abs(c.transform.position.z) <= 3));
        // After 1510 s more the count must reach 12.
        Host.Run(1510, 5);
        Assert.Equal(12, Clones("Cow"));
    }
}
