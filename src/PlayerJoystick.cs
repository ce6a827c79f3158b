/*
 * Shows PlayerJoy each frame while the saved "Joystick" preference is 0, and hides it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerJoystick : MonoBehaviour
{
    public GameObject PlayerJoy;

    void Start()
    {
        // Reset on start, so the joystick begins shown.
        PlayerPrefs.SetInt("Joystick", 0);
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("Joystick") == 0)
        {
            PlayerJoy.SetActive(true);
        }
        else
        {
            PlayerJoy.SetActive(false);
        }
    }
}
