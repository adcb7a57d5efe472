using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Public methods here are meant to be called as animation events; none are called from other
/// scripts.
/// </summary>
public class AnimationEvent : MonoBehaviour
{
    public RectTransform title;
    public AudioClip tap;
    public AudioSource audioSource;
    public AudioClip jump;
    public AudioClip lift;
    public AudioClip fail;
    public Button okButton;
    public GameObject score;

    Vector3 titleStart;

    public void Fail()
    {
        audioSource.PlayOneShot(fail);
    }
    public void Swoosh()
    {
        audioSource.PlayOneShot(jump);
    }
    public void Lift()
    {
        audioSource.PlayOneShot(lift);
    }
    public void OkButton()
    {
        okButton.interactable = true;
    }
    public void HideScore()
    {
        score.SetActive(false);
    }
    public void TurnOffFader()
    {
        gameObject.SetActive(false);
    }
    public void Tap()
    {
        audioSource.PlayOneShot(tap, 0.4f);
        titleStart = title.position;
        // Shakes the title every 0.15 s until StopShaking cancels it at 0.45 s, about three or
        // four nudges.
        InvokeRepeating("Shake", 0f, 0.15f);
        Invoke("StopShaking", 0.45f);
    }
    void Shake()
    {
        // Each offset is taken from where the title started, so it never drifts.
        title.position = titleStart + (Vector3)Random.insideUnitCircle * 5f;
    }
    void StopShaking()
    {
        CancelInvoke("Shake");
        title.position = titleStart;
    }
    
    public void LoadScene()
    {
        // Loads the scene at build index 1, not by name.
        SceneManager.LoadScene(1);
    }
}
