/*
 * Picks the start-up interface when no GameCanvas object exists yet; Game.isDesktop is set to
 * false just before the check, so the mobile prefab is the one instantiated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class StartGame:MonoBehaviour
{
  public GameObject mobile;
  public GameObject desktop;
  void Awake ()
  {
    if (GameObject.Find ("GameCanvas") == null)
    {
      Game.isDesktop = false;
      if (Game.isDesktop)
      {
        Instantiate(desktop);
      }
      else
      {
        Instantiate(mobile);
      }
    }
  }
}
