using UnityEngine;

public class Bird : MonoBehaviour {

    bool flapping = true;

    public float switchTimeMinimum;
    public float switchTimeMaximum;
    float switchTime;

    float elapsedTime;

    public static Bird I;
    // Use this for initialization
    void Start () {

        I = this;

        // Picks an interval between the minimum and maximum; for example, min 2, max 5 and
        // Random.value 0.4 give 0.4*3+2 = 3.2 s.
        switchTime = UnityEngine.Random.value * (switchTimeMaximum - switchTimeMinimum) + switchTimeMinimum;

        GetComponent<Animation>().Play();

        Messenger.AddListener("GameStarted", OnGameStart);
        Messenger.AddListener("GameCompleted", OnGameComplete);
    }

    public void OnGameStart () {
        gameObject.SetActive(false);
    }

    public void OnGameComplete () {
        gameObject.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {

        elapsedTime += Time.deltaTime;
        if (elapsedTime > switchTime)
        {
            elapsedTime = 0f;
            switchTime = UnityEngine.Random.value * (switchTimeMaximum - switchTimeMinimum) + switchTimeMinimum;
            // Because flapping starts true, the first switch goes to "Glide".
            if (flapping)
            {
                flapping = false;
            }
            else
            {
                flapping = true;
            }

            if (flapping)
                GetComponent<Animation>().CrossFade("Flap");
            else
                GetComponent<Animation>().CrossFade("Glide");
        }

	}

    void OnDestroy () {
        I = null;
    }
}
