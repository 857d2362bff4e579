/*
 * Covers level loading and saved state: where players spawn and with what life, how HUDs show a
 * player or a join prompt, and how Fire on a free HUD inserts a player and sends one tracking
 * request. It also covers how a spawn id and player state survive a reload, when the config
 * overrides abilities, and how an exit saves and then loads its destination.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
    static PlayerHud[] huds() {
        return Object.FindObjectsOfType<PlayerHud>();
    }

    [Fact]
    public void levelStartSpawnsThePlayersAndCreatesTheHuds() {
        startLevel();
        Assert.Equal(new Vector3(0f, 0f, 0f), player(0).transform.position);
        Assert.Equal(10, player(0).getLife());
        Assert.True(player(1) == null);
        // Four HUDs, one per player slot. Only player 0's shows its panel; the other three show
        // the join prompt.
        Assert.Equal(4, huds().Length);
        Assert.Equal(new[] { 1f, 0f, 0f, 0f }, huds().Select(h => h._playerHud.transform.localScale.x));
        Assert.Equal(new[] { 0f, 1f, 1f, 1f }, huds().Select(h => h._startMessage.transform.localScale.x));
    }

    [Fact]
    public void fireOnAFreeHudInsertsAPlayerThereAndLogsIt() {
        startLevel();
        player(0).transform.position = new Vector3(1f, 2f, 0f);
        // Pressed for one frame, then released. The 40 frames after it let the HUD's scale tween
        // finish.
        Host.setButton("Fire_3", true);
        Host.step(Frame);
        Host.setButton("Fire_3", false);
        Host.steps(40, Frame);
        Assert.Equal(new Vector3(1f, 2f, 0f), player(3).transform.position);
        Assert.Equal("Yellow", player(3).getPlayerName());
        Assert.Equal(1f, huds()[3]._playerHud.transform.localScale.x);
        Assert.Equal(0f, huds()[3]._startMessage.transform.localScale.x);
        // The new player appears at player 0's position, (1, 2). Host records exactly one request:
        // its ea field is Joined and its tid is the tracking id.
        Assert.Equal("Joined", Host.requests.Single().fields["ea"]);
        Assert.Equal(Prefabs.TrackingId, Host.requests[0].fields["tid"]);
    }

    [Fact]
    public void spawnLinesUpThePlayersInUseAndRaisesLifeToTheMinimum() {
        Host.addLevel("a", () => {
            Prefabs.addCameras();
            Prefabs.addSpawn("first", new Vector3(-5f, 0f, 0f), 1f);
            Prefabs.addSpawn("s", new Vector3(10f, 0f, 0f), 1f);
        });
        Application.LoadLevel("a");
        Host.steps(2, Frame);
        // The config's spawn id "start" is not in this level: the first spawn serves.
        Assert.Equal(-5f, player(0).transform.position.x);
        SpawnManager spawnManager = SpawnManager.getInstance();
        spawnManager.insertNewPlayer(1);
        spawnManager.insertNewPlayer(2);
        player(0).setLife(1);
        // Player 1 is destroyed before saving, so only players 0 and 2 are in use when the level
        // reloads at spawn s.
        Object.Destroy(player(1).gameObject);
        spawnManager.savePlayersState();
        spawnManager.setSpawnPointId("s");
        Application.LoadLevel("a");
        Host.steps(2, Frame);
        // Player 2 is lined up 0.75 from the spawn at 10, at 9.25. Player 0's saved life of 1 is
        // raised to 3, while its start life stays 10.
        Assert.Equal(10f, player(0).transform.position.x);
        Assert.Equal(9.25f, player(2).transform.position.x);
        Assert.True(player(1) == null);
        Assert.Equal(3, player(0).getLife());
        Assert.Equal(10, player(0).getStartLife());
    }

    [Fact]
    public void savedStateReadsBackAndDefaultsWhenNothingIsSaved() {
        SpawnManager spawnManager = SpawnManager.getInstance();
        // With nothing saved yet, the level name is empty, the spawn id is start and a life is 10.
        Assert.Equal("", spawnManager.getSavedLevel());
        Assert.Equal("start", spawnManager.getSavedSpawnPointId());
        Assert.Equal(10, spawnManager.getSavedPlayerLife(3));
        spawnManager.setPlayerLife(3, 4);
        spawnManager.setPlayerUsedWeapon(3, 1);
        spawnManager.setSpawnPointId("door");
        spawnManager.saveCurrentState("level2");
        Assert.Equal("level2", spawnManager.getSavedLevel());
        Assert.Equal("door", spawnManager.getSavedSpawnPointId());
        Assert.Equal(4, spawnManager.getSavedPlayerLife(3));
        Assert.Equal(1, spawnManager.getSavedPlayerWeapon(3));
    }

    [Fact]
    public void abilitiesChangeOnlyWhenTheConfigOverridesThem() {
        PlayerManager players = PlayerManager.getInstance();
        players.setAbility(PlayerManager.AbilityType.Roll, false);
        SpawnManager.getInstance().updateAbilities();
        Assert.True(players.hasAbility(PlayerManager.AbilityType.Roll));

        // With the config as shipped, updateAbilities turns Roll back on. With weapon followed by
        // false, Roll keeps the false set here.
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "config", "player_config.txt");
        string config = File.ReadAllText(file);
        File.WriteAllText(file, config.Replace("weapon\ntrue", "weapon\nfalse"));
        try {
            // Releasing the manager makes the next getInstance read the changed file. The finally
            // puts the shipped text back for the other tests.
            SpawnManager.release();
            players.setAbility(PlayerManager.AbilityType.Roll, false);
            SpawnManager.getInstance().updateAbilities();
        } finally {
            File.WriteAllText(file, config);
        }
        Assert.False(players.hasAbility(PlayerManager.AbilityType.Roll));
    }

    [Fact]
    public void exitSavesTheStateFadesAndLoadsTheDestination() {
        startLevel();
        SpawnManager.getInstance().insertNewPlayer(1);
        ExitArea exit = Object.FindObjectsOfType<ExitArea>()[0];
        // Only the main player can use an exit.
        touch(exit, player(1));
        Assert.Equal("", SpawnManager.getInstance().getSavedLevel());

        // The state is saved at the contact, but the level changes only after 30 frames, half a
        // second.
        touch(exit, player(0));
        Assert.Equal("level2", SpawnManager.getInstance().getSavedLevel());
        Assert.Equal("door", SpawnManager.getInstance().getSavedSpawnPointId());
        Assert.Equal("level1", Application.loadedLevelName);
        Host.steps(30, Frame);
        Assert.Equal("level2", Application.loadedLevelName);
        Assert.Equal(new Vector3(20f, 0f, 0f), player(0).transform.position);
        // Player 1 lines up 0.75 to the right of player 0 at the door.
        Assert.Equal(new Vector3(20.75f, 0f, 0f), player(1).transform.position);
    }
}
