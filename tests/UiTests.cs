/*
 * Exercises UI components one at a time on the simulated host: timed screen flashes, progress bar
 * easing, stick and hover selection in menus, store highlights under a shared alpha, button
 * sizing, analytics request fields and smoke shader values. Helpers build bare menu items,
 * selection controllers and named child parts, so each test wires only the fields it needs. Frame
 * counts and time steps are chosen to land on either side of each delay or fade.
 */
using UnityEngine;
using Xunit;

public class UiTests : GameTest {
    [Fact]
    public void screenFlashCoversEndsAndRemovesItsLayer() {
        Prefabs.addCameras();
        ScreenFlash flash = new GameObject("Flash").AddComponent<ScreenFlash>();
        // With ShowTime 0.1, the flash adds its ColorMesh layer within two frames but has not yet
        // covered the screen.
        flash.ShowTime = 0.1f;
        bool covering = false, ended = false;
        flash.OnFlashCovering += () => covering = true;
        flash.OnFlashEnded += () => ended = true;
        Host.steps(2, Frame);
        ColorMesh layer = Object.FindObjectsOfType<ColorMesh>()[0];
        Assert.False(covering);
        // Within the next 20 frames OnFlashCovering fires with the layer at FlashColor. Within 60
        // more, OnFlashEnded fires and both the flash and its layer are destroyed.
        Host.steps(20, Frame);
        Assert.True(covering);
        Assert.Equal(flash.FlashColor, layer._color);
        Assert.False(ended);
        Host.steps(60, Frame);
        Assert.True(ended);
        Assert.True(flash == null);
        Assert.True(layer == null);
    }

    [Fact]
    public void progressBarStepsTowardItsTargetWithoutOvershoot() {
        ProgressBar bar = Prefabs.progressBar(new GameObject("Hud"));
        bar._speed = 2f;
        Host.step(Frame);
        // The true flag places the bar at 0.1 at once; the next call only sets 0.5 as the target.
        bar.setValue(0.1f, true);
        bar.setValue(0.5f);
        Host.step(0.1f);
        // At speed 2, a 0.1 s step moves the ratio 2 × 0.1 = 0.2, from 0.1 to 0.3.
        bar.update();
        Assert.Equal(0.3f, bar._scalableTexture.ratio, 4);
        Host.step(0.5f);
        // A 0.5 s step would move it by 1.0, to 1.3, but the ratio stops at the 0.5 target.
        bar.update();
        Assert.Equal(0.5f, bar._scalableTexture.ratio);
        bar.setValue(0.2f);
        // Moving down, one update reaches 0.2 and stops there instead of passing below it.
        bar.update();
        Assert.Equal(0.2f, bar._scalableTexture.ratio);
    }

    /// <summary>
    /// The tk2dUIItem beside the menu item is what receives simulated clicks and hovers.
    /// </summary>
    static SelectableMenuItem item(string name) {
        GameObject go = new GameObject(name);
        go.AddComponent<tk2dUIItem>();
        return go.AddComponent<SelectableMenuItem>();
    }

    /// <summary>
    /// The first item becomes the start item, and one frame lets the controller select it before
    /// the test drives any input.
    /// </summary>
    static SelectionController menu(params SelectableMenuItem[] items) {
        SelectionController controller = new GameObject("Menu").AddComponent<SelectionController>();
        controller._items = items;
        controller._startMenuItem = items[0];
        Host.step(Frame);
        return controller;
    }

    [Fact]
    public void stickMovesTheSelectionVerticalFirstPastTheDeadZoneAndDelay() {
        SelectableMenuItem a = item("A"), b = item("B"), c = item("C");
        // a and c loop into each other going down, b is reachable only to the right of a or c, and
        // no item has an item above.
        a._itemDown = c;
        c._itemDown = a;
        a._itemRight = b;
        c._itemRight = b;
        a._sprites = new tk2dBaseSprite[] { a.gameObject.AddComponent<tk2dSprite>() };
        menu(a, b, c);
        // Axis values of 0.29 stay inside the dead zone, so after 20 frames a is still selected
        // and tinted with the selection colour.
        Host.setAxis("Move_Vertical", -0.29f);
        Host.setAxis("Move_Horizontal", 0.29f);
        Host.steps(20, Frame);
        Assert.True(a.selected);
        Assert.Equal(new Color(220f / 255f, 25f / 255f, 0f), a._sprites[0].color);
        // Diagonal: vertical wins.
        Host.setAxis("Move_Vertical", -1f);
        Host.setAxis("Move_Horizontal", 1f);
        Host.step(Frame);
        Assert.True(c.selected && !a.selected);
        // A held stick repeats its move only after a delay: 12 frames after the first move c is
        // still selected, and two frames later the repeat has taken the down loop back to a.
        Host.steps(11, Frame);
        Assert.True(c.selected);
        Host.steps(2, Frame);
        Assert.True(a.selected && !c.selected);
        // No neighbour above: horizontal is tried.
        Host.setAxis("Move_Vertical", 1f);
        // a has nothing above it, so the held horizontal axis moves right to b once these 13
        // frames pass the repeat delay.
        Host.steps(13, Frame);
        Assert.True(b.selected && !a.selected);
    }

