/*
 * Each frame copies the foreground GUIText's enabled flag, text and alpha onto this GUIText,
 * keeping this text's own RGB colour.
 */
using UnityEngine;

public class BackGroundText : MonoBehaviour {
  public GUIText foreground;

  void Start () {
    if (!foreground)
      foreground = transform.parent.guiText;
  }
  
  void Update () {
    guiText.enabled = foreground.enabled;
    if (!guiText.enabled)
      return;
      
    guiText.text = foreground.text;
    Color myColor = guiText.color;
    myColor.a = foreground.color.a;
    guiText.color = myColor;
  }
}
