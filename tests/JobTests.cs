/*
 * Each test loads a scene through Host.Load, drives it with the same text commands a user would
 * type to Host.Run, and checks objects, transforms and sound states found through Host.Get. Play
 * and Run swap Console.Out for a StringWriter, so a test can look for printed lines such as the
 * speaker's "Fuente 4 plays". Load resets the static Engine, so two tests running at once would
 * wipe each other's scene. Waits are given in seconds and run at 60 frames a second, so timed
 * checks sit just before and just after an expected moment.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine has one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, each through the scene that the start loads and its commands.
public class JobTests
{
    /// <summary>
    /// The Altar's position in both scenes; Assert.Equal compares the struct's three floats, so a
    /// result has to sit exactly on this point.
    /// </summary>
    public static readonly Vector3 Altar = new(0, 1, 5);

    /// <summary>
    /// The loading frame is captured too, so Play's text includes the music started during Load.
    /// </summary>
    public static string Play(string scene, params string[] commands) =>
        Capture(() => Assert.True(Host.Load(scene))) + Run(commands);

    // What the commands print: Debug.Log, print and the speaker's lines.
    public static string Run(params string[] commands) => Capture(() =>
    {
        foreach (var command in commands) Host.Run(command);
    });

    static string Capture(Action act)
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            // Restored in finally, so a failing assertion doesn't leave later tests writing into
            // this test's StringWriter.
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    public static GameObject O(string name) => Host.Get(name);
    public static Vector3 At(string name) => O(name).transform.position;
    /// <summary>
    /// Sources are indexed in the order Load added them, so 6 and 9 are the music.
    /// </summary>
    public static bool Sound(int index) => O("Fuente").GetComponents<AudioSource>()[index].isPlaying;

    [Fact]
    public void PairsById()
    {
        Play("puerta", "touch Caldero 0", "touch Caldero 2", "wait 0.1");
        Assert.Equal(Altar, At("11"));
        Assert.True(Sound(2));
        Assert.False(O("0").activeSelf);
        Assert.False(O("2").activeSelf);
        // With a consumed item, and from a pair of 8 and 9, the lower item comes back.
        Run("touch Caldero 5", "touch Caldero 20", "touch Caldero 8", "touch Caldero 9", "wait 0.1");
        Assert.Equal(Altar, At("5"));
        Assert.Equal(Altar, At("8"));
        Assert.Equal(Altar, At("9"));
    }

    [Fact]
    public void BloodShowsTheHandAndBringsFifteen()
    {
        Play("puerta", "touch Caldero 7", "touch Caldero 5", "wait 1");
        Assert.True(O("Hand").activeSelf);
        Assert.Equal(Altar, At("15"));
        Assert.True(Sound(2));
        Run("wait 1.1");
        Assert.False(O("Hand").activeSelf);
    }

    [Fact]
    public void DoorGoesOnceBothResultsExist()
    {
        Play("puerta", "touch Caldero 0", "touch Caldero 2", "wait 0.1");
        Assert.True(O("puerta"));
        Run("touch Caldero 5", "touch Caldero 7", "wait 0.1");
        Assert.False(O("puerta"));
    }

    [Fact]
    public void RecipeBecomesItsResultAfterOneSecond()
    {
        Play("ritual", "touch Caldero Oso", "touch Caldero Cruz", "wait 0.1", "touch Caldero Copa", "wait 0.8");
        // After 0.9 seconds no scene object is named OsoCruz yet; the prefab of that name is
        // outside Engine.Objects, so Get throws.
        Assert.Throws<ArgumentException>(() => O("OsoCruz"));
        Assert.True(Sound(2));
        // The next ingredient waits in the cauldron for its partner.
        Assert.False(O("Copa").activeSelf);
        Run("wait 0.2");
        Assert.Equal(Altar, At("OsoCruz"));
        // Get still returns destroyed objects and the bool operator makes them false, so this
        // checks that Oso was destroyed.
        Assert.False(O("Oso"));
        Assert.False(O("Cruz"));
    }

    [Fact]
    public void OsoCruzForbidsPony()
    {
        // The 1.1-second wait lets the first recipe finish before Pony goes in.
        Play("ritual", "touch Caldero Oso", "touch Caldero Cruz", "wait 1.1", "touch Caldero Pony", "wait 0.1");
        Assert.False(O("Pony"));
    }

    [Fact]
    public void AgujaBurnsAndCuritaBringsAMano()
    {
        Play("ritual", "touch Caldero Aguja", "touch Caldero Curita", "wait 0.1");
        Assert.False(O("Aguja"));
        Assert.Equal(Altar, At("AgujaQuemada"));
        // Instantiate names the copy of the Mano prefab with "(Clone)" added.
        Assert.Equal(Altar, At("Mano(Clone)"));
    }

    [Fact]
    public void OfferingsStartTheEnding()
    {
        // The recipes of OsoCruzAguja and CopaSangre, then three offerings of four for FinalBueno.
        Play("ritual", "touch Caldero Oso", "touch Caldero Cruz", "touch Caldero Aguja", "wait 1.1",
            "touch Caldero OsoCruz", "touch Caldero AgujaQuemada", "wait 1.1", "touch Caldero Copa", "touch Caldero Sangre", "wait 1.1");
        Run("touch Ritual OsoCruzAguja", "touch Ritual CopaSangre", "touch Ritual Crayon", "wait 0.1");
        Assert.True(O("pj").GetComponent<Camera>().enabled);
        Assert.False(O("CopaSangre"));
        Run("touch Ritual Ketchup", "wait 0.1");
        Assert.False(O("pj").GetComponent<Camera>().enabled);
        Assert.True(O("cameraFinish").activeSelf);
        Assert.True(Sound(4));
    }

    [Fact]
    public void HellShot()
    {
        // The set command puts 4 straight into FinalBueno, skipping the offerings; wait 14 runs
        // 840 frames.
        var heard = Play("ritual", "set Ritual FinishRitual FinalBueno 4", "wait 14");
        Assert.Contains("Fuente 4 plays", heard);
        Assert.True(O("Infierno").activeSelf);
        Run("wait 2");
        Assert.False(O("Infierno").activeSelf);
        Assert.True(At("cameraFinish").y <= -2);
    }

    [Fact]
    public void RickyShot()
    {
        var heard = Play("ritual", "set Ritual FinishRitual finishRichard 4", "wait 1.9");
        Assert.False(O("Ricky").activeSelf);
        Assert.Contains("Fuente 5 plays", heard);
        Run("wait 0.2");
        Assert.True(O("Ricky").activeSelf);
    }

    [Fact]
    public void WitchShot()
    {
        var heard = Play("ritual", "set Ritual FinishRitual ViejaPeluda 4", "wait 13.5");
        Assert.Contains("Fuente 0 plays", heard);
        Assert.DoesNotContain("Fuente 1 plays", heard);
        // The outputs are joined so that the check below covers all 28.5 seconds.
        heard += Run("wait 15");
        Assert.False(O("Bruja").activeSelf);
        Assert.True(At("cameraFinish").y <= -6.6f);
        // Exactly one printed line may report source 1 starting.
        Assert.Single(heard.Split('\n'), l => l.Contains("Fuente 1 plays"));
    }

    [Fact]
    public void PonyShotFromTheInspector()
    {
        var heard = Play("ritual", "set pj AnimationHell auxiliar true", "wait 10");
        Assert.True(O("PonyFinal").activeSelf);
        Assert.Contains("Fuente 7 plays", heard);
        var start = At("cameraFinish");
        Run("wait 7");
        Assert.False(O("PonyFinal").activeSelf);
        // Get still finds PonyFinal while it is inactive, so its position can be compared.
        Assert.True(At("cameraFinish").x <= O("PonyFinal").transform.position.x);
        Assert.True(At("cameraFinish").z < start.z);
    }

    [Fact]
    public void CuePausesTheMusicUntilItEnds()
    {
        Play("ritual", "touch Caldero Oso", "touch Caldero Cruz", "wait 1");
        Assert.False(Sound(6));
        Assert.False(Sound(9));
        Run("wait 1.1");
        Assert.True(Sound(6));
        Assert.True(Sound(9));
        Run("set Ritual FinishRitual FinalPony 4", "touch Caldero Copa", "touch Caldero Sangre", "wait 3");
        Assert.False(Sound(6));
        Assert.False(Sound(9));
    }

    [Fact]
    public void HandsTakeAndDrop()
    {
        // The touch is delivered in the first frame of the wait and the key in the next, so the
        // item is already touching when the click comes.
        Play("ritual", "touch pj Oso", "wait 0.1", "key Mouse0", "wait 0.1");
        var oso = O("Oso");
        Assert.Equal("LeftHand", oso.transform.parent.name);
        Assert.Equal(At("LeftHand"), At("Oso"));
        Assert.True(oso.GetComponent<Rigidbody>().isKinematic);
        Assert.False(oso.GetComponent<Collider>().enabled);
        // Host.Item puts every item on layer 8; the held item is on 9 until it is dropped.
        Assert.Equal(9, oso.layer);
        Run("key Mouse0", "wait 0.1");
        Assert.False(oso.transform.parent);
        Assert.Equal(8, oso.layer);
        Assert.True(oso.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void WardrobeOpensAndCloses()
    {
        // Touch and key are queued together and both count in the same first frame.
        Play("puerta", "touch pj Ropero", "key E", "wait 0.1");
        var bools = O("Ropero").GetComponent<Animator>().bools;
        Assert.True(bools["Abrir"]);
        Assert.False(bools["Cerrar"]);
        Run("key E", "wait 0.1");
        Assert.False(bools["Abrir"]);
        Assert.True(bools["Cerrar"]);
    }

    [Fact]
    public void LetterHidesAndShows()
    {
        // Carta starts active, as Make leaves every object, so the first Q hides it.
        Play("puerta", "key Q", "wait 0.1");
        Assert.False(O("Carta").activeSelf);
        Run("key Q", "wait 0.1");
        Assert.True(O("Carta").activeSelf);
    }

    [Fact]
    public void SpinsRotateFactorDegreesASecond()
    {
        Play("puerta");
        var before = O("Molino").transform.eulerAngles.y;
        Run("wait 1");
        // 60 frames of 1/60 second; the last argument compares to one decimal place.
        Assert.Equal(90, O("Molino").transform.eulerAngles.y - before, 1);
        // x spins past 90: 135 degrees read back as x 45, upside down (z 180).
        Run("set Molino RotateObject roty false", "set Molino RotateObject rotx true", "wait 1.5");
        Assert.Equal(45, O("Molino").transform.eulerAngles.x, 1);
        Assert.Equal(180, O("Molino").transform.eulerAngles.z, 1);
    }
}
