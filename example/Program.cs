// The start: loads the first level and steps frames with scripted input, printing what the game's
// code computed.
using System;
using UnityEngine;

public static class Program {
    /// <summary>
    /// Each step advances the game by one frame at 60 frames per second.
    /// </summary>
    const float Frame = 1f / 60f;

    public static int Main() {
        Prefabs.addAssets();
        Prefabs.addLevels();
        Application.LoadLevel("level1");
        // Two frames let the level's Start methods run, among them GameController.Start, which
        // spawns the player and creates the HUDs, before the player is read.
        Host.steps(2, Frame);

        PlayerManager players = PlayerManager.getInstance();
        PlayerController main = players.getMainPlayer();
        Console.WriteLine("Level start: " + Application.loadedLevelName);
        Console.WriteLine("  player 0 at " + main.transform.position + ", life " + main.getLife() + "/" + main.getStartLife()
            + ", weapon " + main.getUsedWeapon().name);
        printHuds();

        Console.WriteLine("Player 1 presses Fire:");
        // The button is held for exactly one frame, so the button-down check fires once for index
        // 1.
        Host.setButton("Fire_1", true);
        Host.step(Frame);
        Host.setButton("Fire_1", false);
        // 60 frames give one second of game time for the join to take effect.
        Host.steps(60, Frame);
        PlayerController second = players.getPlayerAtIndex(1);
        // getMainPlayer picks the lowest index present, so it stays 0 while player 0 exists.
        Console.WriteLine("  player 1 joined at " + second.transform.position + ", life " + second.getLife() + ", main is player "
            + players.getMainPlayer().getPlayerIndex());
        printHuds();
        // Host.requests holds the WWW requests the game made, here the analytics calls; each is
        // printed with its form fields.
        foreach (WWW request in Host.requests) {
            Console.Write("  analytics request to " + request.url + ":");
            foreach (System.Collections.Generic.KeyValuePair<string, string> field in request.fields) {
                Console.Write(" " + field.Key + "=" + field.Value);
            }
            Console.WriteLine();
        }

        Coin coin = UnityEngine.Object.FindObjectsOfType<Coin>()[0];
        // The contact goes to the coin's CoinTrigger child, not to the coin itself.
        touch(main, coin.GetComponentsInChildren<CoinTrigger>()[0].gameObject);
        // Unity's overloaded == reports a destroyed object as null.
        Console.WriteLine("Main player touches the coin: coin removed = " + (coin == null));

        CameraTrigger cameraTrigger = UnityEngine.Object.FindObjectsOfType<CameraTrigger>()[0];
        tk2dCamera gameCamera = GameController.getInstance()._gameCamera.GetComponent<tk2dCamera>();
        touch(main, cameraTrigger.gameObject);
        Console.Write("Main player touches the camera trigger: zoom");
        // Five readings ten frames apart, from the frame of the touch to 40 frames later.
        for (int i = 0; i < 4; i++) {
            Console.Write(" " + gameCamera.ZoomFactor.ToString("0.###"));
            Host.steps(10, Frame);
        }
        Console.WriteLine(" " + gameCamera.ZoomFactor.ToString("0.###") + ", camera at " + gameCamera.transform.position);

        ExitArea exit = UnityEngine.Object.FindObjectsOfType<ExitArea>()[0];
        touch(main, exit.gameObject);
        Console.WriteLine("Main player touches the exit to " + exit._levelToLoad + " at spawn " + exit._levelSpawnId);
        int frames = 0;
        // The 600-frame cap, ten seconds, stops the loop if level2 never loads; frames counts the
        // steps taken.
        while (Application.loadedLevelName != "level2" && frames < 600) {
            Host.step(Frame);
            frames++;
        }
        Console.WriteLine("  the screen fades and " + Application.loadedLevelName + " loads after " + frames + " frames");
        // Two more frames let level2's Start methods spawn the players before they are read.
        Host.steps(2, Frame);
        SpawnManager spawnManager = SpawnManager.getInstance();
        Console.WriteLine("  spawn id " + spawnManager.getSpawnPointId() + "; saved level " + spawnManager.getSavedLevel()
            + ", saved spawn id " + spawnManager.getSavedSpawnPointId());
        // Indexes 0 to 3 are checked, and empty ones are skipped.
        for (int i = 0; i < PlayerManager.getMaxPlayerCount(); i++) {
            PlayerController player = players.getPlayerAtIndex(i);
            if (player != null) {
                Console.WriteLine("  player " + i + " (" + player.getPlayerName() + ") at " + player.transform.position + ", life " + player.getLife());
            }
        }
        printHuds();
        return 0;
    }

    // Moves the player onto the object and reports the contact, as physics would.
    static void touch(PlayerController player, GameObject target) {
        player.transform.position = target.transform.position;
        // SendMessage calls the named method on each component of the target, passing the
        // BoxCollider2D the player prefab was given.
        target.SendMessage("OnTriggerEnter2D", player.collider2D);
    }

    static void printHuds() {
        // One line is printed for each HUD object in the scene.
        foreach (PlayerHud hud in UnityEngine.Object.FindObjectsOfType<PlayerHud>()) {
            Console.WriteLine("  HUD at " + hud.transform.position + ": panel scale " + hud._playerHud.transform.localScale.x.ToString("0.##")
                + ", join prompt scale " + hud._startMessage.transform.localScale.x.ToString("0.##"));
        }
    }
}
