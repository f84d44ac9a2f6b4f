using UnityEngine;

public class KeypadPress : MonoBehaviour
{
    [SerializeField]
    AudioSource beep;
    [SerializeField]
    KeypadBrain keypad;
    [SerializeField]
    string number;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ButtonPress()
    {
        beep.Play();
        keypad.inputNumbers = keypad.inputNumbers + number;
    }

}
