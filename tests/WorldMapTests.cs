/*
 * Checks the world map: stage unlocking, the walks of the bunny and fox, the level select and
 * store windows, ads and the corner viewport. Each test starts from Map with chosen saved
 * progress, drives the map with click and send commands, and reads window state through Open.
 * Walks are bounded by Until, whose condition also asserts on every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class WorldMapTests
{
    [Fact]
    public void OpeningTheMapUnlocksTheNextStageAndShowsItsMarker()
    {
        Map();
        Follow camera = Camera.main.GetComponent<Follow>();
        Assert.Contains("Music plays music_world", Output);
        Assert.Equal(1, PlayerPrefs.GetInt("LastUnlockedStage"));
        Assert.Equal("Stage1", camera.Target.name);
        Run("wait 2.5");
        Assert.Equal("WorldBunny", camera.Target.name);
        Assert.Equal(Vector3.one, Find("Stage1").transform.localScale);
        Assert.Equal("2", Find("Stage2").transform.FindChild("StageTxt").GetComponent<TextMesh>().text);
        Assert.True(Find("Stage1").GetComponent<SpriteRenderer>().enabled);
        // Stage 2 is still locked: its sprite is hidden, and clicking it neither moves the bunny
        // nor opens the level select.
        Assert.False(Find("Stage2").GetComponent<SpriteRenderer>().enabled);

        Run("click Stage2");
        Run("wait 4");
        Assert.Equal(Vector3.zero, Find("WorldBunny").transform.position);
        Assert.False(Open("LevelSelect"));
    }

    [Fact]
    public void TheBunnyAndTheFoxStandAtTheLastStagePlayed()
    {
        Map(completed: 1, selected: 2);
        Run("wait 0.1");
        // Last selected stage 2 puts both at its marker, x 6.
        Assert.Equal(new Vector3(6, 0, 0), Find("WorldBunny").transform.position);
        Assert.Equal(new Vector3(6, 0, 0), Find("WorldFox").transform.position);
    }

    [Fact]
    public void AClickWalksTheBunnyToTheStageWithTheFoxBehindThenOpensTheLevelSelect()
    {
        Map(completed: 2);
        Transform bunny = Find("WorldBunny").transform, fox = Find("WorldFox").transform;
        Run("click Stage3");
        Run("wait 1");
        // This click lands mid-walk and is ignored: the bunny keeps going right to Stage3 at x 12,
        // with the fox behind.
        Run("click Stage1");
        float lastX = 0;
        Until(() =>
        {
            Assert.True(bunny.position.x >= lastX && bunny.localScale.x > 0 && fox.position.x <= bunny.position.x);
            lastX = bunny.position.x;
            return Open("LevelSelect");
        }, 10);
        Assert.Equal(new Vector3(12, 0, 0), bunny.position);
        Assert.InRange(fox.position.x, 10, 11.5f);
        Assert.Equal("Stage 3", Find("Title").GetComponent<UILabel>().text);
        Assert.Equal(3, WorldManager.LastStageClicked);
    }

    [Fact]
    public void PlayLoadsTheStageAndCloseHidesTheLevelSelect()
    {
        Map();
        Run("click Stage1");
        Run("send LevelSelect Close");
        Assert.False(Open("LevelSelect"));
        Run("click Stage1");
        Assert.True(Open("LevelSelect"));

        Run("send LevelSelect Play");
        // Play loads Level1 at once, saves the choice and stops the map music.
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("LastSelectedLevel"));
        Assert.False(Find("Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheStoreHidesTheLevelSelectBlocksStagesAndSellsNothingUnpaid()
    {
        Map();
        Run("click Stage1");
        Run("send StoreWindow Open");
        Assert.True(Open("StoreWindow"));
        Assert.False(Open("LevelSelect"));
        // With the store open, stage clicks don't reopen the level select; closing the store
        // restores it because it was open.
        Run("click Stage1");
        Assert.False(Open("LevelSelect"));

        Run("send StoreWindow BuyNoAds");
        Assert.Contains("no_ads not bought: unpaid", Output);
        Assert.Equal(0, Soomla.Store.StoreInventory.GetItemBalance(Settings.Store.NO_ADS.ItemId));

        Run("send StoreWindow Close");
        Assert.False(Open("StoreWindow"));
        Assert.True(Open("LevelSelect"));
    }

    [Fact]
    public void EveryReturnButTheFirstShowsAnAdUnlessNoAdsIsOwned()
    {
        Map();
        // Map resets Output and its first show has no ad; a reload shows one.
        Assert.DoesNotContain("Ad:", Output);
        Load("WorldMap");
        Assert.Contains("Ad: interstitial shown", Output);

        Map();
        Soomla.Store.StoreInventory.GiveItem(Settings.Store.NO_ADS.ItemId, 1);
        Load("WorldMap");
        // Taking the item back leaves later tests without no-ads; the check covers only output
        // since the second Map.
        Soomla.Store.StoreInventory.GiveItem(Settings.Store.NO_ADS.ItemId, -1);
        Assert.DoesNotContain("Ad:", Output);
    }

    [Fact]
    public void TheViewportFitsItsMarkersTheCritterWandersAndParticlesDrawInFront()
    {
        Map();
        Run("wait 1.5");
        Camera corner = Find("ViewportCamera").GetComponent<Camera>();
        // Viewport values are compared to three decimals.
        Assert.Equal(0.05f, corner.rect.x, 3);
        Assert.Equal(0.7f, corner.rect.y, 3);
        Assert.Equal(0.2f, corner.orthographicSize, 3);

        Transform critter = Find("Critter").transform;
        // The critter has moved off (6, 3, 0) but stays within 2 units in x and 1 in y of it.
        Assert.NotEqual(new Vector3(6, 3, 0), critter.position);
        Assert.InRange(critter.position.x, 4, 8);
        Assert.InRange(critter.position.y, 2, 4);
        Assert.Equal("Foreground", Find("Particles").GetComponent<Renderer>().sortingLayerName);
    }

    [Fact]
    public void StoreClosedReopensTheLevelSelectOnlyIfItWasOpen()
    {
        Map();
        Run("send StoreWindow Open");
        Run("send StoreWindow Close");
        Assert.False(Open("LevelSelect"));
        Run("click Stage1");
        // Closing the store turns click-through blocking off again, so a stage click works.
        Assert.False(WorldManager.PreventClickThrough);
        Assert.True(Open("LevelSelect"));
    }

    [Fact]
    public void AStageUnlocksOncePerCompletedStage()
    {
        Map(completed: 1);
        Assert.Equal(2, PlayerPrefs.GetInt("LastUnlockedStage"));
        Run("wait 2.5");
        Load("WorldMap");
        // Reloading doesn't unlock another stage, and the camera goes straight to the bunny.
        Assert.Equal(2, PlayerPrefs.GetInt("LastUnlockedStage"));
        Assert.Equal("WorldBunny", Camera.main.GetComponent<Follow>().Target.name);
        Run("wait 0.1");
        Assert.True(Find("Stage2").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void WalkingBackVisitsEachPointInNameOrder()
    {
        Map(completed: 2, selected: 3);
        Transform bunny = Find("WorldBunny").transform;
        List<Vector3> visited = new List<Vector3> { bunny.position };
        Run("click Stage1");
        Until(() =>
        {
            // Away from its start at x 12, the bunny faces left at every frame of the way back.
            Assert.True(bunny.localScale.x < 0 || bunny.position.x == 12);
            if (visited.Count == 0 || visited[visited.Count - 1] != bunny.position)
                visited.Add(bunny.position);
            return Open("LevelSelect");
        }, 20);
        foreach (Transform point in WorldManager.Path.PathOrder)
            Assert.Contains(point.position, visited);
        // (10, -1, 0) before (8, -1, 0) fits a walk from x 12 down to 0.
        Assert.True(visited.IndexOf(new Vector3(10, -1, 0)) < visited.IndexOf(new Vector3(8, -1, 0)));
        Assert.Equal(Vector3.zero, bunny.position);
    }
}
