/*
 * Holds the world map's shared state in static fields: scene components register themselves in
 * their Awake, and menus, stage markers and the bunny coordinate through them. It tracks which
 * overlay is open, so the store can hide the level select and later restore it. It also loads
 * stage scenes by number, and when the world starts it reads progress from PlayerPrefs to unlock
 * the next stage.
 */
using UnityEngine;
public static class WorldManager
{
    public static WorldBunny Bunny = null;
    public static WorldFox Fox;
    public static WorldPath Path;
    
    public static LevelSelect LevelSelect;
    public static StoreWindow StoreWindow;
    
    public static int LastStageClicked;       
    public static int LastCompleted;
    public static int LastUnlocked;
    
    static bool _levelSelectOpen;
    static bool _storeOpen;
    
    public static bool PreventClickThrough
    {
        get
        {
            if(_storeOpen)
            {
                return true;
            }
            return false;
        }
    }
    
    public static void LoadStage(int stage)
    {
        _levelSelectOpen = false;
        _storeOpen = false;
        // Saved so that the bunny starts at this stage's path node the next time the world loads.
        PlayerPrefs.SetInt("LastSelectedLevel", stage);
        
        Music.Instance.Stop();
        
        Application.LoadLevel("Level" + stage);
    }
    
    public static void InitializeWorld()
    {
        Music.Instance.Play("music_world");
        InitializeLevel();
    }

    public static void ShowLevelSelect(int level)
    {
        _levelSelectOpen = true;
        LevelSelect.Show(level);  
    }
    public static void HideLevelSelect()
    {
        _levelSelectOpen = false;
        LevelSelect.Hide();
    }
    
    public static void ShowStore()
    {
        _storeOpen = true;
        // The level select is hidden only if it is open, and HideStore uses the same flag to
        // decide whether to show it again.
        if(_levelSelectOpen)
        {
            LevelSelect.Hide(); 
        }
        
        StoreWindow.Show();
    }
    public static void HideStore()
    {
        if(_levelSelectOpen)
        {
            LevelSelect.Show();   
        }
        _storeOpen = false;
        StoreWindow.Hide();
    }
    
    static void InitializeLevel()
    {  
        LastCompleted = PlayerPrefs.GetInt("LastCompletedStage");
        LastUnlocked = PlayerPrefs.GetInt("LastUnlockedStage");
        
        // Example: completed 4 and unlocked 4 make unlocked 5, which is saved, and stage 5 is
        // animated in because it is at most 20.
        if(LastUnlocked <= LastCompleted)
        {
           PlayerPrefs.SetInt("LastUnlockedStage", LastCompleted + 1);
           LastUnlocked++;
           
           if(LastUnlocked <= 20)
           {
                GameObject go = GameObject.Find("Stage" + LastUnlocked);
                if(go != null)
                {
                    go.GetComponent<StageSelect>().ActivateLevel();
                }
            }      
        }
    }
}
