using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class WinGameScript : MonoBehaviour
{
    [SerializeField] private GameObject canvas;
    [SerializeField] private FirstPersonController fpc;

    public void WinGame()
    {
        fpc.enabled = false;
        canvas.SetActive(true);
        StartCoroutine(GoToCredits());
    }

    IEnumerator GoToCredits()
    {
        yield return new WaitForSeconds(33);
        Application.LoadLevel(5);
    }
}
