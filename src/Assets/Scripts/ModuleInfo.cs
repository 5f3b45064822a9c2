/*
 * Shows floating labels for named scene objects and opens a web page for whichever one the player
 * is near. The constructor builds one table per object (display name, description, web address,
 * scene object, near and far flags) and collects them in `map`, keyed by scene object name.
 * `Start` resolves each key to a scene object and lists the ones it finds in `index`. Other code
 * toggles an entry's flags through `SetNear` and `SetFar`. `OnGUI` draws a title box for far
 * entries and a description box for near ones, and `Update` opens the page of each near entry.
 * Being near also freezes the oxygen supply through `FreezeO2`.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class ModuleInfo : MonoBehaviour
{
	/// <summary>
	/// Each entry table below has the same six keys. "object" stays null until `Start` finds a
	/// scene object of the matching name, and "near" and "far" start false and are changed only
	/// through `SetNear` and `SetFar`.
	/// </summary>
	private System.Collections.Hashtable unity;

	private System.Collections.Hashtable quest;

	private System.Collections.Hashtable destiny;

	private System.Collections.Hashtable tranquility;

	private System.Collections.Hashtable cupola;

	private System.Collections.Hashtable harmony;

	private System.Collections.Hashtable columbus;

	private System.Collections.Hashtable jem;

	private System.Collections.Hashtable zarya;

	private System.Collections.Hashtable zvezda;

	private System.Collections.Hashtable mplm;

	private System.Collections.Hashtable p1;

	private System.Collections.Hashtable p3p4;

	private System.Collections.Hashtable p5;

	private System.Collections.Hashtable p6;

	private System.Collections.Hashtable s0;

	private System.Collections.Hashtable s1;

	private System.Collections.Hashtable s3s4;

	private System.Collections.Hashtable s5;

	private System.Collections.Hashtable s6;

	private System.Collections.Hashtable antenna;

	private System.Collections.Hashtable spheres;

	/// <summary>
	/// Maps a scene object name to its entry table. The keys are used both by `GameObject.Find` in
	/// `Start` and by the `name` argument of `SetNear` and `SetFar`, so a key must match the scene
	/// object's name exactly.
	/// </summary>
	private System.Collections.Hashtable map;

	/// <summary>
	/// Camera used to project entry positions to the screen. `Start` falls back to this object's
	/// own camera when it is unassigned.
	/// </summary>
	public Camera draw_cam;

	/// <summary>
	/// Object that carries the sibling components read in `Start` (`LevelInfo`, `OxygenSupply`,
	/// `Achievements`, `ResumeDialog`, `User`). It defaults to this object.
	/// </summary>
	public GameObject obj_with_user;

	/// <summary>
	/// Holds only the entries whose scene object was found in `Start`, so an entry without a scene
	/// object is never drawn or opened, although `SetNear` and `SetFar` still update it.
	/// </summary>
	private UnityScript.Lang.Array index;

	/// <summary>
	/// Master switch for drawing and for achievement credit. `Start` overwrites the constructor
	/// value with the `User` component's `GetModuleInfo` result.
	/// </summary>
	private bool isEnabled;

	/// <summary>
	/// Flipped by `ToggleDisplay`; drawing needs both this and `isEnabled`.
	/// </summary>
	private bool display;

	/// <summary>
	/// Set while `Update` scans entries, so the resume dialog is shown once per key press even when
	/// several entries are near.
	/// </summary>
	private bool loadedPage;

	/// <summary>
	/// Last value passed to `oxygen.Freeze`. `FreezeO2` compares against it so the supply is told
	/// only about changes.
	/// </summary>
	private bool o2Frozen;

	private object guiBodyStyle;

	private object guiTitleStyle;

	private object resumeDialog;

	private LevelInfo info;

	private OxygenSupply oxygen;

	/// <summary>
	/// Level state object from `LevelInfo`. `Update` asks it whether the escape menu or briefing is
	/// showing before it opens any page.
	/// </summary>
	private object state;

	private Achievements ach;

	public ModuleInfo()
	{
		// Every entry starts with "near" and "far" false, so nothing is drawn until trigger code
		// calls `SetFar` or `SetNear`.
		unity = new Boo.Lang.Hash() {
			{"displayName",	"Unity Node 1"},
			{"description",	"The Unity Node is a connecting passageway to living and work areas of the International Space Station. It was the first major U.S.-built component of the station. Unity Node was delivered during STS-88 on Space Shuttle Endeavour in December 1998. It has six hatches that serve as docking ports for the other modules."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/node1.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		quest = new Boo.Lang.Hash() {
			{"displayName",	"Quest Joint Airlock"},
			{"description",	"The airlock is the primary path for International Space Station spacewalk entry and departure for U.S. spacesuits, which are known as Extravehicular Mobility Units, or EMUs. In addition, the Joint Airlock is designed to support the Russian Orlan spacesuit for spacewalks. The Joint Airlock acts as a stowage area for EMU hardware as well as a staging area for crewmembers preparing to conduct a spacewalk. A combination of the depress pump and pressure equalization valves located within the hatches accommodate the depressurization/pressurization capability of the airlock."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/quest.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		destiny = new Boo.Lang.Hash() {
			{"displayName",	"U.S. Destiny Laboratory"},
			{"description",	"Destiny is the primary research laboratory for U.S. payloads, supporting a wide range of experiments and studies contributing to health, safety and quality of life for people all over the world. The laboratory was designed to hold sets of modular racks that could be added, removed or replaced as necessary. They can contain fluid and electrical connectors, video equipment, sensors, controllers and motion dampeners to support whatever experiments are housed in them."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/destiny.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		tranquility = new Boo.Lang.Hash() {
			{"displayName",	"Tranquility Node 3"},
			{"description",	"The Node 3 module, also known as Tranquility, will be one of the last components added to the International Space Station. The pressurized section will provide additional room for crew members and many of the space station's life support and environmental control systems already on board. These systems include air revitalization, oxygen generation and water recycling. A waste and hygiene compartment and a treadmill also will be relocated from other areas of the station."},
			{"website",		"http://www.nasa.gov/centers/kennedy/stationpayloads/tranquility.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		cupola = new Boo.Lang.Hash() {
			{"displayName",	"Cupola Module"},
			{"description",	"Cupola might be considered the ultimate observation deck, and it's bound for the International Space Station. The module was built for the European Space Agency by Alenia Spazio in Turin, Italy, and then shipped to NASA's Kennedy Space Center in Florida in October 2004. The small, dome-shaped module has seven windows -- six around the sides and one on top -- that can be shuttered when not in use to protect them from micrometeoroids and the harsh space environment."},
			{"website",		"http://www.nasa.gov/centers/kennedy/stationpayloads/cupola.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		harmony = new Boo.Lang.Hash() {
			{"displayName",	"Harmony Node 2"},
			{"description",	"Harmony provides a passageway between three station science experiment facilities: the U.S. Destiny Laboratory, the Kibo Japanese Experiment Module, and the European Columbus Laboratory. It also provides connecting ports for Multi-Purpose Logistics Modules, the Japanese H II Transfer Vehicle and the Pressurized Mating Adapter 2 to which space shuttles dock. The Space Station Robotic Arm, Canadarm2, can operate from a powered grapple fixture on the exterior of Node 2."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/node2.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		columbus = new Boo.Lang.Hash() {
			{"displayName",	"Columbus Module"},
			{"description",	"The Columbus laboratory module is the European Space Agency's largest single contribution to the space station. Columbus is about 23 feet long and 15 feet wide, allowing it to hold 10 \"racks\" of experiments, each approximately the size of a phone booth. Each rack provides independent controls for power and cooling, as well as communication links to earthbound controllers and researchers."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/Columbus_module.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		jem = new Boo.Lang.Hash() {
			{"displayName",	"Kibo Japanese Experiment Module"},
			{"description",	"The Japanese Experiment Module, or JEM, called Kibo -- which means \"hope\" in Japanese -- is Japan's first human space facility and enhances the unique research capabilities of the International Space Station. Kibo consists of six components: two research facilities -- the Pressurized Module and Exposed Facility; a Logistics Module attached to each of them; a Remote Manipulator System; and an Inter-Orbit Communication System unit. Kibo also has a scientific airlock through which experiments are transferred and exposed to the external environment of space."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/jem.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		zarya = new Boo.Lang.Hash() {
			{"displayName",	"Zarya Module"},
			{"description",	"The Zarya Module, also known by the technical term Functional Cargo Block and the Russian acronym FGB, was the first component launched for the International Space Station. This module was designed to provide the station's initial propulsion and power. The module's 16 fuel tanks combined can hold more than 5.4 metric tons (6 tons) of propellant. The attitude control system for the module includes 24 large steering jets and 12 small steering jets. Two large engines were available for reboosting the spacecraft and making major orbital changes before Zvezda arrived."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/fgb.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		zvezda = new Boo.Lang.Hash() {
			{"displayName",	"Zvezda Service Module"},
			{"description",	"The Service Module was the first fully Russian contribution to the International Space Station and serves as the early cornerstone for the first human habitation of the station. The module provides the early station living quarters, life support system, electrical power distribution, data processing system, flight control system and propulsion system."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/sm.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		mplm = new Boo.Lang.Hash() {
			{"displayName",	"Multi-Purpose Logistics Modules"},
			{"description",	"The three Multi-Purpose Logistics Modules, or MPLMs, which were built by the Italian Space Agency, are pressurized modules that serve as the International Space Station's \"moving vans,\" carrying equipment, experiments and supplies to and from the Station aboard the Space Shuttle."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/mplm.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		p1 = new Boo.Lang.Hash() {
			{"displayName",	"P1 Truss"},
			{"description",	"The P1 Truss provides structural support for the Active Thermal Control System, Mobile Transporter and one Crew and Equipment Translation Aid cart. The P1 Truss also has mounts for cameras and lights, and antenna support equipment for both UHF and S-band communications equipment."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		p3p4 = new Boo.Lang.Hash() {
			{"displayName",	"P3/P4 Truss"},
			{"description",	"The second port truss segment, the P3/P4 Truss, is attached to the first port truss segment, the P1 Truss."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		p5 = new Boo.Lang.Hash() {
			{"displayName",	"P5 Truss"},
			{"description",	"The third port truss segment, the P5 Truss, is attached to the second port truss segment, the P3/P4 Truss."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		p6 = new Boo.Lang.Hash() {
			{"displayName",	"P6 Truss"},
			{"description",	"The four primary functions of the P6 are the conversion or generation, storage, regulation and distribution of electrical power for the space station. The station derives its power from the conversion of solar energy into electrical power. The P6 Photovoltaic Power Module performs this energy conversion. "},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		s0 = new Boo.Lang.Hash() {
			{"displayName",	"S0 Truss"},
			{"description",	"The S0 Truss acts as the junction from which external utilities are routed to the International Space Station's pressurized modules. These utilities include power, data, video and ammonia for the Active Thermal Control System. The truss also provides a mounting point for electronic equipment."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		s1 = new Boo.Lang.Hash() {
			{"displayName",	"S1 Truss"},
			{"description",	"The S1 Truss provides structural support for the Active Thermal Control System, Mobile Transporter and one Crew and Equipment Translation Aid cart. The S1 Truss also has mounts for cameras and lights, as well as antenna support equipment for S-band communications equipment."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		s3s4 = new Boo.Lang.Hash() {
			{"displayName",	"S3/S4 Truss"},
			{"description",	"The second starboard truss segment, the S3/S4 Truss, is attached to the first starboard truss segment, the S1."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		s5 = new Boo.Lang.Hash() {
			{"displayName",	"S5 Truss"},
			{"description",	"The third starboard truss segment, the ITS S5 Truss, is attached to the S3/S4 Truss."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		s6 = new Boo.Lang.Hash() {
			{"displayName",	"S6 Truss"},
			{"description",	"The fourth starboard truss segment, the S6 Truss, is attached to the S5 Truss."},
			{"website",		"http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		antenna = new Boo.Lang.Hash() {
			{"displayName",	"Communication Relay"},
			{"description",	"Space Communications and Navigation (SCaN) coordinates multiple space communications networks as well as network support functions to regulate, maintain, and grow NASA's space communications and navigation capabilities, in support of all NASA's space missions."},
			{"website",		"http://www.spacecomm.nasa.gov/"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		spheres = new Boo.Lang.Hash() {
			{"displayName",	"SPHERES"},
			{"description",	"Synchronized Position Hold, Engage, Reorient, Experimental Satellites (SPHERES) are bowling-ball sized spherical satellites. They will be used inside the space station to test a set of well-defined instructions for spacecraft performing autonomous rendezvous and docking maneuvers. Three free-flying spheres will fly within the cabin of the Space Station, performing flight formations. Each satellite is self-contained with power, propulsion, computers and navigation equipment. The results are important for satellite servicing, vehicle assembly and formation flying spacecraft configurations."},
			{"website",		"http://www.nasa.gov/mission_pages/station/science/experiments/SPHERES.html"},
			{"object",		null},
			{"near",		false},
			{"far",			false}
		};

		// The key is the scene object name, which differs from the field name by the "Info"
		// suffix. Renaming a scene object without renaming its key leaves that entry out of
		// `index`.
		map = new Boo.Lang.Hash() {
			{"unityInfo",		unity},
			{"questInfo",		quest},
			{"destinyInfo",		destiny},
			{"tranquilityInfo",	tranquility},
			{"cupolaInfo",		cupola},
			{"harmonyInfo",		harmony},
			{"columbusInfo",	columbus},
			{"jemInfo",			jem},
			{"zaryaInfo",		zarya},
			{"zvezdaInfo",		zvezda},
			{"mplmInfo",		mplm},
			{"p1Info",			p1},
			{"p3p4Info",		p3p4},
			{"p5Info",			p5},
			{"p6Info",			p6},
			{"s0Info",			s0},
			{"s1Info",			s1},
			{"s3s4Info",		s3s4},
			{"s5Info",			s5},
			{"s6Info",			s6},
			{"antennaInfo",		antenna},
			{"spheresInfo",		spheres}
		};

		// Empty until `Start` fills it; `OnGUI` and `Update` iterate it each frame.
		index = new UnityScript.Lang.Array();

		isEnabled = true;
		display = true;
		loadedPage = false;
		o2Frozen = false;
	}

	/// <summary>
	/// Needs `LevelInfo`, `OxygenSupply` and `Achievements` on `obj_with_user`.
	/// `info.GetStateObject()` is called without a null check, and `oxygen` and `ach` are used
	/// later by `FreezeO2` and `SetNear`.
	/// </summary>
	public void Start()
	{
		if (draw_cam == null)
			draw_cam = base.camera;
		if (obj_with_user == null)
			obj_with_user = base.gameObject;

		guiBodyStyle = Resources.Load("InfoBodyStyle");
		guiTitleStyle = Resources.Load("InfoTitleStyle");
		resumeDialog = obj_with_user.GetComponent("ResumeDialog");
		info = (LevelInfo)obj_with_user.GetComponent(typeof(LevelInfo));
		oxygen = (OxygenSupply)obj_with_user.GetComponent(typeof(OxygenSupply));
		state = info.GetStateObject();
		ach = (Achievements)obj_with_user.GetComponent(typeof(Achievements));

		// Replaces the constructor default, so the `User` component decides whether labels and
		// achievement credit are active from the start.
		isEnabled = RuntimeServices.UnboxBoolean(UnityRuntimeServices.Invoke(obj_with_user.GetComponent("User"), "GetModuleInfo", new object[0], typeof(MonoBehaviour)));

		// The entries are added in hashtable key order, not in declaration order, so the drawing
		// order of overlapping labels follows that order.
		foreach (string name in map.Keys) {
			var obj = GameObject.Find (name);
			var arr = map[name];
			if (obj != null) {
				// Stores the found scene object into the shared entry table, so the same table
				// reached through `map` in `SetNear` also carries the object.
				RuntimeServices.SetSlice (arr, string.Empty, new object[] {
					"object",
					obj
				});
				index.Add (arr);
			}
		}
	}

	/// <summary>
	/// Each frame, every indexed entry whose "far" flag is set gets a title box centred
	/// horizontally on its projected position. Entries that are also "near" get a description box
	/// under the title, and showing that box freezes the oxygen supply.
	/// </summary>
	public void OnGUI()
	{
		if (isEnabled && display) {
			for (int i = 0; i < index.Count; i++) {
				var r = index [i];
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(r, string.Empty, new object[] {
					"far"
				}))) {
					// Reads the position of the scene object stored in `Start`, so each entry in
					// `index` is expected to still hold a live object.
					Vector3 position = (Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetSlice(r, string.Empty, new object[] {
						"object"
					}), "transform"), "position");
					// `WorldToScreenPoint` puts its origin at the bottom left while GUI rectangles
					// put theirs at the top left, which is why the box y values below subtract
					// from `Screen.height`.
					Vector3 screenPos = draw_cam.WorldToScreenPoint(position);
					// Fixed box height in pixels. `titleHeight / 2` is integer division, 11, which
					// centres the title vertically on the point.
					int titleHeight = 23;
					string str = (string)RuntimeServices.GetSlice(r, string.Empty, new object[] {
						"displayName"
					});
					// Assumed pixels per character. The title width is the name length times this,
					// so "P1 Truss" (8 characters) gives a 64-pixel box whose left edge is 32
					// pixels left of the projected point.
					int charWidth = 8;
					GUI.skin = (GUISkin)RuntimeServices.Coerce(guiTitleStyle, typeof(GUISkin));
					// The x value is `screenPos.x - (length * 8) / 2`, with the halving done in
					// integers before it is converted to float.
					GUI.Box(new Rect(screenPos.x - (float)RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Division", new object[] {
						RuntimeServices.InvokeBinaryOperator("op_Multiply", new object[] {
							RuntimeServices.GetProperty(str, "length"),
							charWidth
						}),
						2
					})), Screen.height - screenPos.y - titleHeight / 2, (float)RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply", new object[] {
						RuntimeServices.GetProperty(str, "length"),
						charWidth
					})), titleHeight), str);
					// The description appears only when the entry is also "far", because this
					// check sits inside the "far" branch.
					if (RuntimeServices.ToBool(RuntimeServices.GetSlice(r, string.Empty, new object[] {
						"near"
					}))) {
						// The description plus the fixed prompt about pressing the key that opens
						// the page in a browser.
						object text = RuntimeServices.InvokeBinaryOperator("op_Addition", new object[] {
							RuntimeServices.InvokeBinaryOperator("op_Addition", new object[] {
								RuntimeServices.InvokeBinaryOperator("op_Addition", new object[] {
									RuntimeServices.GetSlice(r, string.Empty, new object[] {
										"description"
									}),
									"\n\nPress M to see more information "
								}),
								"at www.nasa.gov. (Make sure your browser's "
							}),
							"pop-up blocker is disabled.)"
						});
						// Height estimate of about 38 characters per line at 14 pixels a line,
						// plus 50 pixels of padding, with integer division. For example, 380
						// characters give 10 * 14 + 50 = 190 pixels.
						int bodyHeight = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", new object[] {
							RuntimeServices.InvokeBinaryOperator("op_Multiply", new object[] {
								RuntimeServices.InvokeBinaryOperator("op_Division", new object[] {
									RuntimeServices.GetProperty(text, "length"),
									38
								}),
								14
							}),
							50
						}));
						int bodyWidth = 260;
						GUI.skin = (GUISkin)RuntimeServices.Coerce(guiBodyStyle, typeof(GUISkin));
						// Shares the title's left edge and starts `titleHeight` pixels below the
						// projected point, leaving room for the title box above it; the width is
						// fixed at 260.
						GUI.Box(new Rect(screenPos.x - (float)RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Division", new object[] {
							RuntimeServices.InvokeBinaryOperator("op_Multiply", new object[] {
								RuntimeServices.GetProperty(str, "length"),
								charWidth
							}),
							2
						})), Screen.height - screenPos.y + titleHeight, bodyWidth, bodyHeight), (string)text);
						// The guard means `FreezeO2` is called only on the first frame the
						// description shows. `SetNear(false)` unfreezes the supply later.
						if (!o2Frozen) {
							FreezeO2(true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// On release of the "LaunchBrowser" button, opens the page of every near entry, unless the
	/// state object reports the escape menu or briefing as active. After at least one page opens,
	/// it enables and activates the resume dialog.
	/// </summary>
	public void Update()
	{
		if (Input.GetButtonUp("LaunchBrowser") && !RuntimeServices.ToBool(RuntimeServices.Invoke(state, "IsEscMenuActive", new object[0])) && !RuntimeServices.ToBool(RuntimeServices.Invoke(state, "IsBriefingActive", new object[0]))) {
			// Several entries can be near at once, in which case each of their pages is opened
			// during the same press.
			foreach (System.Collections.Hashtable node in index) {
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(node, string.Empty, new object[] {
					"near"
				}))) {
					// Web player builds call the hosting page's `window.open` through
					// `ExternalCall`; other platforms use `Application.OpenURL`.
					if ((Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)) {
						Application.ExternalCall("window.open", new object[] {
							RuntimeServices.GetSlice(node, string.Empty, new object[] {
								"website"
							})
						});
					}
					else {
						Application.OpenURL((string)RuntimeServices.Coerce(RuntimeServices.GetSlice(node, string.Empty, new object[] {
							"website"
						}), typeof(string)));
					}
					loadedPage = true;
				}
			}
			// The flag is reset right away so the next press starts clean, and the dialog is
			// activated once no matter how many pages opened.
			if (loadedPage) {
				loadedPage = false;
				// Both the `enabled` property and `Activate` are reached by name on the component
				// fetched by string in `Start`.
				RuntimeServices.SetProperty(resumeDialog, "enabled", true);
				UnityRuntimeServices.Invoke(resumeDialog, "Activate", new object[0], typeof(MonoBehaviour));
			}
		}
	}

	/// <summary>
	/// Called with a key of `map` and a boolean. The entry's "near" flag is set, and the oxygen
	/// freeze follows the flag directly, so leaving an entry unfreezes oxygen even if another entry
	/// is still near.
	/// </summary>
	public void SetNear(object name, object isNear)
	{
		// Uses `map` rather than `index`, so entries whose scene object was not found still get
		// their flag set.
		object obj = map[name];
		RuntimeServices.SetSlice(obj, string.Empty, new object[] {
			"near",
			isNear
		});
		FreezeO2(isNear);
		if (RuntimeServices.ToBool(isNear) && isEnabled) {
			// Reports one visit for this entry name each time the player comes near while enabled.
			// The entry name is passed as the key, so repeated visits to the same entry are
			// reported again.
			ach.UpdateAchievement("visit_all_modules", name, 1);
		}
	}

	/// <summary>
	/// Sets only the entry's "far" flag, which decides whether `OnGUI` draws its title. It has no
	/// effect on oxygen or achievements.
	/// </summary>
	public void SetFar(object name, object isFar)
	{
		object obj = map[name];
		RuntimeServices.SetSlice(obj, string.Empty, new object[] {
			"far",
			isFar
		});
	}

	/// <summary>
	/// Switches drawing and achievement credit and, through `SetDoUpdates`, switches the trigger
	/// objects on or off to match.
	/// </summary>
	public void SetIsEnabled(object b)
	{
		isEnabled = RuntimeServices.UnboxBoolean(b);
		SetDoUpdates(b);
	}

	/// <summary>
	/// Hides or shows all labels without touching triggers, oxygen or the near and far flags.
	/// </summary>
	public void ToggleDisplay()
	{
		display = !display;
	}

	/// <summary>
	/// Switching on reactivates the whole "InformationTriggers" hierarchy by name; switching off
	/// deactivates each object tagged "InfoTrigger". Triggers left out of that hierarchy but tagged
	/// are only ever switched off here.
	/// </summary>
	public void SetDoUpdates(object b)
	{
		if (RuntimeServices.ToBool(b))
			GameObject.Find("InformationTriggers").SetActiveRecursively(true);
		else {
			GameObject[] triggers = GameObject.FindGameObjectsWithTag("InfoTrigger");
			for (int i = 0, count = triggers.Length; i < count; ++i) {
				GameObject trigger = triggers[i];
				// `b` is false on this branch, so each tagged trigger is deactivated.
				trigger.active = RuntimeServices.UnboxBoolean(b);
			}
		}
	}

	/// <summary>
	/// Forwards the value to the oxygen supply only when it differs from `o2Frozen`, so calls from
	/// `OnGUI` and `SetNear` with the same value are ignored. For example, with `o2Frozen` false a
	/// call with true freezes the supply once and records true, and further calls with true do
	/// nothing until a false arrives.
	/// </summary>
	public void FreezeO2(object b)
	{
		if (!RuntimeServices.EqualityOperator(b, o2Frozen)) {
			oxygen.Freeze(b);
			o2Frozen = RuntimeServices.UnboxBoolean(b);
		}
	}

	public void Main()
	{
	}
}
