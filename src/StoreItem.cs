using UnityEngine;

// Item in a StoreLayout
public class StoreItem : MonoBehaviour
{
    public System.Action<StoreItem> onItemClick;
    public tk2dTextMesh     _nameLabel;         // text label that displays the item's name
    public tk2dTextMesh     _priceLabel;        // text label that displays the item's price
    public tk2dBaseSprite   _normalBorder;      // sprite border displayed during normal state
    public tk2dBaseSprite   _normalSeparator;
    public tk2dBaseSprite   _highlightBorder;   // sprite border displayed during highlight state
    public tk2dBaseSprite   _highlightSeparator;
    [HideInInspector]
    public int              index;
    public float            FadeInSpeed = 3f;
    public float            FadeOutSpeed = 3f;
    private float           mHighlightAlpha = 1f;

    // Create a new StoreItem by instantiating the prefab, with its highlight border hidden
    public static StoreItem createItem(GameObject prefab, string spriteId)
    {
        GameObject    container = (GameObject)Instantiate(prefab);
        StoreItem     item      = container.GetComponent<StoreItem>();

        item.setHighlightAlpha(0f);

        return item;
    }

    // Monobehaviour callback, called after the first SetActive(true) operation
    private void Start()
    {
        // Requires a tk2dUIItem on the same GameObject.
        gameObject.GetComponent<tk2dUIItem>().OnClick += onClick;
    }

    void OnDestroy()
    {
        // Stop tweens so no onupdate callback reaches a destroyed item.
        iTween.Stop(gameObject);
    }

    private void onClick()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }
    
    // Returns the approximate height of the item's graphical element
    public float getHeight()
    {
        // Adds a 10% margin: a collider 2 units tall reports 2.2.
        return ((BoxCollider)collider).size.y * 1.1f;
    }
    
    // fade the highlight border into view
    public void showSelection(bool immediate = false)
    {
        // Cancel any running fade first so two tweens never drive the highlight alpha at once.
        iTween.Stop(gameObject);
        if (immediate)
        {
            setHighlightAlpha(1f);
        }
        else
        {
            // Starting from the border's current alpha lets an interrupted fade continue from
            // where it stopped, and "speed" makes shorter distances finish sooner; ignoretimescale
            // keeps it running while timeScale is 0.
            iTween.ValueTo(gameObject, iTween.Hash("speed", FadeInSpeed, "from", _highlightBorder.color.a, "to", 1f, "onupdate", "setHighlightAlpha", "easetype", iTween.EaseType.easeOutSine, "ignoretimescale", true));
        }
    }

    // fade the highlight border out of view
    public void hideSelection(bool immediate = false)
    {
        iTween.Stop(gameObject);
        if (immediate)
        {
            setHighlightAlpha(0f);
        }
        else
        {
            iTween.ValueTo(gameObject, iTween.Hash("speed", FadeOutSpeed, "from", _highlightBorder.color.a, "to", 0f, "onupdate", "setHighlightAlpha", "easetype", iTween.EaseType.easeInSine, "ignoretimescale", true));
        }
    }

    // an internal callback function used for fading in/out the highlight border and its separator
    private void setHighlightAlpha(float alpha)
    {
        Color color     = _highlightBorder.color;
        color.a         = alpha;
        _highlightBorder.color = color;
        // The separator takes the border's whole color, RGB included, not just its alpha.
        _highlightSeparator.color = color;
        mHighlightAlpha = alpha;
    }
    
    // changes the opacity of the splitter sprite and the different text elements of the item, without altering the
    // state of the highlight border
    public void setAlpha(float alpha)
    {
        Color color = _nameLabel.color;
        color.a = alpha;
        _nameLabel.color = color;

        color = _priceLabel.color;
        color.a = alpha;
        _priceLabel.color = color;

        color = _normalBorder.color;
        color.a = alpha;
        _normalBorder.color = color;

        color = _normalSeparator.color;
        color.a = alpha;
        _normalSeparator.color = color;

        // setHighlightAlpha overwrites mHighlightAlpha, so keep the selection level and restore
        // it; with highlight 1 and alpha 0.5 the border shows 0.5 but later calls still scale from
        // 1.
        float temp       = mHighlightAlpha;               // keep this alpha
        setHighlightAlpha(alpha * mHighlightAlpha);       // update the alpha
        mHighlightAlpha  = temp;                          // restore the alpha
    }
}
