using UnityEngine;

/// <summary>
/// Slider entry. While it is selected, the horizontal axis moves the bar.
/// </summary>
public class SelectableScrollbar : SelectableMenuItem {

    public float BarMoveSpeed = 1f;
    public tk2dUIItem _hoverItem;



    // Override Start because we dont need any SelectableMenuItem specifics.
    protected override void Start() {
        setValue(mSelected ? SelectedScale : UnselectedScale);
        if (_selectedGameObject != null) {
            _selectedGameObject.SetActive(mSelected);
        }
        // Hover comes from a separate item instead of this object's tk2dUIItem.
        _hoverItem.OnHoverOver += onHover;
    }


    protected override void onHover() {
        base.onHover();
    }


    protected override void changeSelection() {
        base.changeSelection();
    }


    public override void activate() {
        // Dont activate on click.
    }


    protected override void setScale(float value) {
        // Dont scale the scrollbar creators forgot to add padding around the sprite and the parent bar is getting cut off
    }


    void Update() {
        if (!mSelected) {
            return;
        }

        InputManager input = InputManager.getInstance();
        float axis = input.getAxisRaw(AxisType.Move_Horizontal);
        tk2dUIScrollbar uiSc = GetComponent<tk2dUIScrollbar>();
        // Full axis deflection at speed 1 moves the value by 0.5 in half a second.
        uiSc.Value += axis * BarMoveSpeed * tk2dUITime.deltaTime;
    }
}
