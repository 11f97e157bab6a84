/*
 * Tests that skin choices for several characters fold into one long value, with a later choice for
 * the same character replacing the earlier one.
 */
using Xunit;

public class SavedProgressTests
{
    [Fact]
    public void SkinChoiceIsKeptPerCharacterInOneValue()
    {
        Skins skins = new Skins();
        long master = skins.GetNewMasterValueWithThisSkinForThisCharacter(0, 3, 2);
        master = skins.GetNewMasterValueWithThisSkinForThisCharacter(master, 8, 5);
        // Character 3 is set a second time, so its expected skin is 1 rather than 2.
        master = skins.GetNewMasterValueWithThisSkinForThisCharacter(master, 3, 1);
        master = skins.GetNewMasterValueWithThisSkinForThisCharacter(master, 4, 25);

        Assert.Equal(1, skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(3, master));
        Assert.Equal(25, skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(4, master));
        Assert.Equal(5, skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(8, master));
        // Character 0 never received a skin, so it is expected to read as 0.
        Assert.Equal(0, skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(0, master));
    }
}
