/*
 * Menu entry that animates between an unselected and a selected scale and blends its text and
 * sprite colors to match. Setting selected starts a tween from the current x scale to the target;
 * each step calls setValue, which turns the scale into a 0..1 selection amount used for color and
 * alpha. Hovering asks the SelectionController, assigned by that controller's Start, to select
 * this item. activate simulates a click on the item's tk2dUIItem.
 */
using UnityEngine;

public class SelectableMenuItem : MonoBehaviour {

    public SelectableMenuItem _itemUp;
    public SelectableMenuItem _itemDown;
    public SelectableMenuItem _itemLeft;
    public SelectableMenuItem _itemRight;

    public float SelectedScale = 1f;
    public float UnselectedScale = 0.7f;
    public float SelectTime = 0.125f;
    public Color SelectedColor = new Color(220f / 255f, 25f / 255f, 0f);
    public Color UnselectedColor = Color.white;

    public GameObject _selectedGameObject;
    public tk2dTextMesh[] _textMeshes;
    public tk2dBaseSprite[] _sprites;

    [HideInInspector]
    public SelectionController _selectionController;

    protected bool mSelected = false;
    /// <summary>
    /// mInsideAlpha is the selection amount from the last setValue, and mOutsideAlpha is the last
    /// alpha passed to setAlpha; the two are multiplied together.
    /// </summary>
    protected float mInsideAlpha = 1f;
    protected float mOutsideAlpha = 1f;


    public bool selected {
        get { return mSelected; }
        set  {
            // Assigning the same value returns early, so no tween is restarted.
            if (mSelected == value) {
                return;
            }
            mSelected = value;
            changeSelection();
        }
    }


    protected virtual void Start() {
        setValue(mSelected ? SelectedScale : UnselectedScale);
        if (_selectedGameObject != null) {
            _selectedGameObject.SetActive(mSelected);
        }
        // Needs a tk2dUIItem on the same object.
        gameObject.GetComponent<tk2dUIItem>().OnHoverOver += onHover;
    }

    protected virtual void onHover() {
        if (_selectionController != null) {
            _selectionController.setSelection(this);
        }
    }

    void OnDestroy() {
        iTween.Stop(gameObject);
    }

    protected virtual void changeSelection() {
        float targetScale = mSelected ? SelectedScale : UnselectedScale;
        iTween.Stop(gameObject);
        // ignoretimescale lets the animation run while Time.timeScale is 0, and the tween starts
        // from the current scale so an interrupted change continues smoothly.
        iTween.ValueTo(gameObject, iTween.Hash("time", SelectTime, "from", transform.localScale.x, "to", targetScale, "onupdate", "setValue",
            "easetype", iTween.EaseType.easeInOutSine, "ignoretimescale", true));
        if (_selectedGameObject != null) {
            _selectedGameObject.SetActive(mSelected);
        }
    }

    protected void setValue(float value) {
        setScale(value);

        // Maps scale to 0..1; with the defaults 0.7 and 1, a scale of 0.85 gives 0.5, a half blend
        // of the two colors.
        float selection = (value - UnselectedScale) / (SelectedScale - UnselectedScale);
        Color textColor = SelectedColor * selection + (1f - selection) * (UnselectedColor);
        // Multiplying by the outside alpha keeps an external fade in effect while the selection
        // animates.
        textColor.a *= mOutsideAlpha;
        mInsideAlpha = selection;
        if (_textMeshes != null && _textMeshes.Length > 0) {
            foreach (tk2dTextMesh textMesh in _textMeshes) {
                textMesh.color = textColor;
            }   
        }
        if (_sprites != null && _sprites.Length > 0) {
            foreach (tk2dBaseSprite sprite in _sprites) {
                sprite.color = textColor;
            }
        }
    }


    protected virtual void setScale(float value) {
        transform.localScale = new Vector3(value, value, 1f);
    }


    public virtual void activate() {
        tk2dUIItem uiItem = GetComponent<tk2dUIItem>();
        uiItem.SimulateClick();
    }

    /// <summary>
    /// Sets every text and sprite alpha to the outside alpha times the last selection amount, so
    /// 0.5 × 0.5 gives 0.25. The next setValue instead uses the blended color's alpha times the
    /// outside alpha.
    /// </summary>
    public void setAlpha(float alpha) {
        mOutsideAlpha = alpha;
        alpha = mInsideAlpha * alpha;

        if (_textMeshes != null && _textMeshes.Length > 0) {
            foreach (tk2dTextMesh textMesh in _textMeshes) {
                Color color = textMesh.color;
                color.a = alpha;
                textMesh.color = color;
            }   
        }
        if (_sprites != null && _sprites.Length > 0) {
            foreach (tk2dBaseSprite sprite in _sprites) {
                Color color = sprite.color;
                color.a = alpha;
                sprite.color = color;
            }
        }
    }
}
