/*
 * The first click releases the kinematic rigidbody and starts play; later clicks set an upward
 * velocity and swing the hammer animation forward and back. During play it moves right at a fixed
 * speed and scores on each trigger it leaves. Any collision ends the run, drops go0 and go1 under
 * physics, saves the best score and shows the game over panel. Ok records a restart, may show an
 * ad and fades out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hammer : MonoBehaviour
{
    public Transform failLight; 

    public Rigidbody rb;
    public AudioSource audioSource;
    public AudioSource ambientSound;

    bool start;
    bool wasUp;
    bool end;

    int score;
    int bestScore;

    public Text scoreText;
    public Text scorePanel;
    public Text bestScorePanel;

    public GameObject go0;
    public GameObject go1;
    public GameObject newScore;
    public GameObject gameOverPanel;

    public Button okButton;

    public AudioClip jump;
    public AudioClip point;

    public Animator hammer;
    public Animator gameOver;
    public Animator fader;

    DDOL ddol;

    float jumpValue = 5.5f;
    float gravity = 16f;
    float speed = 2.2f;
    void Start()
    {
        start = false;

        bestScore = PlayerPrefs.GetInt("bS", 0);

        ambientSound.time = Random.Range(0, ambientSound.clip.length);

        // Sets the global physics gravity, so it applies to every rigidbody in the scene,
        // including go0 and go1 once they get one.
        Physics.gravity = Vector3.down * gravity;

        // Creates the persistent DDOL holder on the first run; later loads find the one kept by
        // DontDestroyOnLoad.
        if (GameObject.Find("DontDestroyOnLoad") == null)
        {
            new GameObject("DontDestroyOnLoad").AddComponent<DDOL>();
        }

        ddol = GameObject.Find("DontDestroyOnLoad").GetComponent<DDOL>();
    }

    void Update()
    {
        if (start && !end)
        {
            transform.Translate(Vector2.right * speed * Time.deltaTime);

            if (Input.GetMouseButtonDown(0))
            {
                audioSource.PlayOneShot(jump);

                rb.velocity = Vector2.up * jumpValue;

                hammer.SetFloat("Direction", 1f);

                hammer.speed = 1.25f;

                wasUp = false;
            }

            AnimatorStateInfo currentState = hammer.GetCurrentAnimatorStateInfo(0);

            // When the forward swing nears its end, it plays backward at a slower speed; once it
            // is back near the start, the parameter is zeroed.
            if (currentState.normalizedTime > 0.99f && !wasUp)
            {
                hammer.SetFloat("Direction", -1);

                hammer.speed = .75f;

                wasUp = true;
            }
            else if (hammer.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.01f && wasUp)
            {
                hammer.SetFloat("Direction", 0f);
                wasUp = false;
            }
        }

        else if (!start && !end)
        {
            if (Input.GetMouseButtonDown(0))
            {
                audioSource.PlayOneShot(jump);

                rb.isKinematic = false;
                rb.velocity = Vector2.up * jumpValue;

                float angle = transform.GetChild(0).eulerAngles.z;

                // Maps 0–360 to −180–180, so 350 becomes −10, which gives InverseLerp(−90, 20,
                // −10) ≈ 0.73 as the point where Jump starts.
                angle = angle > 180f ? angle - 360f : angle;

                hammer.Play("Jump",0,  Mathf.InverseLerp(-90f, 20f, angle));

                start = true;
            }
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        end = true;
        // Removing the rigidbody stops the hammer's motion; end already halts Update.
        Destroy(rb);

        if (go0.GetComponent<Rigidbody>() == null)
        {
            go0.AddComponent<Rigidbody>();
        }

        if (go1.GetComponent<Rigidbody>() == null)
        {
            go1.AddComponent<Rigidbody>();
        }

        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt("bS",bestScore);
            newScore.SetActive(true);
        }
         
        scorePanel.text = "Score: " + score;
        bestScorePanel.text = "Best: " + bestScore;

        ambientSound.Stop();

        gameOverPanel.SetActive(true);

        // Moves the fail light to the hammer's x, with y and z at zero.
        failLight.position = Vector3.right * transform.position.x;

        gameOver.enabled = true;
    }

    void OnTriggerExit(Collider coll)
    {
        audioSource.PlayOneShot(point, 0.5f);
        score++;
        scoreText.text = score.ToString();
    }

    public void Ok()
    {
        okButton.interactable = false;

        ddol.restartCounter++;

        ddol.ShowAd();

        fader.gameObject.SetActive(true);

        fader.Play("FadeOut");
    }

}