    [Fact]
    public void menuYesActivatesUnlessBlockedWhileHoverStillSelects() {
        SelectableMenuItem a = item("A"), b = item("B");
        GameObject barObject = new GameObject("Bar");
        tk2dUIScrollbar scrollbar = barObject.AddComponent<tk2dUIScrollbar>();
        SelectableScrollbar bar = barObject.AddComponent<SelectableScrollbar>();
        bar._hoverItem = barObject.AddComponent<tk2dUIItem>();
        SelectionController controller = menu(a, b, bar);
        int clicks = 0;
        a.GetComponent<tk2dUIItem>().OnClick += () => clicks++;
        a._itemDown = b;
        // While input is blocked, a held MenuYes from player 2 and a full down stick for 0.25 s
        // neither click nor move the selection.
        controller.setInputBlocked(true);
        Host.setButton("MenuYes_2", true);
        Host.setAxis("Move_Vertical", -1f);
        Host.step(0.25f);
        Assert.Equal(0, clicks);
        Assert.True(a.selected && !b.selected);
        // Hovering still changes the selection while input is blocked.
        b.GetComponent<tk2dUIItem>().SimulateHover();
        Assert.True(b.selected && !a.selected);
        a.GetComponent<tk2dUIItem>().SimulateHover();
        Host.setAxis("Move_Vertical", 0f);
        // After unblocking, the still-held MenuYes clicks the hovered item a exactly once within
        // one frame.
        controller.setInputBlocked(false);
        Host.step(Frame);
        Assert.Equal(1, clicks);

        Host.setButton("MenuYes_2", false);
        // Hovering the scrollbar's hover item selects it, and a full right stick for 0.25 s drives
        // the scrollbar value to 0.25.
        bar._hoverItem.SimulateHover();
        Host.setAxis("Move_Horizontal", 1f);
        Host.step(0.25f);
        Assert.Equal(0.25f, scrollbar.Value);
    }

    /// <summary>
    /// Each part is a child named after T, so every store field gets its own object.
    /// </summary>
    static T part<T>(GameObject parent) where T : Component {
        return Prefabs.child(parent, typeof(T).Name).AddComponent<T>();
    }

    [Fact]
    public void storeItemFadesItsHighlightKeepsItsLevelUnderAlphaAndReportsClicks() {
        GameObject prefab = Host.prefab("item");
        prefab.AddComponent<tk2dUIItem>();
        StoreItem template = prefab.AddComponent<StoreItem>();
        template._nameLabel = part<tk2dTextMesh>(prefab);
        template._priceLabel = part<tk2dTextMesh>(prefab);
        template._normalBorder = part<tk2dSprite>(prefab);
        template._normalSeparator = part<tk2dSprite>(prefab);
        template._highlightBorder = part<tk2dSprite>(prefab);
        template._highlightSeparator = part<tk2dSprite>(prefab);
        // The item is created from the prefab with "sword" and starts with its highlight border
        // fully transparent.
        StoreItem item = StoreItem.createItem(prefab, "sword");
        Assert.Equal(0f, item._highlightBorder.color.a);
        StoreItem clicked = null;
        item.onItemClick = i => clicked = i;
        // The highlight fades in over the 30 frames, and a click hands the item itself to
        // onItemClick.
        item.showSelection();
        Host.steps(30, Frame);
        item.GetComponent<tk2dUIItem>().SimulateClick();
        Assert.True(clicked == item);
        Assert.Equal(1f, item._highlightSeparator.color.a);
        // setAlpha dims labels and highlight alike, yet the highlight keeps its selected level:
        // back at alpha 1 it returns to 1 instead of staying at 0.5.
        item.setAlpha(0.5f);
        Assert.Equal(0.5f, item._priceLabel.color.a);
        Assert.Equal(0.5f, item._highlightBorder.color.a);
        item.setAlpha(1f);
        Assert.Equal(1f, item._highlightBorder.color.a);
    }

