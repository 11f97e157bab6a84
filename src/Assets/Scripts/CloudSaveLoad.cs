/*
 * Sends the current progress to Google Play Games saved games, loads a save the player picks back
 * into it, and reports each outcome through the four events. Saving writes the local file first
 * and then uploads the same JSON as UTF-8 bytes. Loading replaces the in-memory fields with the
 * chosen save and writes them to the local file. Each event fires only when a listener is
 * attached.
 */
using UnityEngine;
using System.Text;
using GooglePlayGames;

// the saved progress in Google Play's saved games
public class CloudSaveLoad : MonoBehaviour
{
    public delegate void CloudEvent();
    public event CloudEvent saveSuccessful;
    public event CloudEvent saveFail;
    public event CloudEvent loadSuccessful;
    public event CloudEvent loadFail;

    MenuManager menuManager;

    void Awake()
    {
        menuManager = GetComponent<MenuManager>();
    }

    public void SaveToCloud(string savedGameName)
    {
        // Without a signed-in player nothing is saved and neither save event fires, so a caller
        // gets no answer.
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            return;
        }

        menuManager.gameAndCharacterData.SaveData();
        byte[] data = Encoding.UTF8.GetBytes(menuManager.gameAndCharacterData.ToJson());
        // The outcome arrives later through this callback, so the events fire after SaveToCloud
        // has returned.
        PlayGamesPlatform.Instance.CommitSavedGame(savedGameName, data, success =>
        {
            if (success)
            {
                if (saveSuccessful != null)
                {
                    saveSuccessful();
                }
            }
            else if (saveFail != null)
            {
                saveFail();
            }
        });
    }

    public void ShowSelectUI()
    {
        PlayGamesPlatform.Instance.ShowSelectSavedGameUI(savedGame =>
        {
            // A null save counts as a failed load, and the current progress stays untouched.
            if (savedGame == null)
            {
                if (loadFail != null)
                {
                    loadFail();
                }
                return;
            }
            menuManager.gameAndCharacterData.LoadFromJson(Encoding.UTF8.GetString(savedGame.data));
            // Written to disk at once, so the loaded progress is what the next launch reads.
            menuManager.gameAndCharacterData.SaveData();
            if (loadSuccessful != null)
            {
                loadSuccessful();
            }
        });
    }
}
