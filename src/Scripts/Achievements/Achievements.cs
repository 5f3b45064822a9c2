/*
 * Tracks three badge achievements and stores them in PlayerPrefs under keys made of the current
 * user name, a dot and a variable name. Start or Synchronize sets that name first, then
 * ReadAchievementSet loads every variable and done flag, and UpdateCompletedAchievements rebuilds
 * the unlocked list. UpdateAchievement is the write path: it saves a changed variable, adjusts the
 * step count, rechecks completion through IsComplete and passes the entry to NotifyOfProgress.
 * OnGUI shows one notification at a time and queues the rest, while GetDetail and DisplayBadges
 * render checklists and unlocked badges.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Achievements : MonoBehaviour
	{
	public Texture all_levels_icon;

	public Texture one_of_each_tool_icon;

	public Texture visit_all_modules_icon;

	/// <summary>
	/// Every achievement table uses the same keys: "pref" is the PlayerPrefs suffix for its done
	/// flag, "step" counts progress and is printed before the "steps" text, "icon" is filled from
	/// the inspector texture in Start, and "vars" maps each tracked flag to its value; completion
	/// requires that no value is 0.
	/// </summary>
	private System.Collections.Hashtable all_levels = new Boo.Lang.Hash
		{
			{"name", "Mission Specialist"},
			{"pref", "all_levels"},
			{"done", 0},
			{"desc", "Complete all levels."},
			{"step", 0},
			{"steps", " of 7 Levels Completed"},
			{
				"icon",
				null
			},
			{
				"vars",
				new Boo.Lang.Hash
					{
						{"EVA1Complete", 0},
						{"EVA2Complete", 0},
						{"EVA3Complete", 0},
						{"EVA4Complete", 0},
						{"EVA5Complete", 0},
						{"EVA6Complete", 0},
						{"EVA7Complete", 0}
					}
			}
		};

	private System.Collections.Hashtable one_of_each_tool = new Boo.Lang.Hash
		{
			{"name", "Tool Collector"},
			{"pref", "one_of_each_tool"},
			{"done", 0},
			{"desc", "Gather one of each tool in Level 2."},
			{"step", 0},
			{"steps", " of 10 Tools Collected"},
			{
				"icon",
				null
			},
			{
				"vars",
				new Boo.Lang.Hash
					{
						{"gotGreaseGun", 0},
						{"gotRatchet", 0},
						{"gotHammer", 0},
						{"gotWrench", 0},
						{"gotHelmet", 0},
						{"gotTether", 0},
						{"gotIRCamera", 0},
						{"gotPGT", 0},
						{"gotScanTool", 0},
						{"gotCommTool", 0}
					}
			}
		};

	private System.Collections.Hashtable visit_all_modules = new Boo.Lang.Hash
		{
			{"name", "Station Explorer"},
			{"pref", "visit_all_modules"},
			{"done", 0},
			{"desc", "Visit all of the named modules with Module Information enabled."},
			{"step", 0},
			{"steps", " of 20 Modules Visited"},
			{
				"icon",
				null
			},
			{
				"vars",
				new Boo.Lang.Hash
					{
						{"unityInfo", 0},
						{"questInfo", 0},
						{"destinyInfo", 0},
						{"tranquilityInfo", 0},
						{"cupolaInfo", 0},
						{"harmonyInfo", 0},
						{"columbusInfo", 0},
						{"jemInfo", 0},
						{"zaryaInfo", 0},
						{"zvezdaInfo", 0},
						{"mplmInfo", 0},
						{"p1Info", 0},
						{"p3p4Info", 0},
						{"p5Info", 0},
						{"p6Info", 0},
						{"s0Info", 0},
						{"s1Info", 0},
						{"s3s4Info", 0},
						{"s5Info", 0},
						{"s6Info", 0}
					}
			}
		};

	/// <summary>
	/// The constructor fixes the order as modules, tools, levels, and loading, GetDetail and the
	/// unlocked badge list all follow it.
	/// </summary>
	private System.Collections.Hashtable[] achievements;

	/// <summary>
	/// Maps the names given to UpdateAchievement and IsComplete to their tables; an unknown name
	/// looks up null and is turned away.
	/// </summary>
	private Boo.Lang.Hash index = new Boo.Lang.Hash
		{
			{
				"all_levels",
				null
			},
			{
				"one_of_each_tool",
				null
			},
			{
				"visit_all_modules",
				null
			}
		};

	private UnityScript.Lang.Array completed_achievements = new UnityScript.Lang.Array();

	private string uname;

	public AudioClip sound_effect;

	private GUISkin badge_notification_skin;

	/// <summary>
	/// Achievement tables waiting while another notification is on screen; OnGUI shows them first
	/// in, first out.
	/// </summary>
	private UnityScript.Lang.Array notification_queue = new UnityScript.Lang.Array();

	private bool okToShow = true;

	private bool show_notification = false;

	/// <summary>
	/// Time.time when the current notification began, compared against alert_duration seconds in
	/// OnGUI.
	/// </summary>
	private float t = 0;

	private int alert_duration = 3;

	private string msg;

	private int box_x = 15;

	private int box_y = 290;

	private int box_w = 180;

	private int box_h = 38;

	private Texture badge_art;

	private int art_x;

	private int art_y = 290;

	private int art_w = 38;

	private int art_h = 38;

	private int badge_x = 30;

	private int badge_y = 350;

	private int badge_w = 32;

	private int badge_h = 32;

	public Achievements()
		{
			achievements = new System.Collections.Hashtable[]
				{
					visit_all_modules,
					one_of_each_tool,
					all_levels
				};
			index["all_levels"] = all_levels;
			index["one_of_each_tool"] = one_of_each_tool;
			index["visit_all_modules"] = visit_all_modules;
			// The badge art sits just right of the message box as a square of the box height: 15 +
			// 180 + 4 = 199, sized 38 by 38.
			art_x = box_x + box_w + 4;
			art_y = box_y;
			art_w = box_h;
			art_h = box_h;
		}

	/// <summary>
	/// Needs uname to be set first, because every key is prefixed with it. For each variable it
	/// picks the PlayerPrefs getter that matches the type of the value in memory, so the int
	/// defaults are read with GetInt, and int values are summed into step; three tools flagged 1
	/// give step 3.
	/// </summary>
	public void ReadAchievementSet()
		{
			int i = 0;
			while (i < achievements.Length) {
				achievements[i]["done"] =
					UnityEngine.PlayerPrefs.GetInt(
						uname + "." + achievements[i]["pref"]);
				// The loaded values go into a new table that replaces vars, so only int, float and
				// string entries carry over.
				System.Collections.Hashtable old_vars = new Boo.Lang.Hash();
				int total_steps = 0;
				System.Collections.IEnumerator enumerator;
				{
					enumerator =
						UnityRuntimeServices.GetEnumerator(
							achievements[i][
								"vars"]);
					while (enumerator.MoveNext()) {
						var key = enumerator.Current;
						Type type =
							UnityScript.Lang.UnityRuntimeServices.GetTypeOf(
								RuntimeServices.GetProperty(key, "val"));
						UnityRuntimeServices.Update(enumerator, key);
						if (object.Equals(type, typeof(int))) {
							old_vars[RuntimeServices.GetProperty(key, "key")] =
								UnityEngine.PlayerPrefs.GetInt(
									uname + "." + RuntimeServices.GetProperty(key, "key"));
							UnityRuntimeServices.Update(enumerator, key);
							total_steps = RuntimeServices.UnboxInt32(
								RuntimeServices.InvokeBinaryOperator(
									"op_Addition",
									total_steps,
									old_vars[
										RuntimeServices.GetProperty(key, "key")]));
							UnityRuntimeServices.Update(enumerator, key);
						} else if (object.Equals(type, typeof(float))) {
							old_vars[RuntimeServices.GetProperty(key, "key")] =
								UnityEngine.PlayerPrefs.GetFloat(
									uname + "." + RuntimeServices.GetProperty(key, "key"));
							UnityRuntimeServices.Update(enumerator, key);
						} else if (object.Equals(type, typeof(string))) {
							old_vars[RuntimeServices.GetProperty(key, "key")] =
								UnityEngine.PlayerPrefs.GetString(
									uname + "." + RuntimeServices.GetProperty(key, "key"));
							UnityRuntimeServices.Update(enumerator, key);
						}
					}
				}
				achievements[i]["vars"] = old_vars;
				achievements[i]["step"] = total_steps;
				// The levels badge is also unlocked here when every level flag is already set but
				// no done flag was saved; the flag is then written back under "all_levels".
				if (object.Equals(achievements[i], all_levels) && !RuntimeServices.ToBool(achievements[i]["done"]) && IsComplete("all_levels") != 0) {
					achievements[i]["done"] = 1;
					WriteAchievementVar("all_levels", 1);
				}
				i++;
			}
		}

	/// <summary>
	/// Rebuilds from scratch so no badge is listed twice; it runs after loading and whenever
	/// UpdateAchievement finds a completion.
	/// </summary>
	public void UpdateCompletedAchievements()
		{
			completed_achievements = new UnityScript.Lang.Array();
			int i = 0;
			while (i < achievements.Length) {
				if (RuntimeServices.ToBool(achievements[i]["done"])) {
					completed_achievements.Push(achievements[i]);
				}
				i++;
			}
		}

	/// <summary>
	/// Chooses the PlayerPrefs setter from the runtime type of value, and values of any other type
	/// are not stored. The uname-and-dot prefix matches what ReadAchievementSet reads.
	/// </summary>
	public void WriteAchievementVar(object key, object value)
		{
			Type type = UnityScript.Lang.UnityRuntimeServices.GetTypeOf(value);
			if (object.Equals(type, typeof(int))) {
				UnityEngine.PlayerPrefs.SetInt(
					uname + "." + key,
					RuntimeServices.UnboxInt32(value));
			} else if (object.Equals(type, typeof(float))) {
				UnityEngine.PlayerPrefs.SetFloat(
					uname + "." + key,
					RuntimeServices.UnboxSingle(value));
			} else if (object.Equals(type, typeof(string))) {
				UnityEngine.PlayerPrefs.SetString(
					uname + "." + key,
					(string) RuntimeServices.Coerce(value, typeof(string)));
			}
		}

	/// <summary>
	/// Acts only when the value changes. The step count moves by the difference: a tool flag going
	/// from 0 to 1 turns step 3 into 4, and the notification then reads "Tool Collector:" followed
	/// by "4 of 10 Tools Collected". Both the variable and the recomputed done flag are saved
	/// before notifying.
	/// </summary>
	public bool UpdateAchievement(object name, object key, object value)
		{
			System.Collections.Hashtable achievement = (System.Collections.Hashtable) index[name];
			if (!RuntimeServices.ToBool(achievement)) {
				return false;
			}
			System.Collections.Hashtable vars = (System.Collections.Hashtable) achievement["vars"];
			if (!RuntimeServices.EqualityOperator(vars[key], value)) {
				object diff = RuntimeServices.InvokeBinaryOperator("op_Subtraction", value, vars[key]);
				WriteAchievementVar(key, value);
				vars[key] = value;
				achievement["step"] = RuntimeServices.InvokeBinaryOperator("op_Addition", achievement["step"], diff);
				int complete = IsComplete(name);
				achievement["done"] = complete;
				if (complete != 0) {
					UpdateCompletedAchievements();
				}
				// Saved under the achievement name, which equals its "pref" key, so
				// ReadAchievementSet reads it back as the done flag.
				WriteAchievementVar(name, complete);
				NotifyOfProgress(achievement);
			}
			return false;
		}

	/// <summary>
	/// Returns 1 only when no variable equals 0; a single unset flag gives 0, and so does an
	/// unknown name.
	/// </summary>
	public int IsComplete(object name)
		{
			int done = 1;
			object achievement = index[name];
			if (object.Equals(achievement, null)) {
				return 0;
			}
			object metaVar;
			System.Collections.IEnumerator enumerator;
			{
				enumerator =
					UnityRuntimeServices.GetEnumerator(
						((System.Collections.Hashtable) achievement)["vars"]);
				while (enumerator.MoveNext()) {
					metaVar = enumerator.Current;
					if (RuntimeServices.EqualityOperator(
						RuntimeServices.GetProperty(metaVar, "val"), 0)) {
						done = 0;
					}
				}
			}
			return done;
		}

	/// <summary>
	/// The queue holds the achievement tables themselves, so a notification shown later reflects
	/// their state at display time. It plays the clip through the attached AudioSource and records
	/// the start time for OnGUI.
	/// </summary>
	public void NotifyOfProgress(object achievement)
		{
			if (object.Equals(achievement, null)) {
				return;
			}
			if (show_notification) {
				notification_queue.Push(achievement);
			} else {
				System.Collections.Hashtable entry = (System.Collections.Hashtable) achievement;
				msg = entry["name"] + ":\n";
				if (RuntimeServices.ToBool(entry["done"])) {
					msg = msg + "Badge Unlocked";
				} else {
					msg = msg + entry["step"] + entry["steps"];
				}
				t = UnityEngine.Time.time;
				badge_art = (UnityEngine.Texture) entry["icon"];
				audio.PlayOneShot(sound_effect);
				show_notification = true;
			}
		}

	public void OnGUI()
		{
			if (okToShow) {
				if (show_notification) {
					UnityEngine.GUI.skin = badge_notification_skin;
					UnityEngine.GUI.Box(new UnityEngine.Rect(box_x, box_y, box_w, box_h), msg);
					UnityEngine.GUI.Box(new UnityEngine.Rect(art_x, art_y, art_w, art_h), badge_art);
					// show_notification is cleared before dequeuing, so NotifyOfProgress shows the
					// next entry instead of queuing it again. This check sits inside the okToShow
					// test, so the queue does not advance while hidden, yet time spent hidden
					// still counts toward the three seconds.
					if (UnityEngine.Time.time - t > alert_duration) {
						show_notification = false;
						if (notification_queue.length > 0) {
							NotifyOfProgress(notification_queue.Shift());
						}
					}
				}
			}
		}

	/// <summary>
	/// Reads uname from the User component before loading, since every PlayerPrefs key depends on
	/// it, and copies the inspector icons into the tables.
	/// </summary>
	public void Start()
		{
			uname = (string) RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.Invoke(GetComponent("User"), "Username", new object[]{}, typeof(UnityEngine.MonoBehaviour)), typeof(string));
			
			all_levels["icon"] = all_levels_icon;
			one_of_each_tool["icon"] = one_of_each_tool_icon;
			visit_all_modules["icon"] = visit_all_modules_icon;
			badge_notification_skin = (UnityEngine.GUISkin) Resources.Load("BadgeNotification");
			var EVA_num = UnityScript.Lang.UnityRuntimeServices.Invoke(GetComponent(typeof(LevelInfo)), "GetEVANumber", new object[]{}, typeof(UnityEngine.MonoBehaviour));
			// When the level reports EVA number 6, the box moves to 10, 350 and the art follows at
			// 10 + 180 + 5 = 195.
			if (RuntimeServices.EqualityOperator(EVA_num, 6)) {
				box_x = 10;
				box_y = 350;
				art_x = box_x + box_w + 5;
				art_y = box_y;
			}
			ReadAchievementSet();
			UpdateCompletedAchievements();
		}

	/// <summary>
	/// Builds one block per achievement in array order: the upper-cased name, the description and a
	/// checklist from GetAchievementProgress, separated by blank lines.
	/// </summary>
	public string GetDetail()
		{
			string detail = "";
			string vars_progress;
			int i = 0;
			while (i < achievements.Length) {
				vars_progress = GetAchievementProgress(achievements[i]);
				detail = detail + "\n\n"
							+ RuntimeServices.Invoke(achievements[i]["name"], "ToUpper", new object[]{})
							+ "\n\n"
							+ achievements[i]["desc"]
							+ "\n\n"
							+ vars_progress;
				i++;
			}
			return detail;
		}

	private string GetAchievementProgress(object a)
		{
			string progress = "";
			if (object.Equals(a, all_levels)) {
				System.Collections.Hashtable vars = (System.Collections.Hashtable) ((System.Collections.Hashtable) a)["vars"];
				// The checklist order and mission labels do not follow the variable numbering;
				// Mission 1, for example, shows EVA7Complete.
				progress =
				IntToCheckboxString(vars["EVA7Complete"]) + "Mission 1\n" +
				IntToCheckboxString(vars["EVA3Complete"]) + "Mission 2\n" +
				IntToCheckboxString(vars["EVA2Complete"]) + "Mission 3\n" +
				IntToCheckboxString(vars["EVA4Complete"]) + "Mission 4\n" +
				IntToCheckboxString(vars["EVA5Complete"]) + "Mission 5\n" +
				IntToCheckboxString(vars["EVA1Complete"]) + "Mission 6\n" +
				IntToCheckboxString(vars["EVA6Complete"]) + "Mission 7";
			} else if (object.Equals(a, one_of_each_tool)) {
				System.Collections.Hashtable vars = (System.Collections.Hashtable) ((System.Collections.Hashtable) a)["vars"];
				progress =
				IntToCheckboxString(vars["gotGreaseGun"]) + "Grease Gun\n" +
				IntToCheckboxString(vars["gotRatchet"]) + "Ratchet\n" +
				IntToCheckboxString(vars["gotHammer"]) + "Hammer\n" +
				IntToCheckboxString(vars["gotWrench"]) + "Wrench\n" +
				IntToCheckboxString(vars["gotHelmet"]) + "Helmet\n" +
				IntToCheckboxString(vars["gotTether"]) + "Tether\n" +
				IntToCheckboxString(vars["gotIRCamera"]) + "IR Camera\n" +
				IntToCheckboxString(vars["gotPGT"]) + "Pistol Grip Tool\n" +
				IntToCheckboxString(vars["gotScanTool"]) + "Multimeter\n" +
				IntToCheckboxString(vars["gotCommTool"]) + "Communication Tool";
			} else if (object.Equals(a, visit_all_modules)) {
				System.Collections.Hashtable vars = (System.Collections.Hashtable) ((System.Collections.Hashtable) a)["vars"];
				progress =
				IntToCheckboxString(vars["unityInfo"]) + "Unity Node 1\n" +
				IntToCheckboxString(vars["questInfo"]) + "Quest Joint Airlock\n" +
				IntToCheckboxString(vars["destinyInfo"]) + "U.S. Destiny Laboratory\n" +
				IntToCheckboxString(vars["tranquilityInfo"]) + "Tranquility Node 3\n" +
				IntToCheckboxString(vars["cupolaInfo"]) + "Cupola Module\n" +
				IntToCheckboxString(vars["harmonyInfo"]) + "Harmony Node 2\n" +
				IntToCheckboxString(vars["columbusInfo"]) + "Columbus Module\n" +
				IntToCheckboxString(vars["jemInfo"]) + "Kibo Japanese Experiment Module\n" +
				IntToCheckboxString(vars["zaryaInfo"]) + "Zarya Module\n" +
				IntToCheckboxString(vars["zvezdaInfo"]) + "Zvezda Service Module\n" +
				IntToCheckboxString(vars["mplmInfo"]) + "Multi-Purpose Logistics Module\n" +
				IntToCheckboxString(vars["p1Info"]) + "P1 Truss\n" +
				IntToCheckboxString(vars["p3p4Info"]) + "P3/P4 Truss\n" +
				IntToCheckboxString(vars["p5Info"]) + "P5 Truss\n" +
				IntToCheckboxString(vars["p6Info"]) + "P6 Truss\n" +
				IntToCheckboxString(vars["s0Info"]) + "S0 Truss\n" +
				IntToCheckboxString(vars["s1Info"]) + "S1 Truss\n" +
				IntToCheckboxString(vars["s3s4Info"]) + "S3/S4 Truss\n" +
				IntToCheckboxString(vars["s5Info"]) + "S5 Truss\n" +
				IntToCheckboxString(vars["s6Info"]) + "S6 Truss";
			}
			return progress;
		}

	/// <summary>
	/// Any value that converts to true, such as a nonzero int, shows a checked box, and the tab
	/// separates the box from its label.
	/// </summary>
	private string IntToCheckboxString(object i)
		{
			if (RuntimeServices.ToBool(i)) {
				return "[X]\t";
			} else {
				return "[  ]\t";
			}
		}

	/// <summary>
	/// Reads the user name again and reloads everything, for when the user changes after Start.
	/// </summary>
	public void Synchronize()
		{
			uname = (string) RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.Invoke(GetComponent("User"), "Username", new object[]{}, typeof(UnityEngine.MonoBehaviour)), typeof(string));
			ReadAchievementSet();
			UpdateCompletedAchievements();
		}

	/// <summary>
	/// b must hold a boxed bool for the unboxing to succeed.
	/// </summary>
	public void SetOkToShow(object b)
		{
			okToShow = RuntimeServices.UnboxBoolean(b);
		}

	/// <summary>
	/// Draws with GUI.Label, so it has to run during a GUI pass. Each unlocked badge takes a
	/// 35-pixel row starting at badge_y 350, with the icon at the left and the name 35 pixels right
	/// and 5 down, so the second badge sits at y 385.
	/// </summary>
	public void DisplayBadges()
		{
			if (completed_achievements.length == 0) {
				UnityEngine.GUI.Label(new UnityEngine.Rect(25, 315, 200, 50), "BADGES"
							+ "\n\n"
							+ "You have not unlocked any badges");
			} else {
				UnityEngine.GUI.Label(new UnityEngine.Rect(25, 315, 100, 35), "BADGES");
				for (int a = 0; a < completed_achievements.length; a++) {
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{
								new UnityEngine.Rect(badge_x, badge_y + a * 35, badge_w, badge_h),
								((System.Collections.Hashtable) completed_achievements[a])["icon"]}, typeof(UnityEngine.MonoBehaviour));
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{
								new UnityEngine.Rect(badge_x + 35,
									badge_y + 5 + a * 35,
									120,
									badge_h),
								((System.Collections.Hashtable) completed_achievements[a])["name"]}, typeof(UnityEngine.MonoBehaviour));
				}
			}
		}
	}
