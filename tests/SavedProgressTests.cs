using System.IO;
using Xunit;

public class SavedProgressTests
{
    [Fact]
    public void SkinChoiceIsKeptPerCharacterInOneValue()
    {
        Skins skins = new Skins();
        long master = skins.GetNewMasterValueWithThisSkinForThisCharacter(0, 3, 2);
        master = skins.GetNewMasterValueWithThisSkinForThisCharacter(master, 8, 5);
        master = skins.GetNewMasterValueWithThisSkinForThisCharacter(master, 3, 1);

        Assert.Equal(1, skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(3, master));
        Assert.Equal(5, skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(8, master));
        Assert.Equal(0, skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(0, master));
    }

    [Fact]
    public void FirstLaunchHasDefaultsAndSavedProgressLoadsAgain()
    {
        using (Game game = new Game())
        {
            GameAndCharacterData data = new GameAndCharacterData();
            Assert.True(data.firstLaunch);
            Assert.True(data.thisCharacterUnlocked[0]);
            Assert.False(data.thisCharacterUnlocked[1]);
            Assert.True(data.thisDungeonUnlocked[0]);
            Assert.Equal(new[] { 20, 20, 20 }, data.threePowersSelected);

            data.firstLaunch = false;
            data.totalGoldInPosession = 1234;
            data.thisPowerSelected[4] = true;
            data.SaveData();

            GameAndCharacterData loaded = new GameAndCharacterData();
            Assert.False(loaded.firstLaunch);
            Assert.Equal(1234, loaded.totalGoldInPosession);
            Assert.Equal(new[] { 4, 20, 20 }, loaded.threePowersSelected);
        }
    }
}
