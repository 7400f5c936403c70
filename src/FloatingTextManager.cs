/*
 * Reuses a fixed pool of FloatingText children gathered at Start. Each showFloatingText call takes
 * the next one in turn, so with three children the fourth call reuses the first, even if it is
 * still showing.
 */
using UnityEngine;

public class FloatingTextManager : MonoBehaviour {

  public static FloatingTextManager instance;

  FloatingText[] floatingTexts;

  /// <summary>
  /// Index of the next text to use; it wraps to 0 after the last one.
  /// </summary>
  int floatingTextId;

  void Awake()
  {
    instance = this;
  }

  void Start () {
    // Collected once. With no children, showFloatingText indexes an empty array and throws.
    floatingTexts = GetComponentsInChildren<FloatingText>();
    hideAll();
  }
	
	// Update is called once per frame
	void Update () {
	
	}

  public void showFloatingText(string _text, float _x, float _y, int _color = 0, bool _isCritical = false)
  {
    floatingTexts[floatingTextId].show(_text, _x, _y, _color, _isCritical);
    floatingTextId++;
    if( floatingTextId == floatingTexts.Length ) floatingTextId = 0;
  }

  public void hideAll()
  {
    for (int i = 0; i < floatingTexts.Length; i++)
      floatingTexts[i].gameObject.SetActive(false);
  }
}
