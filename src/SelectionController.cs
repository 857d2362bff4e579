/*
 * Drives menu navigation over a set of SelectableMenuItem objects. Start registers itself on every
 * item and selects the start item. Update follows the current item's neighbour links from the move
 * axes at a real-time-limited rate and activates the item on MenuYes. Hover selection from items
 * arrives through setSelection, and setInputBlocked suspends Update completely.
 */
using UnityEngine;

public class SelectionController : MonoBehaviour {

    public SelectableMenuItem[] _items;
    public SelectableMenuItem _startMenuItem;
    public float MinTimeBetweenSwitches = 0.2f;
    public AudioClip _switchSound;

    private SelectableMenuItem mCurrentItem;
    private float mLastItemSwitch;
    private bool mInputBlocked;

    void Start() {
        foreach (SelectableMenuItem item in _items) {
            item._selectionController = this;
        }
        mCurrentItem = _startMenuItem;
        mLastItemSwitch = 0f;
        // _startMenuItem must be assigned, or this dereference fails.
        mCurrentItem.selected = true;
    }



    void Update () {
        if (mInputBlocked) {
            return;
        }

        InputManager input = InputManager.getInstance();
        float axisX = input.getAxisRaw(AxisType.Move_Horizontal);
        float axisY = input.getAxisRaw(AxisType.Move_Vertical);

        // realtimeSinceStartup keeps the limit working while time is scaled; at most one move per
        // MinTimeBetweenSwitches.
        if (Time.realtimeSinceStartup - mLastItemSwitch > MinTimeBetweenSwitches) {
            if (!Mathf.Approximately(axisX, 0f) || !Mathf.Approximately(axisY, 0f)) {
                SelectableMenuItem nextItem = null;
                // Vertical input beyond the 0.3 dead zone wins; horizontal is tried only when
                // vertical gives no neighbour. For example, axisY -0.5 with no _itemDown and axisX
                // 0.9 moves right.
                if (Mathf.Abs(axisY) > 0.3f) {
                    if (axisY < 0f) {
                        nextItem = mCurrentItem._itemDown;
                    } else {
                        nextItem = mCurrentItem._itemUp;
                    }
                }
                if (nextItem == null && Mathf.Abs(axisX) > 0.3f) {
                    if (axisX < 0f) {
                        nextItem = mCurrentItem._itemLeft;
                    } else {
                        nextItem = mCurrentItem._itemRight;
                    }
                }
                if (nextItem != null) {
                    // Valid movement.
                    mLastItemSwitch = Time.realtimeSinceStartup;

                    if (mCurrentItem != null && mCurrentItem != nextItem) {
                        AudioManager.playOneShot(_switchSound, false);
                    }
                    mCurrentItem.selected = false;
                    mCurrentItem = nextItem;
                    mCurrentItem.selected = true;
                }
            }
        }

        // Checked on every unblocked frame, whether or not a move happened.
        if (input.getButton(ButtonType.MenuYes)) {
            mCurrentItem.activate();
        }
    }



    /// <summary>
    /// Every other listed item is deselected, and the switch sound plays only when the item
    /// actually changes.
    /// </summary>
    public void setSelection(SelectableMenuItem item) {
        foreach (SelectableMenuItem i in _items) {
            if (i != item) {
                i.selected = false;
            }
        }
        if (mCurrentItem != null && mCurrentItem != item) {
            AudioManager.playOneShot(_switchSound, false);
        }
        mCurrentItem = item;
        mCurrentItem.selected = true;
    }

    public void setInputBlocked(bool block) {
        mInputBlocked = block;
    }
}
