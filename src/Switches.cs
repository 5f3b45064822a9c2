using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Switches : MonoBehaviour {

	private class Switch {
		public bool on;
		public int value;
		public Animation animations;
		public bool used;
	}
	
	private bool debug					   = false;
	
	public int num_switches 				= 5;			// Number of switches available
	public int target					   = 28;			// Target voltage
	public int volt_increment				= 2;			// Voltage increment
	private int answer_switches			    = 0;			// Number of switches needed to reach target voltage.
	private int current_voltage				= 0;			// Keep track of voltage

	private Dictionary<int, Switch> switches  = new Dictionary<int, Switch> ();					// For each switch S, we have S.on (boolean), S.value, and S.animations
	private string[] names	  = {"L6_switch_1", 
						 	 "L6_switch_2", 
						 	 "L6_switch_3", 
						 	 "L6_switch_4", 
						 	 "L6_switch_5"};    // The switch GameObjects


	public void Start () {
		if (!(volt_increment > 0)) volt_increment = 1;
		if (num_switches < 2) num_switches = 2;
		if (num_switches > names.Length) num_switches = names.Length;
		// Round the target down to a multiple of the increment: 29 with step 2 becomes 28.
		if (target % volt_increment != 0) target = target - (target%volt_increment);
		// Each answer switch starts at one increment, so the target must cover all of them.
		if (target < volt_increment * num_switches) target = volt_increment * num_switches;

		InitializeSwitches(GenerateSolution());
		if (debug) PrintSolution ();
	}

	public int[] GenerateSolution() {

		// Set each switch to "volt_increment" as a base value
		int[] solution = new int[num_switches];

		for (int i=0; i<num_switches; i++) 
			solution[i] = volt_increment;

		// Generate the number of switches to use in the subset to reach target voltage
		answer_switches = Random.Range(2, num_switches);
		// Spread the remaining increments over the answer switches so they add up to the target.
		// Example: 28, step 2, 3 switches: base 6, then 11 more increments of 2.
		for (int left = (target-volt_increment*answer_switches)/volt_increment; left>0; left--) {
			int randIndex = Random.Range(0, answer_switches);
			solution[randIndex] = solution[randIndex] + volt_increment;
		}

		// Insert decoys IF, and only IF, there are more switches available than the number required to solve the problem
		int bottom_limit = 1;		// What is the minimum (amount of volt_increment) that a switch can be worth?
		// Example: target 28, step 2 gives (21)/2 = 10, so decoys are worth 2 to 18.
		int max_limit	 = (target*3)/4/volt_increment;					// What is the maximum (amount of volt_increment) that a switch can be worth?
		for (int a=answer_switches; a<num_switches; a++)
			solution[a] = Random.Range(bottom_limit, max_limit) * volt_increment;
		
		return solution;
	}

	public void InitializeSwitches (int[] solution) {

		int randIndex = 0;
		// Pool of solution indices. Each is drawn once and then removed, which shuffles the values
		// across switches without repeats.
		List<int> used_indices = new List<int> ();
		for (int h=0; h<num_switches; h++)
			used_indices.Add(h);

		for (int i=0; i<num_switches; i++) {

			randIndex = Random.Range(0, used_indices.Count);

			switches[i] = new Switch {on = false, value = solution[used_indices[randIndex]], 
						   animations = GameObject.Find(names[i]).GetComponent<Animation>()};

			// Stars are only marked in debug mode, and PrintSolution relies on them.
			if (debug && used_indices[randIndex] < answer_switches)
				switches[i].used = true;

			used_indices.RemoveAt(randIndex);
		}
		
	}

	public int GetVoltage () {
		return current_voltage;
	}

	public int GetTargetVoltage() {
		return target;
	}

	public bool Solved() { return (current_voltage == target); }
	
	public void ToggleSwitch (int n) {
		// n is the 1-based switch number; the dictionary keys start at 0.
		Switch x = switches[n-1];
		if (x.on) {
			x.on = false;
			// current_voltage is the sum of the switches that are on, which Solved compares with
			// the target.
			current_voltage = current_voltage - x.value;
			x.animations.CrossFade("off");
		} else {
			x.on = true;
			current_voltage = current_voltage + x.value;
			x.animations.CrossFade("on");
		}
	}

	public void PrintSolution () {
		string output = "";
		output = output + " Target Voltage: " + target + "\n";
		output = output + "------------------\n";
		for (int i=0; i<num_switches; i++) {
			output = output + " Switch " + (i+1) + ": " + switches[i].value;
			if (switches[i].used) output = output + " *";
			output = output + "\n";
		}
		output = output + "\n Starred switches sum to target voltage.\n";
		Debug.Log (output);
	}
}
