/*
 * Cycles UI focus with keys. On a frame where any of NavigationKeys is pressed, selection moves to
 * the selectable below the current one, or back to the event system's first selected object when
 * there is none.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputNavigator : MonoBehaviour
{

  EventSystem system;
  bool _keyDown = false;

  public KeyCode[] NavigationKeys = { KeyCode.Tab };

  // Use this for initialization
  void Start()
  {
    // The event system is captured once, so later replacements of EventSystem.current are not
    // followed.
    system = EventSystem.current;
  }

  // Update is called once per frame
  void Update()
  {
    _keyDown = false;
    if (Input.anyKeyDown)
    {
      foreach (KeyCode kc in NavigationKeys)
      {
        if (Input.GetKeyDown(kc))
        {
          _keyDown = true;
          break;
        }
      }
    }

    if (_keyDown)
    {
      GameObject current = system.currentSelectedGameObject;
      Selectable selected = current != null ? current.GetComponent<Selectable>() : null;
      Selectable next = selected != null ? selected.FindSelectableOnDown() : null;
      if (next != null)
      {
        InputField inputfield = next.GetComponent<InputField>();
        if (inputfield != null)
          inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret
        system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
      }
      else
      {
        // Also reached when nothing is selected or the selection has no Selectable component.
        system.SetSelectedGameObject(system.firstSelectedGameObject, new BaseEventData(system));
      }
    }
  }
}
