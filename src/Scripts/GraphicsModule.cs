/*
 * Manages shadow cascades and a blurred-vision effect. Start sets cascades for the current quality
 * level: 1 for the three lowest, 2 for Good and Beautiful, 4 for Fantastic. BlurVision, run as a
 * coroutine, sets a flag, drops cascades to 1, and ramps blur and noise on this camera and the
 * Background Camera. While the flag is set, SetQualityLevel keeps cascades at 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GraphicsModule : MonoBehaviour {
	/// <summary>
	/// Nothing here resets it after BlurVision sets it, so every later quality change keeps
	/// cascades at 1.
	/// </summary>
	bool visionIsBlurred;
	
	
	public GraphicsModule(){
		visionIsBlurred = false;
	}
	public void Start () {
		RestoreShadowCascades();
	}
	
	public void RestoreShadowCascades(){
		QualityLevel lvl = QualitySettings.currentLevel;
		if(lvl == QualityLevel.Fastest) QualitySettings.shadowCascades = 1;
		else if(lvl == QualityLevel.Fast) QualitySettings.shadowCascades = 1;
		else if(lvl == QualityLevel.Simple) QualitySettings.shadowCascades = 1;
		else if(lvl == QualityLevel.Good) QualitySettings.shadowCascades = 2;
		else if(lvl == QualityLevel.Beautiful) QualitySettings.shadowCascades = 2;
		else if(lvl == QualityLevel.Fantastic) QualitySettings.shadowCascades = 4;		
	}
	
	public void SetQualityLevel(QualityLevel level){
		QualitySettings.currentLevel = level;
		// Reapplies the single cascade after the level change while vision is blurred.
		if(visionIsBlurred) this.DisableShadowCascades();
	}
	
	public void DisableShadowCascades(){
		QualitySettings.shadowCascades = 1;	
	}
	
	public IEnumerator BlurVision(){
		visionIsBlurred = true;
		DisableShadowCascades();
		MotionBlur imageBlurForWhite 		= 	(MotionBlur)this.gameObject.GetComponent(typeof(MotionBlur));
		NoiseEffect imageNoiseForWhite 		= 	(NoiseEffect)this.gameObject.GetComponent(typeof(NoiseEffect));;
		MotionBlur environmentBlurForWhite 	= 	(MotionBlur)GameObject.Find("Background Camera")
													  		  .GetComponent(typeof(MotionBlur));;
		NoiseEffect environmentNoiseForWhite = 	(NoiseEffect)GameObject.Find("Background Camera")
													  		   .GetComponent(typeof(NoiseEffect));;
		float duration 			= 6;
		int steps 				= 20;
		// Twenty steps over 6 seconds, each waiting 0.3 s.
		float stepTime 			= duration/steps;
		float blurStepValue		= 0.6f;
		float grainStepValueMin	= 0.1f;
		float grainStepValueMax	= 0.3f;
		float grainSizeStepValue= 1f;
		
		// The increments reach their targets after all 20 steps: blur rises to 0.6 in steps of
		// 0.03, grain intensity min and max to 0.1 and 0.3 in steps of 0.005 and 0.015, and grain
		// size to 1 in steps of 0.05.
		float blurIncrement		= blurStepValue/steps;
		float grainIncrementMin	= grainStepValueMin/steps;
		float grainIncrementMax	= grainStepValueMax/steps;
		float grainSizeIncrement= grainSizeStepValue/steps;
		
		//for the image, set white, then enable and begin altering blur and grain
		imageBlurForWhite.blurAmount  =  0f;
		imageNoiseForWhite.grainIntensityMin  =  0f;
		imageNoiseForWhite.grainIntensityMax  =  0f;
		// Scratch values stay at zero for the whole ramp; only blur and grain change.
		imageNoiseForWhite.scratchIntensityMin  =  0f;
		imageNoiseForWhite.scratchIntensityMax  =  0f;
		imageNoiseForWhite.scratchFPS  =  0;
		imageNoiseForWhite.scratchJitter  =  0;
		imageNoiseForWhite.grainSize = 0f;
		//same for environment blur and grain
		environmentBlurForWhite.blurAmount  =  0f;
		environmentNoiseForWhite.grainIntensityMin  =  0f;
		environmentNoiseForWhite.grainIntensityMax  =  0f;
		environmentNoiseForWhite.scratchIntensityMin  =  0f;
		environmentNoiseForWhite.scratchIntensityMax  =  0f;
		environmentNoiseForWhite.scratchFPS  =  0;
		environmentNoiseForWhite.scratchJitter  =  0;
		environmentNoiseForWhite.grainSize = 0f;
		
		// The effects are enabled only after every value is zeroed, so they start with no visible
		// blur or grain.
		imageBlurForWhite.enabled = true;
		imageNoiseForWhite.enabled = true;
		environmentBlurForWhite.enabled = true;
		environmentNoiseForWhite.enabled = true;
		
		for(int i = 0; i < steps; i++){
			//change image blur & grain
			imageBlurForWhite.blurAmount  +=  blurIncrement;
			imageNoiseForWhite.grainIntensityMin  +=  grainIncrementMin;
			imageNoiseForWhite.grainIntensityMax  +=  grainIncrementMax;
			imageNoiseForWhite.grainSize += grainSizeIncrement;
			
			//change background blur & grain
			environmentBlurForWhite.blurAmount  +=  blurIncrement;
			environmentNoiseForWhite.grainIntensityMin  +=  grainIncrementMin;
			environmentNoiseForWhite.grainIntensityMax  +=  grainIncrementMax;
			environmentNoiseForWhite.grainSize += grainSizeIncrement;
			yield return new WaitForSeconds(stepTime);
		}
		yield return null;
	}
	
	public void Main () {
	}
}
