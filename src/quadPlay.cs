using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class quadPlay : MonoBehaviour
{
    public MovieTexture movTexture;
    // Use this for initialization
    void Start()
    {
        MovieTexture mt = (MovieTexture)GetComponent<Renderer>().material.mainTexture;
        mt.loop = true;
        mt.Play();
    }

    // Update is called once per frame
    void Update()
    {

    }

}
