/*
 * Fits this camera to an m_fX:m_fY aspect, 16:9 by default, once at start: it shrinks the viewport
 * rectangle to centre the picture and fills the leftover bands on both sides, or top and bottom,
 * with two instances of m_objBackScissor, whose prefab must carry a Camera.
 */
using UnityEngine;

public class MyCameraSeting : MonoBehaviour {
    public GameObject m_objBackScissor;
    public float m_fX=16 ;
    public float m_fY= 9 ;

    void Start()
    {
        UpdateResolution();
    }

    void UpdateResolution()
    {
        Camera myCam = GetComponent<Camera>();
        if (myCam == null) return;

        // Pixels per aspect unit on each axis; the larger one marks the axis with spare space, and
        // equal values leave the camera untouched.
        float scaleWidth = Screen.width / m_fX;
        float scaleHeight = Screen.height / m_fY;
        if (scaleWidth > scaleHeight)
        {
            // Example 2400x1080: scaleWidth 150, scaleHeight 120, offset (30*0.5)/150 = 0.1, so
            // the camera keeps 80% of its width starting at x 0.1 and the two bars cover 0 to 0.1
            // and 0.9 to 1.
            float offsetWidth = (scaleWidth - scaleHeight) * 0.5f;
            offsetWidth /= scaleWidth;
            myCam.rect = new Rect(Screen.width * offsetWidth / Screen.width + myCam.rect.x * (1.0f - 2.0f * offsetWidth),
                myCam.rect.y, myCam.rect.width * (1.0f - 2.0f * offsetWidth), myCam.rect.height);
            GameObject leftCam = (GameObject)Instantiate(m_objBackScissor);
            leftCam.GetComponent<Camera>().rect = new Rect(0, 0, Screen.width * offsetWidth / Screen.width, 1.0f);
            GameObject rightCam = (GameObject)Instantiate(m_objBackScissor);
            rightCam.GetComponent<Camera>().rect = new Rect((Screen.width - Screen.width * offsetWidth) / Screen.width, 0,
                Screen.width * offsetWidth / Screen.width, 1.0f);
        }
        else if (scaleWidth < scaleHeight)
        {
            // Same computation vertically for screens taller than the target aspect.
            float offsetHeight = (scaleHeight - scaleWidth) * 0.5f;
            offsetHeight /= scaleHeight;
            myCam.rect = new Rect(myCam.rect.x, Screen.height * offsetHeight / Screen.height + myCam.rect.y * (1.0f - 2.0f * offsetHeight),
                myCam.rect.width, myCam.rect.height * (1.0f - 2.0f * offsetHeight));
            GameObject upperCam = (GameObject)Instantiate(m_objBackScissor);
            upperCam.GetComponent<Camera>().rect = new Rect(0, 0, 1.0f, Screen.height * offsetHeight / Screen.height);
            GameObject lowerCam = (GameObject)Instantiate(m_objBackScissor);
            lowerCam.GetComponent<Camera>().rect = new Rect(0, (Screen.height - Screen.height * offsetHeight) / Screen.height,
                1.0f, Screen.height * offsetHeight / Screen.height);
        }
    }
}
