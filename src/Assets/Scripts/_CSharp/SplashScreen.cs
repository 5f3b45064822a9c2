/*
 * Plays the Cube's movie and audio while the Station_Orbit level streams in, then loads that
 * level.
 */
using UnityEngine;

[System.Serializable]
public class SplashScreen : MonoBehaviour {
    private GameObject cube;
    
    public void Start() {
        cube = GameObject.Find("Cube");
        
        cube.audio.Play();
        ((MovieTexture)cube.renderer.material.mainTexture).Play();
        ((MovieTexture)cube.renderer.material.mainTexture).loop = true;
    }
    
    public void Update() {
        float progress = Application.GetStreamProgressForLevel("Station_Orbit");
        float time_progress = Time.time/5.0f;
        
        // Takes the smaller of stream progress and elapsed time over five seconds, so the splash
        // lasts at least five seconds even if loading finishes first.
        float actual_progress = progress > time_progress ? time_progress : progress;
        
        if (actual_progress >= 1 && Application.CanStreamedLevelBeLoaded("Station_Orbit")) {
            Application.LoadLevel("Station_Orbit");
        }
    }
}
