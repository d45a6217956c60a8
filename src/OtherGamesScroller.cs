/*
 * Scrolls the attached UIScrollView by a fixed 8.4 step per button press; moving right passes the
 * negative amount.
 */
using UnityEngine;

public class OtherGamesScroller : MonoBehaviour
{
    UIScrollView scrollView;

    void Start()
    {
        scrollView = GetComponent<UIScrollView>();
    }

    public void moveRight()
    {
        scrollView.Scroll(-8.4f);
    }

    public void moveLeft()
    {
        scrollView.Scroll(8.4f);
    }

}
