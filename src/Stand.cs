using UnityEngine;
using DG.Tweening;

public class Stand : MonoBehaviour
{
    private float screenWidth;
    void Start()
    {
        // Full visible width in world units: for example, size 5 at aspect 0.5 gives 5.
        screenWidth = 2 * Camera.main.aspect * Camera.main.orthographicSize;
    }


    public void Reset()
    {
        // The distance is a full screen width, not half, so the stand ends up far left of the
        // view.
        float toX = -screenWidth + GetComponent<BoxCollider2D>().size.x * transform.localScale.x / 2f;
        transform.position = new Vector3(toX, transform.position.y, transform.position.z);
    }

    public void MoveToStart()
    {

        // By default the stand's left edge sits at the screen's left edge; it is overridden when a
        // Rotator object exists.
        float toX = -screenWidth / 2 + GetComponent<BoxCollider2D>().size.x * transform.localScale.x / 2;
        // whenever we generate a new stand we have a previous stand in centre of the screen 
        // the next stand is to be generated at back of the previous stand.
        GameObject back = GameObject.Find("Rotator");

        if (back != null)
        {
            // Puts the stand's right edge at the rotator's x.
            toX = back.transform.position.x - GetComponent<BoxCollider2D>().size.x * transform.localScale.x / 2;
        }

        transform.DOMoveX(toX, 0.5f);
    }

    public void MoveToDestroy()
    {
        transform.DOMoveX(-screenWidth, 0.5f).OnComplete(OnDestroy);

    }
    /// <summary>
    /// The distance parameter is ignored; the stand always shifts by one screen width.
    /// </summary>
    public void MoveDistance(float distance)
    {

        transform.DOMoveX(transform.position.x - screenWidth, 0.5f).OnComplete(CheckDestroy);
    }

    void OnDestroy()
    {
        Destroy(gameObject);
    }

    void CheckDestroy()
    {
        // Destroys the stand only if it has moved past the far left.
        if (transform.position.x < -screenWidth)
        {
            Destroy(gameObject);
        }
    }
}
