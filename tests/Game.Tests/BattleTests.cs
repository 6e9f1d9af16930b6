/*
 * These tests build small Unity scenes by hand, advance them with PlayerLoop.RunFrame and check
 * what the game code did to them. The first test puts a unit with a NavMeshAgent, named animation
 * clips, an AI and a Targeted FSM in its attack state 20 units from a target, then watches it run
 * and dash. The second spreads two fighters 10 units apart and lets the PvP camera follow settle
 * its length. Each frame-driven test records PlayerLoop.exceptionCount before stepping and
 * requires it unchanged after, then destroys what it made so later tests in the shared
 * "PlayerLoop" collection start from an empty scene.
 */
using UnityEngine;
using Xunit;

[Collection("PlayerLoop")]
public class BattleTests
{
    /// <summary>
    /// Builds an empty clip and registers it under its own name, so the animation controller can
    /// start it by name and IsPlaying can report it; the clip has no curves, so nothing is actually
    /// animated.
    /// </summary>
    static void AddClip(Animation animation, string name)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        animation.AddClip(clip, name);
    }

    [Fact]
    public void AiStateMachineRunsTowardItsTargetAndPlaysItsAnimations()
    {
        LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
        // The level manager is disabled and FightStart is raised directly, so the AI sees a fight
        // under way without the manager running.
        level.enabled = false;
        level.FightStart = true;

        GameObject target = new GameObject("Player1");
        // The unit's root stays at the origin, so the unit starts 20 units from the target along
        // z.
        target.transform.position = new Vector3(0f, 0f, 20f);

        // Unit: root with the agent, the model with its clips, the AI and its Targeted FSM.
        GameObject root = new GameObject("Monster1");
        NavMeshAgent agent = root.AddComponent<NavMeshAgent>();
        GameObject model = new GameObject("model");
        model.transform.parent = root.transform;
        Animation animation = model.AddComponent<Animation>();
        foreach (string name in new[] { "idle", "run", "dash", "attack" }) AddClip(animation, name);
        model.AddComponent<AnimationController>();
        SkillManager skills = root.AddComponent<SkillManager>();
        skills.enabled = false;
        // One skill whose aniName matches the registered "attack" clip, with a reach of 1.5 units.
        skills.skillList = new[] { new SkillData { aniName = "attack", range = 1.5f, hitData = new HitData() } };

        GameObject aiObject = new GameObject("AI");
        // The AI object is inactive while it is configured, so isConfigPrefab, enabled and data
        // are already set when Unity wakes the component on activation.
        aiObject.SetActive(false);
        aiObject.transform.parent = root.transform;
        AI ai = aiObject.AddComponent<AI>();
        ai.isConfigPrefab = true;
        ai.enabled = false;
        ai.data = new AIData { spe = 6f, dashRange = 5f };
        aiObject.SetActive(true);
        // Components are added after activation, and the target is assigned afterwards.
        ai.AddComponents();
        ai._targetObject = target;

        GameObject targeted = new GameObject("Targeted");
        targeted.transform.parent = aiObject.transform;
        AIFSM fsm = targeted.AddComponent<AIFSM>();
        // Empty transition lists leave the FSM with nowhere to go, so it stays in the attack state
        // that the asserts at the end expect.
        fsm.nextStates = new StateConditionPair[0];
        fsm.globalStates = new AIStateBase[0];
        GameObject attackObject = new GameObject("Attack");
        attackObject.transform.parent = targeted.transform;
        AS_Attack attack = attackObject.AddComponent<AS_Attack>();
        attack.nextStates = new StateConditionPair[0];

        // Init runs before GotoState, and the AI's controller is already in place because
        // AddComponents has run.
        fsm.Init();
        fsm.GotoState(attack);
        Assert.True(ai.IsON);
        // The FSM and the AI drive the same AnimationController instance.
        Assert.Same(ai._aniCtrl, fsm._aniCtrl);

        int exceptions = PlayerLoop.exceptionCount;
        // A single 1/30 s frame is already enough to start the run clip.
        PlayerLoop.RunFrame(1f / 30f);
        Assert.True(ai._aniCtrl.IsPlaying("run"));
        // Together with the first frame this makes 30 frames, one second: at speed 6 from z = 0
        // toward z = 20 the unit is near z = 6, 14 units out and still beyond the 5-unit dash
        // range.
        for (int i = 0; i < 29; i++) PlayerLoop.RunFrame(1f / 30f);

        // One second at speed 6 from 20 units away, straight at the target.
        Vector3 position = root.transform.position;
        Assert.InRange(position.z, 5.5f, 6.5f);
        Assert.InRange(Mathf.Abs(position.x), 0f, 0.01f);
        Assert.Same(attack, fsm.currentState);
        Assert.True(ai._aniCtrl.IsPlaying("run"));
        Assert.False(ai._aniCtrl.IsPlaying("idle"));
        Assert.Equal(6f, agent.speed);

        // Inside the dash range it dashes.
        for (int i = 0; i < 60 && !ai._aniCtrl.IsPlaying("dash"); i++) PlayerLoop.RunFrame(1f / 30f);
        // The loop above stops on the first frame that plays dash, within 60 more frames: from 14
        // units out, reaching 5 units means 9 more units, 1.5 s or about 45 frames at speed 6.
        Assert.True(ai._aniCtrl.IsPlaying("dash"));
        Assert.True(Vector3.Distance(root.transform.position, target.transform.position) <= 5f);
        Assert.Equal(exceptions, PlayerLoop.exceptionCount);

        // DestroyImmediate removes the objects now rather than at the end of a frame, so the next
        // test's frames do not touch them.
        UnityEngine.Object.DestroyImmediate(root);
        UnityEngine.Object.DestroyImmediate(target);
        UnityEngine.Object.DestroyImmediate(level.gameObject);
    }

    // The PvP camera's length follows the fighters' spread between minLength and maxLength: a wider spread zooms out.
    [Fact]
    public void PvpCameraZoomsOutAsTheFightersSpread()
    {
        LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
        level.enabled = false;
        GameObject[] fighters = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            fighters[i] = new GameObject("Player" + i);
            fighters[i].tag = "Player";
            // Fighters stand at x = 0 and x = 10, a spread of 10 between the follow's minLength 4
            // and maxLength 12.
            fighters[i].transform.position = new Vector3(i * 10f, 0f, 0f);
            GameObject aiObject = new GameObject("AI");
            aiObject.SetActive(false);
            aiObject.transform.parent = fighters[i].transform;
            AI ai = aiObject.AddComponent<AI>();
            ai.isConfigPrefab = true;
            ai.enabled = false;
            ai.status = fighters[i].AddComponent<CharacterStatus>();
            ai.status.hp = 100;
            aiObject.SetActive(true);
        }
        // Roles are refreshed only after both tagged fighters and their AI statuses exist.
        level.RefreshRoles();
        OrbitGameObject orbit = new GameObject("MainCamera").AddComponent<OrbitGameObject>();
        orbit.CameraLength = 8f;
        PvpControllerCameraFollow follow = new GameObject("CameraFollow").AddComponent<PvpControllerCameraFollow>();
        follow.minLength = 4f;
        follow.maxLength = 12f;

        int exceptions = PlayerLoop.exceptionCount;
        // 90 frames give three seconds for the length to move from its starting 8 to where the
        // spread puts it.
        for (int i = 0; i < 90; i++) PlayerLoop.RunFrame(1f / 30f);
        // A spread of 10 gives a length near 10, not near 12 - 10.
        Assert.InRange(orbit.CameraLength, 9f, 10.5f);
        Assert.Equal(exceptions, PlayerLoop.exceptionCount);

        UnityEngine.Object.DestroyImmediate(follow.gameObject);
        UnityEngine.Object.DestroyImmediate(orbit.gameObject);
        foreach (GameObject fighter in fighters) UnityEngine.Object.DestroyImmediate(fighter);
        UnityEngine.Object.DestroyImmediate(level.gameObject);
    }

    // A summon skill's bonus of the next level ("level,key&a&b,...") adds to each entry of its key, once.
    [Fact]
    public void SummonBonusOfANewLevelAddsToEachEntryOnce()
    {
        IsSummonGameObjectData summon = new IsSummonGameObjectData();
        summon.SetAddPropPercent("1,atk&10&5,def&4&2");
        summon.SetAddPropPercent("1,atk&2&1,def&1&1");
        // Entry by entry: atk 10+2 = 12 and 5+1 = 6, def 4+1 = 5 and 2+1 = 3, with the leading
        // level kept at 1.
        Assert.Equal("1,atk&12&6,def&5&3", summon.PropPercent);
    }
}
