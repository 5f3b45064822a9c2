/*
 * Shows the switch box's voltage on a handheld meter, as actual and target labels plus an animated
 * needle on the arm model. Update raycasts once every measurement_infrequency seconds. When the
 * hit object carries switch_box_name, it reads the voltages from its Switches component. Whenever
 * the reading changes, Update refreshes the labels and colour and starts RotateNeedle. Enabling or
 * disabling the component shows or hides the arm camera and meter model, which Inventory5 does
 * when the active tool changes.
 */
using UnityEngine;
using System.Collections;

public class Multimeter : MonoBehaviour {
	public LayerMask layer_mask 				= 0;
	public float reach 							= 5;
	public int measurement_infrequency			= 1;
	public string switch_box_name				= "switch_box1_w_ant1b";
	
	public GameObject mm_model;
	public GameObject arm_camera;
	
	public bool wobble							= true;
	public float wobble_percent					= 0.15f;
	
	private float next_measurement				= 0,
				  max_voltage					= 0;
	private Vector3 fwd;
	private RaycastHit hit;
	private GameObject obj;
	private Switches switch_box;
	private int
		target_voltage							= 0,
		measured_voltage						= int.MinValue,
		returned_voltage						= 0;
	private string 
		target_voltage_s, 
		measured_voltage_s;
	
	private Transform needle_xform;
	private Quaternion 
			needle_rest,
			needle_max,
			new_rotation;
	private float		tar_pos					= 0,
						cur_pos					= 0;
	private int 
						rot_frames				= 20,
						wobble_frames			= 10;
	private float		inc, 
						wobble_amt;
	
	public Color	gui_color 					= new Color(1,1,1,1);
	public Color	target_voltage_color		= new Color(0,1,0,1);
	public Color	under_voltage_color			= new Color(1,1,0,1);
	public Color	over_voltage_color			= new Color(1,0,0,1);
	private Color	measured_voltage_color		= new Color(1,1,1,1);
	
	public int x = 16, 
				y = 150;
	private int dx = 100, 
				dy = 50;
	private GUISkin gui_skin;
	private bool show_GUI = true;
	
	public void Start()
	{
		gui_skin 			= (GUISkin)Resources.Load("StationSkin");
		target_voltage_s 	= ""+target_voltage;
		measured_voltage_s	= ""+measured_voltage;
		
		needle_xform = GameObject.Find("Arm_MM:Layer2").transform;
		needle_rest = new Quaternion(
										 0.0232546f,
										 0.3823768f*-1,
										 0.5067152f,
										 0.7723256f
										);
		needle_max 	= new Quaternion(
										 0.01418837f * -1,
										 0.428742f,
										 0.5274473f * -1,
										 0.7333338f
										);
	}
	
	public void OnEnable()
	{
		arm_camera.active 	= true;
		mm_model.SetActiveRecursively(true);
	}
	
	public void OnDisable()
	{
		arm_camera.active 	= false;
		mm_model.SetActiveRecursively(false);
	}
	
	public void Update()
	{
		if(Time.time > next_measurement)
		{
			next_measurement 	= Time.time + measurement_infrequency;

			fwd = transform.TransformDirection(Vector3.forward);
			
			if(Physics.Raycast(transform.position, fwd, out hit, reach, layer_mask))
			{
				obj = hit.transform.gameObject;
				string obj_name = obj.name;
				if(obj_name == switch_box_name)
				{
					// The Switches component is looked up once and then reused.
					if(!switch_box)
						switch_box = (Switches)obj.GetComponent(typeof(Switches));
					returned_voltage 	= switch_box.GetVoltage();
					target_voltage		= switch_box.GetTargetVoltage();
				}
			}
			else
			{
				// A missed ray sets both values to -1, which is shown as "--"; a hit on any other
				// object leaves the previous readings in place.
				returned_voltage 	= -1;
				target_voltage 		= -1;
			}
		}
		
		// Only update the display when the measured_voltage changes
		if(returned_voltage != measured_voltage)
		{
			measured_voltage	= returned_voltage;
			measured_voltage_s	= (measured_voltage >= 0) ? ""+measured_voltage : "--";
			
			target_voltage_s	= (target_voltage >= 0) ? ""+target_voltage : "--";
			
			StartCoroutine(RotateNeedle());
			
			// Colour rule: a negative reading means no reading, below target uses
			// under_voltage_color, above target uses over_voltage_color, and equal uses
			// target_voltage_color.
			if(measured_voltage < 0)
				measured_voltage_color = gui_color;
			else
				if(measured_voltage < target_voltage)
					measured_voltage_color = under_voltage_color;
				else
					if(measured_voltage > target_voltage)
						measured_voltage_color = over_voltage_color;
					else
						measured_voltage_color = target_voltage_color;
		}
	}
	
