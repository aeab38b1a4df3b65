/*
 * Shows a smoothed frame time and frame rate in the top-left corner with the immediate-mode GUI,
 * and keeps its parent object alive across scene loads.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {
  
    float deltaTime = 0.0f;

    void Start()
    {
        // Needs a parent transform; the whole parent object survives scene changes.
        DontDestroyOnLoad(this.transform.parent.gameObject);
    }

    void Update()
    {
        // Exponential moving average: each frame moves 10% toward the latest frame time, so an
        // average of 0.016 and a 0.033 frame give 0.0177.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
       
            GUIStyle style = new GUIStyle();

            Rect rect = new Rect(0, 0, w, h * 2 / 100);
            style.alignment = TextAnchor.UpperLeft;
            // Integer math makes text height 2% of the screen, e.g. 1080 pixels gives 21.
            style.fontSize = h * 2 / 100;
            style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);
    }
}
