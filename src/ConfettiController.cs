using UnityEngine;

public class ConfettiController : MonoBehaviour
{
    public GameObject Confetti;
    // Start is called before the first frame update
    void Start()
    {
        // Must be assigned in the Inspector; a null reference throws here.
        Confetti.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so confetti shows on the first frame after Data.LevelFinished
        // becomes true.
        if (Data.LevelFinished)
        {
            Confetti.SetActive(true);
        }
    }
}
