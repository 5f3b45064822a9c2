/*
 * Tracks the four-step solar array repair and enforces its order: left cuff, right cuff, left
 * line, right line. Each step method runs once, only after the earlier steps, and returns whether
 * it ran so the caller can react. The emitters mark the next step one at a time, L1 then R1, L2
 * and R2, and all are off after the last pull.
 */
using UnityEngine;

public class ArrayState : MonoBehaviour {
	
	public ParticleEmitter emitterL1;
	public ParticleEmitter emitterL2;
	public ParticleEmitter emitterR1;
	public ParticleEmitter emitterR2;
	
	private bool placedLCuff = false;
	private bool placedRCuff = false;
	private bool pulledLLine = false;
	private bool pulledRLine = false;
	
	private GameObject lc;
	private GameObject rc;
	private GameObject cc;
	
	void Start(){
		lc = GameObject.Find("Cuff_left");
		rc = GameObject.Find("Cuff_right");
		cc = GameObject.Find("Cuff_center");
		emitterL1.emit = true;
	}

	/// <summary>
	/// Returns false once the cuff is placed, so repeated clicks do nothing.
	/// </summary>
	public bool PlaceLeftCuff(){
		if (!placedLCuff){
			placedLCuff = true;
			lc.renderer.enabled = true;
			cc.renderer.enabled = true;
			emitterL1.emit = false;
			emitterR1.emit = true;
			return true;
		}
		return false;
	}
	
	public bool PlaceRightCuff(){
		if (placedLCuff && !placedRCuff){
			placedRCuff = true;
			rc.renderer.enabled = true;
			emitterR1.emit = false;
			emitterL2.emit = true;
			return true;
		}
		return false;
	}
	
	public bool PullLeftLine(){
		if (!pulledLLine && placedLCuff && placedRCuff){
			pulledLLine = true;
			animation.PlayQueued("L_move");
			emitterL2.emit = false;
			emitterR2.emit = true;
			return true;
		}
		return false;
	}
	
	public bool PullRightLine(){
		if (!pulledRLine && pulledLLine && placedLCuff && placedRCuff){
			pulledRLine = true;
			animation.PlayQueued("R_move");
			emitterR2.emit = false;
			return true;
		}
		return false;
	}

}
