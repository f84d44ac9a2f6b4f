using UnityEngine;

public class Typing : MonoBehaviour
{


    [TextAreaAttribute(3, 10)]
    public string text;
    public TextMesh tm1;
    public TextMesh tm2;
    // Speed on which a letter is drawn
    public float speed = 0.5f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        int len = (int)(Time.time * speed);
        if (len > text.Length)
        {
            len = text.Length;
        }

        string str = text.Substring(0, len);

        tm1.text = str;
        tm2.text = str;
    }
}
