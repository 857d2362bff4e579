/*
 * Checks that camera triggers move and zoom the game camera. Each test fires a trigger, either
 * directly or by sending a contact, then runs 60 frames (one second of game time) before reading
 * the tk2d camera's zoom and position.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest {
    /// <summary>
    /// The tk2d component on the controller's game camera, whose ZoomFactor the asserts read.
    /// </summary>
    static tk2dCamera gameCamera() {
        return GameController.getInstance()._gameCamera.GetComponent<tk2dCamera>();
    }

    [Fact]
    public void areaTriggerFitsTheAreaOnScreenCentredOnIt() {
        GameController controller = Prefabs.addCameras();
        // A 2:1 screen. The 40 by 10 area is wider than that, so its width, not its height, limits
        // the fit.
        controller._gameCamera.pixelWidth = 2000;
        controller._gameCamera.pixelHeight = 1000;
        GameObject area = new GameObject("Area");
        area.transform.position = new Vector3(30f, 5f, 0f);
        BoxCollider2D box = area.AddComponent<BoxCollider2D>();
        box.size = new Vector2(40f, 10f);
        // The area's centre is its position plus the box centre: (30 + 1, 5) = (31, 5). The camera
        // ends there at its depth of -10.
        box.center = new Vector2(1f, 0f);
        CameraAreaTrigger trigger = Prefabs.addTrigger<CameraAreaTrigger>("AreaTrigger", null);
        trigger._area = area;
        trigger._useMoveSpeed = true;
        trigger._directMoveSpeed = true;
        Host.steps(2, Frame);
        // Within these two frames the trigger's start has hidden the area object.
        Assert.False(area.activeSelf);

        trigger.forceTrigger();
        Host.steps(60, Frame);
        Assert.Equal(0.5f, gameCamera().ZoomFactor);
        Assert.Equal(new Vector3(31f, 5f, -10f), gameCamera().transform.position);
    }

    [Fact]
    public void cameraTriggerSetsAndAResetOverridesTheSet() {
        startLevel();
        CameraTrigger set = Object.FindObjectsOfType<CameraTrigger>()[0];
        set._target = new GameObject("Target").transform;
        set._target.position = new Vector3(50f, 0f, 0f);
        set._useOffset = true;
        set._offset = new Vector2(0f, 1f);
        set._useMoveSpeed = true;
        set._directMoveSpeed = true;
        touch(set, player(0));
        Host.steps(60, Frame);
        Assert.Equal(0.5f, gameCamera().ZoomFactor);
        Assert.Equal(new Vector3(50f, 1f, -10f), gameCamera().transform.position);

        CameraTrigger reset = Prefabs.addTrigger<CameraTrigger>("Reset", null);
        reset._useZoom = true;
        reset._zoomFactor = 2f;
        // The reset flags win over _zoomFactor = 2, so the zoom goes back to 1 and the camera back
        // to (0, 0, -10).
        reset._resetZoom = true;
        reset._resetTarget = true;
        reset._resetOffset = true;
        reset._resetMoveSpeed = true;
        reset._directMoveSpeed = true;
        touch(reset, player(0));
        Host.steps(60, Frame);
        Assert.Equal(1f, gameCamera().ZoomFactor);
        Assert.Equal(new Vector3(0f, 0f, -10f), gameCamera().transform.position);
    }

    [Fact]
    public void secondaryPlayersAreIgnoredWhileOtherCollidersFire() {
        startLevel();
        SpawnManager.getInstance().insertNewPlayer(1);
        CameraTrigger trigger = Object.FindObjectsOfType<CameraTrigger>()[0];
        // Player 1 is not the main player, so its contact changes nothing. The exit area's
        // collider then fires the same trigger.
        touch(trigger, player(1));
        Host.steps(60, Frame);
        Assert.Equal(1f, gameCamera().ZoomFactor);
        touch(trigger, Object.FindObjectsOfType<ExitArea>()[0]);
        Host.steps(60, Frame);
        Assert.Equal(0.5f, gameCamera().ZoomFactor);
    }
}