    [Fact]
    public void storeEquipSlotShowsItsHighlightAtOnceAndFadesItOut() {
        GameObject prefab = Host.prefab("slot");
        StoreEquipItem template = prefab.AddComponent<StoreEquipItem>();
        template._sprite = part<tk2dSprite>(prefab);
        template._sprite.SetSprite("slot_blank");
        template._highlight = part<tk2dSprite>(prefab);
        template._highlight.color = new Color(1f, 1f, 1f, 0f);
        StoreEquipItem slot = ((GameObject)Object.Instantiate(prefab)).GetComponent<StoreEquipItem>();
        // The true flag makes show and hide take effect at once, so alpha is checked without
        // stepping frames.
        slot.showSelection(true);
        Assert.Equal(1f, slot._highlight.color.a);
        slot.setAlpha(0.4f);
        Assert.Equal(0.4f, slot._highlight.color.a);
        slot.setAlpha(1f);
        Assert.Equal(1f, slot._highlight.color.a);
        slot.hideSelection(true);
        Assert.Equal(0f, slot._highlight.color.a);
        slot.showSelection(true);
        // Without the flag the hide fades, reaching 0 within 20 frames.
        slot.hideSelection();
        Host.steps(20, Frame);
        Assert.Equal(0f, slot._highlight.color.a);
        slot._sprite.SetSprite("sword");
        // setBlank restores "slot_blank", the sprite set on the template before instantiation.
        slot.setBlank();
        Assert.Equal("slot_blank", slot._sprite.GetCurrentSpriteDef().name);
    }

    [Fact]
    public void stretchableButtonFitsItsTextAndOnlyGrows() {
        StretchableButton button = ((GameObject)Object.Instantiate(Resources.Load("StretchableButton"))).GetComponent<StretchableButton>();
        // With "OK" the button fits its text at a width of 0.3.
        button.setText("OK");
        Assert.Equal(0.3f, button.getWidth(), 4);
        button.setMinimumWidth(1f);
        // A smaller minimum after a larger one leaves the width at 1, and the BoxCollider is
        // resized to match.
        button.setMinimumWidth(0.5f);
        Assert.Equal(1f, button.getWidth());
        Assert.Equal(1f, ((BoxCollider)button.collider).size.x);
    }

    [Fact]
    public void analyticsLeavesOutEmptyLabelsAndNegativeValuesAndSendsNothingWithoutId() {
        AnalyticsManager analytics = AnalyticsManager.getInstance();
        // Nothing is sent before setup has given an id.
        analytics.logEvent("Menu", "Open");
        Assert.Empty(Host.requests);
        analytics.setup("UA-1");
        // An empty label and a negative value leave the el and ev fields out. The "Store" label
        // and the value 0 are both sent, with the id in tid.
        analytics.logEvent("Menu", "Open", "", -1);
        analytics.logEvent("Menu", "Open", "Store", 0);
        Assert.False(Host.requests[0].fields.ContainsKey("el") || Host.requests[0].fields.ContainsKey("ev"));
        Assert.Equal("Store", Host.requests[1].fields["el"]);
        Assert.Equal("0", Host.requests[1].fields["ev"]);
        Assert.Equal("UA-1", Host.requests[1].fields["tid"]);
    }

    [Fact]
    public void smokeDisplacerBuildsAQuadAndAdvancesTheShaderValues() {
        GameObject go = new GameObject("Smoke");
        go.AddComponent<MeshFilter>();
        Material material = go.AddComponent<Renderer>().material;
        go.AddComponent<SmokeDisplacer>();
        // The first half second builds a four-vertex quad and sets maxYDisplacement to 0.007.
        Host.step(0.5f);
        Assert.Equal(4, go.GetComponent<MeshFilter>().mesh.vertices.Length);
        Assert.Equal(0.007f, material.GetFloat("maxYDisplacement"));
        float x = material.GetFloat("xOffset"), angle = material.GetFloat("yAngle");
        // Over the next 0.5 s, xOffset grows by 0.005 and yAngle by 1.5, wrapped modulo 2π.
        Host.step(0.5f);
        Assert.Equal(x + 0.005f, material.GetFloat("xOffset"), 5);
        Assert.Equal((angle + 1.5f) % (Mathf.PI * 2f), material.GetFloat("yAngle"), 4);
    }
}
