/*
 * At wake, crops the full-screen resolution to an aspect ratio of at most 1.5 either way:
 * 1536x2048, about 1.33, is kept, while 1080x1920, about 1.78, becomes 1080x1620.
 */
using UnityEngine;

public class DisplayManager : MonoBehaviour {
  public Camera mainCamera;

  public const float aspectRatio = 1.5f;

  public void Awake() {
    int currentScreenHeight = Screen.currentResolution.height;
    int currentScreenWidth = Screen.currentResolution.width;

    if((float)currentScreenHeight / (float)currentScreenWidth > aspectRatio) {
      Screen.SetResolution(currentScreenWidth, Mathf.RoundToInt(currentScreenWidth * aspectRatio), true);
    } else if((float)currentScreenWidth / (float)currentScreenHeight > aspectRatio) {
      Screen.SetResolution(Mathf.RoundToInt(currentScreenHeight * aspectRatio), currentScreenHeight, true);
    }
  }
}
