/*
 * Every frame, checks the digit string that keypad buttons append to inputNumbers. On a matching
 * four-digit entry it opens the garage door. A wrong four-digit entry, or any entry of five or
 * more characters, is cleared and plays the denied sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeypadBrain : MonoBehaviour
{
    [SerializeField]
    string code;
    public string inputNumbers;
    [SerializeField]
    Animator garageDoor;
    [SerializeField]
    AudioSource denied, granted, ufo;
    /// <summary>
    /// Set on the first match, so the granted and UFO sounds play only once. The door trigger is
    /// still set on every frame that the input stays correct.
    /// </summary>
    bool hashap;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        NumberCheck();
    }

    public void NumberCheck()
    {
        // Input of five or more characters is cleared first, so the four-character checks below
        // see an empty string and do nothing this frame.
        if (inputNumbers.Length >= 5)
        {
            inputNumbers = string.Empty;
            denied.Play();
        }

        if (inputNumbers == code && inputNumbers.Length == 4)
        {
            print("You got in!");
            garageDoor.SetTrigger("Open");
            if (!hashap)
            {
                hashap = true;
                granted.Play();
                ufo.Play();
            }
        }
        else if (inputNumbers != code && inputNumbers.Length == 4)
        {
            print("You entered the wrong code");
            inputNumbers = string.Empty;
            denied.Play();
        }
    }
}
