using Xunit;
using static JobTests;

// The rules that the jobs rest on, grouped by script.
public class ChoicesRules
{
    [Fact]
    public void ItemZeroComesBackOnlyUntilTwelveExists()
    {
        // Pairing 0 with 7 before any 12 exists returns both to the altar unchanged.
        Play("puerta", "touch Caldero 0", "touch Caldero 7", "wait 0.1");
        Assert.Equal(Altar, At("0"));
        Assert.Equal(Altar, At("7"));
        // Pairing 1 with 2 makes 12 and is expected to give Sound(3); after that, the same 0 and 7
        // pair keeps 7 active but consumes 0.
        Run("touch Caldero 1", "touch Caldero 2", "wait 0.1", "touch Caldero 0", "touch Caldero 7", "wait 0.1");
        Assert.True(Sound(3));
        Assert.Equal(Altar, At("12"));
        Assert.True(O("7").activeSelf);
        Assert.False(O("0").activeSelf);
    }

    [Fact]
    public void FourMakesThirteenAndFourteenButNotOnceSixteenExists()
    {
        // Two chains each end in a pair with 4: 11 with 4 makes 13, and 12 with 4 makes 14.
        Play("puerta", "touch Caldero 0", "touch Caldero 2", "wait 0.1", "touch Caldero 4", "touch Caldero 11", "wait 0.1");
        Assert.Equal(Altar, At("13"));
        Play("puerta", "touch Caldero 1", "touch Caldero 2", "wait 0.1", "touch Caldero 4", "touch Caldero 12", "wait 0.1");
        Assert.Equal(Altar, At("14"));
        // Pairing 6 with 7 makes 16, again with Sound(3).
        Play("puerta", "touch Caldero 6", "touch Caldero 7", "wait 0.1");
        Assert.Equal(Altar, At("16"));
        Assert.True(Sound(3));
        // With 16 present, the steps that made 14 earlier now send 4 back to the altar, consume 12
        // and make no 14.
        Run("touch Caldero 1", "touch Caldero 2", "wait 0.1", "touch Caldero 4", "touch Caldero 12", "wait 0.1");
        Assert.Equal(Altar, At("4"));
        Assert.False(O("12").activeSelf);
        Assert.NotEqual(Altar, At("14"));
    }

    [Fact]
    public void ThreeAloneTurnsIntoFourAndHighIdsAreConsumed()
    {
        // Item 3 needs no partner: one touch removes it, and 4 stands on the altar.
        Play("puerta", "touch Caldero 3", "wait 0.1");
        Assert.False(O("3").activeSelf);
        Assert.Equal(Altar, At("4"));
        // Id 20 is consumed on its own, and the next pair, 0 with 2, gives 11.
        Run("touch Caldero 20", "wait 0.1", "touch Caldero 0", "touch Caldero 2", "wait 0.1");
        Assert.False(O("20").activeSelf);
        Assert.Equal(Altar, At("11"));
    }
}

public class CauldronRules
{
    [Fact]
    public void TazaSangreUsesCueThreeAndBlocksCopaAndPony()
    {
        // The 1.1 second wait lets the Taza and Sangre result form, so Copa and Pony, touched
        // afterwards, are expected to be gone.
        Play("ritual", "touch Caldero Taza", "touch Caldero Sangre", "wait 1.1");
        Assert.True(Sound(3));
        Assert.Equal(Altar, At("TazaSangre"));
        Run("touch Caldero Copa", "touch Caldero Pony", "wait 0.1");
        Assert.False(O("Copa"));
        Assert.False(O("Pony"));
    }

    [Fact]
    public void EveryResultKeepsBlockingOnceSeveralExist()
    {
        // Two results form, Oso with Cruz and Copa with Sangre, before Taza and Pony are touched
        // one at a time.
        Play("ritual", "touch Caldero Oso", "touch Caldero Cruz", "wait 1.1", "touch Caldero Copa", "touch Caldero Sangre", "wait 1.1");
        Run("touch Caldero Taza", "wait 0.1", "touch Caldero Pony", "wait 0.1");
        Assert.False(O("Taza"));
        Assert.False(O("Pony"));
    }

    [Fact]
    public void WrongPairComesBackAtOnce()
    {
        // A mismatched pair is settled within 0.05 seconds: Oso stays active, and both items are
        // back on the altar.
        Play("ritual", "touch Caldero Oso", "touch Caldero Sangre", "wait 0.05");
        Assert.True(O("Oso").activeSelf);
        Assert.Equal(Altar, At("Oso"));
        Assert.Equal(Altar, At("Sangre"));
    }

    [Fact]
    public void PairWithoutPolyMorphComesBackAfterHalfASecondAndIgnoresAThird()
    {
        // After 0.2 seconds, Cruz and Sangre are still held, and Copa, touched meanwhile, stays
        // active and off the altar.
        Play("ritual", "touch Caldero Cruz", "touch Caldero Sangre", "wait 0.2", "touch Caldero Copa", "wait 0.2");
        Assert.False(O("Cruz").activeSelf);
        Assert.True(O("Copa").activeSelf);
        // About 0.4 seconds after the pair was touched, both are back on the altar.
        Run("wait 0.2");
        Assert.Equal(Altar, At("Cruz"));
        Assert.Equal(Altar, At("Sangre"));
        Assert.NotEqual(Altar, At("Copa"));
        // The restart is queued once: the next ingredient waits for its partner.
        Run("touch Caldero Copa", "wait 0.6");
        Assert.False(O("Copa").activeSelf);
    }
}

public class PlayerRules
{
    [Fact]
    public void OnlyTheFirstEndingInOrderStartsWhenTwoReachFour()
    {
        // Both endings are set to 3 before Ketchup is touched; FinalSatan is heard and FinalVieja
        // is not, so FinalBueno, set first, takes precedence.
        var heard = Play("ritual", "set Ritual FinishRitual FinalBueno 3", "set Ritual FinishRitual ViejaPeluda 3", "touch Ritual Ketchup", "wait 0.1");
        Assert.Contains("FinalSatan", heard);
        Assert.DoesNotContain("FinalVieja", heard);
    }

    [Fact]
    public void EachHandHoldsOneObject()
    {
        // After Oso is picked up and both mouse buttons are pressed, the right hand ends empty.
        Play("ritual", "touch pj Oso", "wait 0.1", "key Mouse0", "wait 0.1", "key Mouse1", "wait 0.1");
        Assert.Equal(0, O("RightHand").transform.childCount);
        // Taza then goes through the left button, leaving the left hand empty and Taza with no
        // parent.
        Run("touch pj Taza", "wait 0.1", "key Mouse0", "wait 0.1");
        Assert.Equal(0, O("LeftHand").transform.childCount);
        Assert.False(O("Taza").transform.parent);
    }

    [Fact]
    public void WardrobeKeyDoesNothingOutside()
    {
        // E is pressed before entering Ropero and again after leaving it, and the Animator records
        // no bool either time.
        Play("puerta", "key E", "wait 0.1", "touch pj Ropero", "leave pj Ropero", "wait 0.1", "key E", "wait 0.1");
        Assert.Empty(O("Ropero").GetComponent<UnityEngine.Animator>().bools);
    }
}
