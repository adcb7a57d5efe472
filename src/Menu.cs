/*
 * Play disables the button so it can't fire twice, then shows the fader and starts its fade-out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public Animator fader;

    public Button playButton;

    public void Play()
    {
        playButton.interactable = false;

        fader.gameObject.SetActive(true);
        fader.Play("FadeOut");
    }
}
