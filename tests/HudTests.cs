/*
 * Checks what a player's HUD shows: the health bar, scream meter, weapons, face, regen particles,
 * the arrow to an off-screen player, the ownership badge and the join prompt. Each test loads
 * level 1 and takes the first HUD, which the asserts pair with player 0.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest {
    PlayerHud mHud;

    public HudTests() {
        startLevel();
        mHud = Object.FindObjectsOfType<PlayerHud>()[0];
    }

    [Fact]
    public void showsHealthScreamWeaponsAndFace() {
        // Half of the start life of 10 gives 0.5 on the bar. 330 frames, 5.5 seconds, let the bar
        // and meters settle before they are read.
        player(0).setLife(5);
        Host.steps(330, Frame);
        Assert.Equal(0.5f, mHud._healthBar.getValue());
        Assert.Equal(0.5f, mHud._healthBar._scalableTexture.ratio);
        Assert.Equal(1f, mHud._screamFull.clipTopRight.y);
        Assert.True(mHud._screamParticlesFull.enableEmission);
        Assert.True(mHud._weapons[0].getWeapon() == player(0).getWeapon(0));
        Assert.True(mHud._weapons[1].getWeapon() == null);
        Assert.Equal(new Vector3(1f, 0.5f, 0f), mHud._weapons[0].transform.localPosition);
        Assert.Equal("face_red", mHud._faceSprite.GetCurrentSpriteDef().name);
    }

    [Fact]
    public void negativeLifeShowsAnEmptyBarAndRegenShowsOnlyWhileRising() {
        // Negative life shows as 0. The regen particles emit only on the frame after life rises,
        // here from -5 to 5.
        player(0).setLife(-5);
        Host.step(Frame);
        Assert.Equal(0f, mHud._healthBar.getValue());
        Assert.False(mHud._hpParticlesRegen.enableEmission);
        player(0).setLife(5);
        Host.step(Frame);
        Assert.True(mHud._hpParticlesRegen.enableEmission);
        Host.step(Frame);
        Assert.False(mHud._hpParticlesRegen.enableEmission);
    }

    [Fact]
    public void arrowPointsFromTheEdgeAfterMoreThanOneSecondOutOfBounds() {
        player(0).transform.position = new Vector3(100f, 0f, 0f);
        // 55 frames are under a second out of bounds and 65 are over, so the arrow appears only
        // after the second batch. It is pinned to the right edge of the UI view, because the
        // player is off to the right.
        Host.steps(55, Frame);
        Assert.False(mHud._playerArrow.gameObject.activeSelf);
        Host.steps(10, Frame);
        Assert.True(mHud._playerArrow.gameObject.activeSelf);
        Rect view = GameController.getInstance()._UICamera.GetComponent<tk2dCamera>().ScreenExtents;
        Assert.Equal(view.xMax, mHud._playerArrow.transform.position.x);
        player(0).transform.position = GameController.getInstance()._gameCamera.transform.position;
        Host.step(Frame);
        Assert.False(mHud._playerArrow.gameObject.activeSelf);
    }

    [Fact]
    public void ownershipBadgeHidesWhileOwnedAndReturnsWhenCaught() {
        Transform badge = mHud._ownershipBadge.transform;
        Vector3 home = badge.localPosition;
        Assert.Equal(0.5f, badge.localScale.x);
        PlayerOwnership owned = Prefabs.addTrigger<PlayerOwnership>("Owned", null);
        owned.transform.position = new Vector3(3f, 1f, 0f);
        Host.steps(30, Frame);
        Assert.True(player(0).getOwnershipObject() == owned.gameObject);
        Assert.Equal(0f, badge.localScale.x);

        touch(owned, player(0));
        // A touched owned object is destroyed at once, before any frame runs. The 120 frames after
        // it let the badge go back to its scale and place.
        Assert.True(owned == null);
        Assert.True(player(0).getOwnershipObject() == null);
        Host.steps(120, Frame);
        Assert.Equal(0.5f, badge.localScale.x);
        Assert.Equal(home, badge.localPosition);
    }

    [Fact]
    public void aPlayerLoggingOutBringsBackTheJoinPrompt() {
        SpawnManager.getInstance().insertNewPlayer(1);
        PlayerHud hud = Object.FindObjectsOfType<PlayerHud>()[1];
        Host.steps(40, Frame);
        // Forty frames let the scale tween that shows the new player's HUD finish.
        Assert.Equal(1f, hud._playerHud.transform.localScale.x);
        Host.setButton("Logout_1", true);
        Host.step(Frame);
        Assert.True(player(1) == null);
        Host.steps(40, Frame);
        Assert.Equal(0f, hud._playerHud.transform.localScale.x);
        Assert.Equal(1f, hud._startMessage.transform.localScale.x);
        Assert.Equal(1f, mHud._playerHud.transform.localScale.x);
    }
}
