using UnityEngine;

[System.Serializable]
public class Followers : MonoBehaviour {

	public Transform leader;
	public Transform[] followers;					
	
	private Vector3 lp;
	
	private float attraction = 0.3f;						// How sticky the personal space is.
	/// <summary>
	/// This is compared against the squared distance, so followers stop at about 0.71 units.
	/// </summary>
	private float personal_space = 0.5f;					// How close do they want to get before they stop best
	
	// Use this for initialization
	public void Start () {
		// Make sure it's attached
	    foreach (Transform p in followers)
	        p.gameObject.SetActiveRecursively(true);
	}
 	public void OnEnable() { 
	}
	// Update is called once per frame
	public void Update () {
		lp = leader.position;
	    foreach (Transform p in followers)
	        if ((lp - p.position).sqrMagnitude > personal_space)  {
	            // Each frame moves a follower by a fraction of the gap, so it eases in. At 60 fps
	            // that is 0.3/60 = 0.5% of the gap.
	            p.position = Vector3.Lerp(p.position, lp, Time.deltaTime * attraction);
	        }
	}
}
