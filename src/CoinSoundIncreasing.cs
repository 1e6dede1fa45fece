/*
 * Plays the assigned coin clip on this object's AudioSource; Start must have run first.
 */
using UnityEngine;

public class CoinSoundIncreasing : MonoBehaviour
{

    public AudioClip coinAud;
    AudioSource myAud;
    float timeGap;
    // Use this for initialization
    void Start()
    {
        myAud = GetComponent<AudioSource>();
    }

    public void PlayCoinSound()
    {
        myAud.clip = coinAud;
        myAud.Play();
    }
}
