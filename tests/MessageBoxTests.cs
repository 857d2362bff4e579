/*
 * Drives message boxes through the simulated host by advancing frames and feeding clicks, keys and
 * mapped buttons. The tests check the layout, when callbacks run, that the box and every ColorMesh
 * are destroyed afterwards, and that repeated wait-dialog calls leave a single box. Each callback
 * writes its button index into mPressed.
 */
using UnityEngine;
using Xunit;

public class MessageBoxTests : GameTest {
    /// <summary>
    /// Index of the button whose callback ran: 0 for "Yes", 1 for "No, stay here"; -1 means none
    /// ran.
    /// </summary>
    int mPressed = -1;

    /// <summary>
    /// "Yes" is added first, so it is child button 0. yesType and buttonType go to AddButton for
    /// the first and second button, and tests pass -1 when they map no input. The 40 frames run
    /// before any layout assertion.
    /// </summary>
    MessageBox show(int buttonType, int yesType = -1) {
        Prefabs.addCameras();
        MessageBox box = MessageBox.Create("Quit?");
        box.AddButton("Yes", () => mPressed = 0, yesType);
        box.AddButton("No, stay here", () => mPressed = 1, buttonType);
        box.Show();
        Host.steps(40, Frame);
        return box;
    }

    [Fact]
    public void buttonsAreLaidOutAndAPressRunsItsCallbackAfterTheLeaveAnimation() {
        MessageBox box = show(-1);
        Assert.Equal(Vector3.one, box.transform.localScale);
        StretchableButton[] buttons = box.GetComponentsInChildren<StretchableButton>();
        // The buttons sit symmetrically at ±0.4 and share one width, although their labels differ
        // in length.
        Assert.Equal(-0.4f, buttons[0].transform.localPosition.x, 4);
        Assert.Equal(0.4f, buttons[1].transform.localPosition.x, 4);
        Assert.Equal(buttons[1].getWidth(), buttons[0].getWidth());

        buttons[1].GetComponent<tk2dUIItem>().SimulateClick();
        // The callback is deferred: nothing has run right after the click, and only after 20
        // frames of the leave animation is mPressed 1 and the box gone.
        Assert.Equal(-1, mPressed);
        Host.steps(20, Frame);
        Assert.Equal(1, mPressed);
        Assert.True(box == null);
        Assert.Empty(Object.FindObjectsOfType<ColorMesh>());
    }

    [Fact]
    public void backClosesTheBoxWithNoCallback() {
        MessageBox box = show(-1);
        // Escape dismisses the box without running either callback.
        Host.setKey(KeyCode.Escape, true);
        Host.steps(20, Frame);
        Assert.True(box == null);
        Assert.Equal(-1, mPressed);
    }

    [Fact]
    public void anyPlayersMappedInputPressesTheButton() {
        MessageBox box = show((int)ButtonType.MenuYes, (int)ButtonType.Logout);
        // The second button is mapped to MenuYes, so a press carrying player suffix 3 still
        // chooses it; "Yes" is mapped to Logout for the later press.
        Host.setButton("MenuYes_3", true);
        Host.step(Frame);
        // Another press or back during the leave animation keeps the first choice.
        Host.setButton("Logout_0", true);
        Host.setKey(KeyCode.Escape, true);
        Host.steps(20, Frame);
        Assert.Equal(1, mPressed);
    }

    [Fact]
    public void onlyOneWaitDialogShows() {
        Prefabs.addCameras();
        MessageBox.ShowWaitDialog();
        MessageBox.ShowWaitDialog();
        Host.steps(20, Frame);
        MessageBox[] boxes = Object.FindObjectsOfType<MessageBox>();
        Assert.Single(boxes);
        Assert.Equal("Please wait...", boxes[0]._text.text);
        MessageBox.HideWaitDialog();
        Host.steps(20, Frame);
        Assert.Empty(Object.FindObjectsOfType<MessageBox>());
    }
}
