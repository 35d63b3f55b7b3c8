/*
 * Counts collected rings in the shared GameConstants.ringCount and flags level completion when the
 * count reaches 15. Each ring counts once, on its first contact with an object tagged Player,
 * plays its sound and deactivates itself 1.5 seconds later.
 */
using DG.Tweening;
using UnityEngine;

public class RingCollector : MonoBehaviour
{
    public AudioSource ringSource;
    bool oneTimeCheck;
    bool twoTimeCheck;
    // Use this for initialization
    void Start()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if(!oneTimeCheck){

                GameConstants.ringCount++;

                ringSource.Play();
                Invoke("hideObject", 1.5f);
                oneTimeCheck = true;
            }
        }
    }
    private void Update() {
        // Every still-active ring runs this check. The fifteenth ring stays active for 1.5 seconds
        // after counting, so its own check sets the flag.
        if (GameConstants.ringCount==15 && !twoTimeCheck)
        {
            GameConstants.isLevelComplete = true;

            twoTimeCheck = true;
        }
    }

    public void hideObject()
    {
        gameObject.SetActive(false);
    }
}
