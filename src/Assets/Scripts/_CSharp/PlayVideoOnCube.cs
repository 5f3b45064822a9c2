/*
 * At start, finds the object named Cube and loops both its audio and the movie texture on its
 * material.
 */
using UnityEngine;

[System.Serializable]
public class PlayVideoOnCube : MonoBehaviour {
    private GameObject cube;

    public void Start() {
        cube = GameObject.Find("Cube");

        ((MovieTexture)cube.renderer.material.mainTexture).loop = true;

        cube.audio.loop = true;
        cube.audio.Play();
        
        ((MovieTexture)cube.renderer.material.mainTexture).Play();
    }

}