	public IEnumerator RotateNeedle()
	{
		// the maximum reading on the needle is 1.5 times the target voltage
		max_voltage 		= target_voltage * 1.5f;
		
		// the needle's position is the resting position if the measured_voltage is negative
		// half over is as high as it can get
		if(measured_voltage < 0)
			tar_pos			= 0;
		else
			if(measured_voltage > max_voltage)
				tar_pos		= 1;
			else
				tar_pos		= measured_voltage / max_voltage;
		// tar_pos is a shared field that a newer RotateNeedle call overwrites; this copy lets each
		// older loop notice the change and stop, so only the latest animation drives the needle.
		float start_tar_pos	= tar_pos;
		
		if(cur_pos > 1)
			cur_pos			= 1;
		else
			if(cur_pos < 0)
				cur_pos		= 0;
		
		// Calculate the tweening values
		inc					= (tar_pos - cur_pos) / rot_frames * 1;
		wobble_amt			= (tar_pos - cur_pos) * wobble_percent;
		
		// Interpolate from the current state of the needle toward the target state
		for(int i = 0; i < rot_frames; i++)
		{
			if (start_tar_pos == tar_pos){
				cur_pos 			+= inc;
				new_rotation 		= Quaternion.Lerp(needle_rest, needle_max, cur_pos);	
				needle_xform.localRotation = new_rotation;
				yield return new WaitForSeconds(inc);
			}
			else{
				yield break;
			}
		}
		
		// Wobble the meter about its target
		if(wobble && (tar_pos > 0) && (tar_pos < 1))
		{
			for(int i = 0; i < 3; i++)
			{
				switch(i){
					case 0:
						// The three phases move the needle up by wobble_amt, down by twice that,
						// then up by wobble_amt again, each over wobble_frames steps. The needle
						// overshoots, undershoots and ends back on tar_pos.
						inc				= wobble_amt/wobble_frames;
						break;
					case 1:
						inc				= inc*2*-1;
						break;
					case 2:
						inc				= inc*-0.5f;
						break;
				}
				
				for(int j = 0; j < wobble_frames; j++)
				{
					if (start_tar_pos == tar_pos){
						cur_pos 			+= inc;
						new_rotation 		= Quaternion.Lerp(needle_rest, needle_max, cur_pos);	
						needle_xform.localRotation = new_rotation;
						yield return new WaitForSeconds(inc);
					}
					else{
						yield break;
					}
				}
			}
		}
	}
	
	public void OnGUI()
	{
		// Group the multimeter's display
		if(show_GUI)
		{
			GUI.skin			= gui_skin;
			
			// Draws a 100x50 box at (x, y); the actual reading uses the status colour, then
			// GUI.color is reset for the target line.
			GUI.BeginGroup(new Rect(x, y, dx, dy));
				GUI.Box(new Rect(0, 0, dx, dy), string.Empty);
				
				GUI.color = measured_voltage_color;
				GUI.Label(new Rect(10, 5, 150, 20), "Actual: " + measured_voltage_s, "heading");
				
				GUI.color = gui_color;
				GUI.Label(new Rect(10, 25, 150, 20), "Target: " + target_voltage_s, "heading");
				
			GUI.EndGroup();
		}
	}
	
	public void ToggleDisplay()
	{
		show_GUI = !show_GUI;
	}
}
