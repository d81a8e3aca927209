/*
 * Waits half a second after the scene starts, then loads the scene named SelsarenSplash_1.
 */
using UnityEngine;
using System.Collections;

public class Load_SelsarenSplash1 : MonoBehaviour {

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("SelsarenSplash_1");
    }
}
