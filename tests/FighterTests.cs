/*
 * Drives OnClick fighters through ARScene's camera, sound players and simulated touches, and
 * checks animator states, the clip each shared AudioSource holds and whether effect objects play.
 * Each test starts from ARScene.Build, which resets the player and the static flags that OnClick,
 * tes and Duijiao share, so one test's mode or death state does not carry into the next. Fighter
 * builds the body a fighter needs: a collider for taps to hit, an Animator, and a MusicName from
 * which the expected clip names are built.
 */
using UnityEngine;
using Xunit;

public class FighterTests
{
    static OnClick Fighter(string name, float x)
    {
        GameObject body = new GameObject(name);
        body.transform.position = new Vector3(x, 0, 0);
        body.AddComponent<BoxCollider>();
        OnClick fighter = body.AddComponent<OnClick>();
        fighter.am = body.AddComponent<Animator>();
        // Sends the ToStandby trigger to the state named standby, which the double-mode and W-key
        // tests look for through In.
        fighter.am.TriggerStates["ToStandby"] = "standby";
        fighter.MusicName = name;
        fighter.normalizedTime = 0.5f;
        return fighter;
    }

    static GameObject Effect(string name)
    {
        GameObject effect = new GameObject(name);
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<Animation>();
        return effect;
    }

    static bool In(OnClick fighter, string state) => fighter.am.GetCurrentAnimatorStateInfo(0).IsName(state);

    [Fact]
    public void AFighterNarratesAfterOneSecondAndGreetsAfterTwoAndAHalf()
    {
        ARScene.Build();
        Player.Frame();
        Fighter("kl", 0);
        // The narration is due at one second: at 0.9 s Info is still empty, and 0.2 s later, at
        // 1.1 s, it holds the fighter's MusicName.
        Player.Run(0.9f);
        Assert.Null(ARScene.Info.clip);
        Player.Run(0.2f);
        Assert.Equal("kl", ARScene.Info.clip.name);
        Assert.Null(ARScene.Click.clip);
        // By 2.6 s the greeting has played on Click as MusicName plus 1.
        Player.Run(1.5f);
        Assert.Equal("kl1", ARScene.Click.clip.name);
    }

    [Fact]
    public void ATapInSingleModeAttacksWithItsSoundAndEffectButATapAfterADragOffItDoesNot()
    {
        ARScene.Build();
        OnClick kl = Fighter("kl", 0);
        kl.NormalAttackEffect = Effect("Hit");
        // The drag begins on the fighter, so the later tap elsewhere must leave it Idle rather
        // than start an attack.
        ARScene.Drag(kl.gameObject, -10);
        ARScene.TapAt(new Vector2(10, 10));
        Assert.True(In(kl, "Idle"));
        ARScene.Tap(kl.gameObject);
        Assert.True(In(kl, "SingeAttack"));
        Assert.Equal("kl2", ARScene.Click.clip.name);
        Assert.True(kl.NormalAttackEffect.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(kl.NormalAttackEffect.GetComponent<Animation>().IsPlaying("Take 001"));
    }

    [Fact]
    public void FightersThatMeetStandByInDoubleModeAndFaceEachOther()
    {
        ARScene.Build();
        tes.PlayerNum = 2;
        OnClick kl = Fighter("kl", 0), hh = Fighter("hh", 3);
        Player.Frame();
        // hh starts 3 units away and is moved to 0.9 after one frame, so standby comes from the
        // fighters closing in. The yaw of 90 means kl has turned toward +x, where hh stands.
        hh.transform.position = new Vector3(0.9f, 0, 0);
        Player.Run(0.1f);
        Assert.Equal(PlayModel.Double, OnClick.Pm);
        Assert.True(In(kl, "standby") && In(hh, "standby"));
        Assert.Equal(90, kl.transform.eulerAngles.y, 3);

        // Moving hh back to 3 ends double mode within one frame and clears IsStandby.
        hh.transform.position = new Vector3(3, 0, 0);
        Player.Frame();
        Assert.Equal(PlayModel.Singe, OnClick.Pm);
        Assert.False(kl.am.GetBool("IsStandby"));
    }

    [Fact]
    public void InDoubleModeTheRollHurtsOrKillsAndTheDeadTakeNoMoreTaps()
    {
        ARScene.Build();
        OnClick kl = Fighter("kl", 0), hh = Fighter("hh", 0.9f);
        hh.EffectObj = Effect("Blood");
        // Runs past the 2.5 s greeting so that later Click clips come only from the attacks.
        Player.Run(2.6f);

        // The seed fixes the roll: seed 0 is expected to hurt hh, and seed 6 to kill it.
        Random.InitState(0);
        ARScene.Tap(kl.gameObject);
        Assert.True(In(kl, "Attack"));
        Player.Run(0.6f);
        Assert.True(In(hh, "Hurt"));
        Assert.Equal("kl_attack", ARScene.Click.clip.name);
        Assert.False(OnClick.isDead);

        Random.InitState(6);
        ARScene.Tap(kl.gameObject);
        Player.Run(1.2f);
        Assert.True(In(hh, "Die") && hh.am.GetBool("Dead"));
        Assert.Equal("kl_death", ARScene.Click.clip.name);
        Assert.True(hh.EffectObj.GetComponent<ParticleSystem>().isPlaying);

        // hh is dead, so this tap must leave Click on the death clip.
        ARScene.Tap(kl.gameObject);
        Player.Run(1.2f);
        Assert.Equal("kl_death", ARScene.Click.clip.name);
    }

    [Fact]
    public void TheWKeyForcesStandbyWhichRunsTheStandbyEffectUntilLeft()
    {
        ARScene.Build();
        OnClick kl = Fighter("kl", 0);
        kl.StandByEffect = Effect("Aura");
        // W forces standby without a tap; the tap below is what ends it and stops the aura.
        Input.PressKey(KeyCode.W);
        Player.Run(0.1f);
        Assert.True(In(kl, "standby") && kl.am.GetBool("IsStandby"));
        Assert.True(kl.StandByEffect.GetComponent<ParticleSystem>().isPlaying);

        ARScene.Tap(kl.gameObject);
        Player.Frame();
        Assert.False(kl.StandByEffect.GetComponent<ParticleSystem>().isPlaying);
    }
}
