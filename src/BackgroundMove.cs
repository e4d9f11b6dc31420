using UnityEngine;

/// <summary>
/// Scrolls the foreground left while the player walks; PlayerController starts and stops it on
/// every object tagged FG.
/// </summary>
public class BackgroundMove : MonoBehaviour
{
    public float speed = 1f;
    bool isMoving;

    void Update()
    {
        if (isMoving)
        {
            transform.position -= Vector3.right * speed * Time.deltaTime;
        }
    }

    public void moveBackground()
    {
        isMoving = true;
    }

    public void stopBackground()
    {
        isMoving = false;
    }
}
