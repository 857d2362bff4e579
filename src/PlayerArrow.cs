using UnityEngine;

/// <summary>
/// Points at a player outside the game camera's view, from the edge of the UI camera's view
/// nearest to that player.
/// </summary>
public class PlayerArrow : MonoBehaviour {

    public void pointTo(PlayerController player) {
        GameController gameController = GameController.getInstance();
        Vector3 screen = gameController._gameCamera.WorldToScreenPoint(player.transform.position);
        Vector3 position = gameController._UICamera.ScreenToWorldPoint(screen);
        Rect view = gameController._UICamera.GetComponent<tk2dCamera>().ScreenExtents;
        position.x = Mathf.Clamp(position.x, view.xMin, view.xMax);
        position.y = Mathf.Clamp(position.y, view.yMin, view.yMax);
        position.z = transform.position.z;
        transform.position = position;
        gameObject.SetActive(true);
    }

    public void hide() {
        gameObject.SetActive(false);
    }
}
