/*
 * Sends analytics screen views and events. The main menu is reported on load; the world name and
 * game mode are reported once after leaving the menu. Kill, chest, TNT, sleep and gift events
 * arrive through the SendEvent methods, which are invoked by name through SendMessage or
 * BroadcastMessage. The scene is re-read every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelReporter : MonoBehaviour
{
    public GoogleAnalyticsV4 googleAnalytics;
    Scene scene;
    /// <summary>
    /// True while a world report is still due; it starts true so the first non-menu scene gets
    /// reported.
    /// </summary>
    bool give = true;
    void Start()
    {

        // Start reports only the menu; a game scene is reported by the first Update.
        scene = SceneManager.GetActiveScene();
        if (scene.name == "Main Menu")
        {
            googleAnalytics.LogScreen(new AppViewHitBuilder()
            .SetScreenName("Main Menu"));
        }

    }

    void Update()
    {
        scene = SceneManager.GetActiveScene();
        // On returning to the menu it logs the menu again and rearms the world report, which is
        // sent once, outside the menu.
        if (scene.name == "Main Menu" && give == false)
        {
            give = true;
            googleAnalytics.LogScreen(new AppViewHitBuilder()
            .SetScreenName("Main Menu"));
        }
        else if (give == true && scene.name != "Main Menu")
        {
            googleAnalytics.LogScreen(new AppViewHitBuilder()
                .SetScreenName(PauseGUI.worldName));
            give = false;
            // Mode 0 is reported as Survival and every other value as Creative.
            if (mainMenuManager._gameMode == 0)
            {
                googleAnalytics.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Game Mode")
                    .SetEventAction("Survival"));
            }
            else
            {
                googleAnalytics.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Game Mode")
                    .SetEventAction("Creative"));
            }
        }
    }
    /// <summary>
    /// Reached by message, as in healthSystem's death broadcast of "Me"; the argument becomes the
    /// action under the Kill category.
    /// </summary>
    void SendEvent(string eventAction)
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Kill")
            .SetEventAction(eventAction));
    }

    void SendEventChest(string eventAction)
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Chest")
            .SetEventAction(eventAction));
    }

    void SendEventTNT(string eventAction)
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("TNT")
            .SetEventAction(eventAction));
    }

    void SendEventSleep(string eventAction)
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Night")
            .SetEventAction(eventAction));
    }

    void SendEventGift(string eventAction)
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Gift")
            .SetEventAction(eventAction));
    }
}
