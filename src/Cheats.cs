/*
 * Runs a debug cheat panel. Typing C, H, E, A, T in order turns on the keyboard cheats, and a
 * three-finger gesture opens the panel whether or not they are on. OnGUI draws the main panel at
 * top right, plus one sub-view chosen by m_guiState at top left: a filterable state-variable
 * editor, a loader and saver for .dmp state dumps, a node teleporter, or a challenge-graph
 * browser. Showing and hiding the panel change a SkippableLockout count, so the two calls must
 * stay paired.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Pairs a state variable's name with its storage type, so the editor knows which getter and which
/// control to use.
/// </summary>
public struct TypedStateVar
{
	public StateVarType type;
	public string varName;
	
	public TypedStateVar(string varName, StateVarType type)
	{
		this.varName = varName;
		this.type = type;
	}

}

public class Cheats : MonoBehaviour {
	
	/// <summary>
	/// Static and shared by every instance; nothing in this class sets it back to false.
	/// </summary>
	public static bool m_cheatsEnabled = false;
	/// <summary>
	/// Also static; true exactly while this class holds one SkippableLockout.
	/// </summary>
	public static bool m_showCheatPanel = false;

	// Filter for the state editor
	protected string m_varFilter = string.Empty;
	protected Vector2 m_stateViewerScrollPos;
	
	protected Vector2 m_stateLoaderScrollPos;
	protected string m_dumpName = string.Empty;
	
	protected bool m_autoTeleport = true;
	
	protected string m_nodeName = string.Empty;
	
	protected Vector2 m_dagMasterScrollPos;
	protected string m_dagName = string.Empty;
	protected string m_dagLoc = string.Empty;
	protected string m_dagVar = string.Empty;
	
	protected List<TypedStateVar> m_stateVarList;
	protected string[] m_stateDumps;
	
	// Used to activate the cheat code
	protected int m_cheatCodeState = 0;
	// Used to follow the three-finger gesture
	protected int m_cheatGestureState = 0;
	
	protected bool m_alwaysFullHints = false;
	
	/// <summary>
	/// Recorded when the gesture arms: the midpoint of the first two touches and the position of
	/// the third.
	/// </summary>
	protected Vector2 m_cheatPointA;
	protected Vector2 m_cheatPointB;
	
	/// <summary>
	/// Selects which sub-view OnGUI draws next to the main panel; NONE draws only the panel.
	/// </summary>
	protected enum CheatGUIState
	{
		NONE,
		STATE_EDITOR,
		STATE_LOADER,
		TELEPORTER,
		DAGMASTER,
	}
	
	protected CheatGUIState m_guiState;
	
	protected void Awake()
	{
	}
	
	protected void Update () {
		
		// Only poll keys if we havent activated cheats
		if(m_cheatsEnabled == false)
		{
			// Each letter moves the state on by one, but only from the state just before it.
			if(Input.GetKeyDown (KeyCode.C) && m_cheatCodeState == 0)
			{
				m_cheatCodeState = 1;
			}
			else if(Input.GetKeyDown (KeyCode.H) && m_cheatCodeState == 1)
			{
				m_cheatCodeState = 2;
			}
			else if(Input.GetKeyDown (KeyCode.E) && m_cheatCodeState == 2)
			{
				m_cheatCodeState = 3;
			}
			else if(Input.GetKeyDown (KeyCode.A) && m_cheatCodeState == 3)
			{
				m_cheatCodeState = 4;
			}
			else if(Input.GetKeyDown (KeyCode.T) && m_cheatCodeState == 4)
			{
				Debug.Log("Cheats Enabled. Your score will not be saved.");
				m_cheatsEnabled = true;
			}
			else if(Input.anyKeyDown == true && m_cheatCodeState > 0)
			{
				// Any other key, including C partway through, drops the state to 0 rather than to
				// 1. For example, C, H, C, H, E, A, T leaves the state at 0 after the second C,
				// and the rest of the keys do nothing.
				m_cheatCodeState = 0;
			}
		}
		
		Touch[] touches = Input.touches;
		// Any touch count other than exactly three cancels the gesture, so lifting one finger
		// starts it over.
		if(touches.Length != 3)
		{
			// Reset our gesture!
			m_cheatGestureState = 0;
		}
		else
		{
			if(m_cheatGestureState == 0)
			{
				// Example: touches at (0,0) and (20,0) give a midpoint of (10,0); a third touch at
				// (10,150) is 150 away, which arms the gesture.
				m_cheatPointA = (touches[0].position + touches[1].position)/2;
				m_cheatPointB = touches[2].position;
				if(Vector2.Distance(m_cheatPointA,m_cheatPointB) >= 100)
				{
					m_cheatGestureState = 1;
				}
			}
			else if(m_cheatGestureState == 1)
			{
				Vector2 curA = (touches[0].position + touches[1].position)/2;
				Vector2 curB = touches[2].position;
				Vector2 vectorBase = m_cheatPointB - m_cheatPointA;
				Vector2 vectorCur = curB - curA;
				
				// The midpoint-to-third-touch vector must keep at least 85% of its starting length
				// and turn to within 20 degrees of the opposite direction. From a base of (0,150),
				// a current vector of (0,-140) passes: its length is at least 127.5 and the angle
				// is 180.
				if(vectorCur.magnitude >= vectorBase.magnitude * 0.85f && Vector2.Angle(vectorBase,vectorCur) >= 160.0f)
				{
					// A panel already open is not shown again, which would add a second lockout.
					if(m_showCheatPanel == false)
					{
						ShowCheatPanel();
					}
					// State 2 holds until the touch count changes, so one gesture opens the panel
					// at most once.
					m_cheatGestureState = 2;
				}
			}
		}

		// Unlike the gesture, these keys act only after the typed code.
		if(m_cheatsEnabled && Input.GetKeyDown(KeyCode.Alpha1)) 
		{
			GetAllHiddenObjects();
			PlaceAllDetails();
		}
		if(m_cheatsEnabled && Input.GetKeyDown(KeyCode.Alpha2)) 
		{
			RefillHint();
		}
		// Toggling goes through Show and Hide, so each lockout that is added is later removed.
		if(m_cheatsEnabled && Input.GetKeyDown(KeyCode.BackQuote))
		{			
			if(m_showCheatPanel == true)
			{
				HideCheatPanel();
			}
			else
			{
				ShowCheatPanel();
			}
		}
		
		// Applied every frame while the toggle is on, so the meter is refilled and the active
		// puzzle's Cheat is called once per frame.
		if(m_alwaysFullHints)
		{
			HintStatus.Fullness = 1.0f;
			if(Puzzle.m_activePuzzle != null)
			{
				Puzzle.m_activePuzzle.Cheat();
			}
		}
	}
	
	/// <summary>
	/// Each call adds one lockout and HideCheatPanel removes one, so the two must alternate.
	/// </summary>
	protected void ShowCheatPanel()
	{
		m_showCheatPanel = true;
		SkippableLockout.Add();
	}
	
	protected void HideCheatPanel()
	{
		m_showCheatPanel = false;
		SkippableLockout.Subtract();
	}
	
	protected void OnGUI()
	{
		if(m_showCheatPanel == true)
		{
			// The main panel is a 240-pixel square anchored to the top-right corner.
			GUILayout.BeginArea(new Rect(Screen.width - 240, 0, 240, 240));
			GUILayout.BeginVertical(GUI.skin.box);
			
			if(GUILayout.Button("Get all hidden objects", GUILayout.Height (24)))
			{
				GetAllHiddenObjects();
			}
			if(GUILayout.Button("Refill hint meter", GUILayout.Height (24)))
			{
				RefillHint();
			}
			m_alwaysFullHints = GUILayout.Toggle(m_alwaysFullHints,"Keep hint meter full", GUILayout.Height (24));
			if(GUILayout.Button("State Editor", GUILayout.Height (24)))
			{
				// Pressing the button of the open sub-view closes it, and pressing another
				// switches to that one.
				if(m_guiState == CheatGUIState.STATE_EDITOR)
				{
					m_guiState = CheatGUIState.NONE;
				}
				else
				{
					m_guiState = CheatGUIState.STATE_EDITOR;
					// The list is a snapshot taken only on opening; variables added later appear
					// only after the view is reopened.
					RefreshStateVarList();
				}
			}
			
			if(GUILayout.Button("State Loader", GUILayout.Height (24)))
			{
				if(m_guiState == CheatGUIState.STATE_LOADER)
				{
					m_guiState = CheatGUIState.NONE;
				}
				else
				{
					m_guiState = CheatGUIState.STATE_LOADER;
					RefreshStateLoader();
					
				}
			}
			
			if(GUILayout.Button("Teleporter", GUILayout.Height (24)))
			{
				if(m_guiState == CheatGUIState.TELEPORTER)
				{
					m_guiState = CheatGUIState.NONE;
				}
				else
				{
					m_guiState = CheatGUIState.TELEPORTER;
				}
			}
			
			if(GUILayout.Button("DAGMaster", GUILayout.Height (24)))
			{
				if(m_guiState == CheatGUIState.DAGMASTER)
				{
					m_guiState = CheatGUIState.NONE;
				}
				else
				{
					m_guiState = CheatGUIState.DAGMASTER;
				}
			}
			
			if(GUILayout.Button("Reload Translations"))
			{
				LocalText.RequestReload();
			}
			
			if(GUILayout.Button("Close Panel", GUILayout.Height (24)))
			{
				HideCheatPanel();
			}
			
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
		
		// m_guiState keeps its value while the panel is hidden, so reopening the panel shows the
		// last sub-view again without refreshing it.
		if(m_showCheatPanel == true && m_guiState == CheatGUIState.STATE_EDITOR)
		{
			GUILayout.BeginArea(new Rect(0, 0, 400, 600));
			GUILayout.BeginVertical(GUI.skin.box);
			
			m_stateViewerScrollPos = GUILayout.BeginScrollView(m_stateViewerScrollPos);
			
			if(StateManager.Loaded == false)
			{
				GUILayout.Label ("State Manager Not Loaded");
			}
			else
			{
				GUILayout.BeginHorizontal();
				
				GUILayout.Label("Filter:");
				m_varFilter = GUILayout.TextField(m_varFilter, GUILayout.MinWidth (200));
				GUILayout.FlexibleSpace();
				
				GUILayout.EndHorizontal();
				
				int hidden = 0;
				foreach(TypedStateVar tvar in m_stateVarList)
				{
					// The match is a case-insensitive substring test, so an empty filter shows
					// every variable.
					if(tvar.varName.ToLower().Contains(m_varFilter.ToLower()) == false)
					{
						hidden++;
						continue;
					}
					
					GUILayout.BeginHorizontal();
					GUILayout.Label(tvar.varName);
					GUILayout.FlexibleSpace();
					
					switch(tvar.type)
					{
					case StateVarType.Bool:
						bool oldBool = StateManager.GetBool(tvar.varName);
						bool nowBool = GUILayout.Toggle(oldBool, string.Empty);
						// Each control writes back only when its value differs from the stored
						// one, so simply drawing the editor never changes state.
						if(nowBool != oldBool)
						{
							StateManager.Set(tvar.varName, nowBool);
						}
						break;
					case StateVarType.Int:
						int oldInt = StateManager.GetInt(tvar.varName);
						string nowInt = GUILayout.TextField(oldInt.ToString(), GUILayout.MinWidth(100));
						int intToSet = oldInt;	// Naughty	:)
						// Text that fails to parse, such as "12a", is not stored, and because the
						// field is rebuilt from the stored value, the typed text reverts on the
						// next draw.
						if(int.TryParse(nowInt, out intToSet) && intToSet != oldInt)
						{
							StateManager.Set(tvar.varName, intToSet);
						}
						break;
					case StateVarType.String:
						string oldString = StateManager.GetString(tvar.varName);
						string nowString = GUILayout.TextField(oldString, GUILayout.MinWidth(100));
						if(nowString != oldString)
						{
							// String edits are stored on every keystroke.
							StateManager.Set(tvar.varName, nowString);
						}
						break;
					}
					
					GUILayout.EndHorizontal();
				}
				
				if(hidden > 0)
				{
					GUILayout.Label(hidden + " filtered variables");
				}
				
			}
			
			GUILayout.EndScrollView();
				
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}

		if(m_showCheatPanel == true && m_guiState == CheatGUIState.STATE_LOADER)
		{
			GUILayout.BeginArea(new Rect(0, 0, 400, 300));
			GUILayout.BeginVertical(GUI.skin.box);
			
			m_stateLoaderScrollPos = GUILayout.BeginScrollView(m_stateLoaderScrollPos);
			
			foreach(string dump in m_stateDumps)
			{
				GUILayout.BeginHorizontal();
				
				// Entries are full paths from Directory.GetFiles; the button shows only the file
				// name.
				FileInfo info = new FileInfo(dump);
				if(GUILayout.Button(info.Name))
				{
					StateManager.LoadStateArray(File.ReadAllLines(dump));
					Debug.Log("Loaded State Array: " + info.Name);
										
					if(m_autoTeleport)
					{
						// After loading, this jumps to the location recorded in the loaded state.
						Node.LoadNode(StateManager.GetString("profile_currentLocation"));
					}
				}
				if(GUILayout.Button("Del", GUILayout.Width(36)))
				{
					Debug.Log("Deleting State Array: " + info.Name);
					File.Delete(dump);
					// The loop keeps walking the array it started with; the new list appears from
					// the next OnGUI call.
					RefreshStateLoader();
				}

				GUILayout.EndHorizontal();
				
			}
				
			GUILayout.EndScrollView();

			GUILayout.BeginHorizontal();
				
			m_dumpName = GUILayout.TextField(m_dumpName);
			if(GUILayout.Button("Save"))
			{
				try
				{
					// Each save writes one line per state entry. The text field then shows SAVED
					// or FAILED as status, and any exception from the write is caught.
					File.WriteAllLines(Paths.GameAppDataPath + m_dumpName + ".dmp", StateManager.GetStateArray ());
					m_dumpName = "SAVED";
					RefreshStateLoader();
				}
				catch
				{
					m_dumpName = "FAILED";
				}
			}
				
			GUILayout.EndHorizontal();
				
			m_autoTeleport = GUILayout.Toggle(m_autoTeleport, "Auto-Teleport on Load");
				
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}

		
		if(m_showCheatPanel == true && m_guiState == CheatGUIState.TELEPORTER)
		{
			GUILayout.BeginArea(new Rect(0, 0, 300, 100));
			GUILayout.BeginVertical(GUI.skin.box);
			
			m_nodeName = GUILayout.TextField(m_nodeName);
			if(GUILayout.Button("Load Node"))
			{
				Node.LoadNode(m_nodeName);
			}
			
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
		
		if(m_showCheatPanel == true && m_guiState == CheatGUIState.DAGMASTER)
		{
			GUILayout.BeginArea(new Rect(0, 0, 400, 600));
			GUILayout.BeginVertical(GUI.skin.box);
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Name Filter");
			m_dagName = GUILayout.TextField(m_dagName);
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Variable Filter");
			m_dagVar = GUILayout.TextField(m_dagVar);
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Location Filter");
			m_dagLoc = GUILayout.TextField(m_dagLoc);
			if(GUILayout.Button("HERE"))
			{
				m_dagLoc = Node.CurrentNode.NodeName;
			}
			GUILayout.EndHorizontal();
			
			// Walks the challenge graph breadth-first from the root on every OnGUI call;
			// alreadyPassed keeps a node reachable through several parents from being drawn twice.
			int hidden = 0;
			
			List<ChallengeNode> nodes = new List<ChallengeNode>();
			List<ChallengeNode> alreadyPassed = new List<ChallengeNode>();
			
			nodes.Add(ChallengeGraph.Root);
			
			m_dagMasterScrollPos = GUILayout.BeginScrollView(m_dagMasterScrollPos);
			while(nodes.Count > 0)
			{
				ChallengeNode node = nodes[0];
				nodes.RemoveAt(0);
				
				if(alreadyPassed.Contains(node))
				{
					// DO nothing!
				}
				else
				{
					alreadyPassed.Add(node);
					// Children are queued even when the node itself is filtered out, so matching
					// descendants still appear.
					nodes.AddRange(node.Children);
					
					// Complete nodes are drawn green, and nodes whose prerequisites are complete
					// are drawn yellow.
					if(node.Complete)
					{
						GUI.color = Color.green;
					}
					else if(node.PrerequisitesComplete())
					{
						GUI.color = new Color(1, 1, 0);
					}
					
					// All filters are case-insensitive substrings. A non-empty location filter
					// hides nodes with no location, and the variable filter needs at least one of
					// the node's vars to match.
					bool filterEat = false;
					if(node.Name.ToLower().Contains(m_dagName.ToLower()) == false)
					{
						filterEat = true;
					}
					else if(node.Location == null && m_dagLoc.Length > 0)
					{
						filterEat = true;
					}
					else if(node.Location != null && node.Location.ToLower().Contains(m_dagLoc.ToLower()) == false)
					{
						filterEat = true;
					}
					else if(m_dagVar.Length > 0 && node.Vars.Exists
					        (
						s =>
						{
							return s.ToLower().Contains(m_dagVar.ToLower());
						}
					)
						== false)
					{
						filterEat = true;
					}
		        	
					if(filterEat)
					{
						hidden++;
					}
					else if(GUILayout.Button(node.Name))
					{
						// Clicking an incomplete node completes it if its prerequisites are done;
						// otherwise it completes only its direct prerequisites, so a deep node
						// takes one click per level.
						if(node.Complete == false)
						{
							if(node.PrerequisitesComplete())
							{
								node.ForceComplete();
							}
							else
							{
								foreach(ChallengeNode prerequisite in node.Prerequisites)
								{
									prerequisite.ForceComplete();
								}
							}
						}
					}
					
					// The colour is reset after each node so it does not carry over to the next
					// one.
					GUI.color = Color.white;
				}
			}
			GUILayout.EndScrollView();
			
			if(hidden > 0)
			{
				GUILayout.Label(hidden + " filtered challenges");
			}
			
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}
	
	// Creates m_stateVarList, a list of all take state variables in the state manager
	protected void RefreshStateVarList()
	{
		// Build the State Var list
		m_stateVarList = new List<TypedStateVar>();
		
		// If state is not loaded, the list stays empty rather than null, so the editor loop still
		// runs.
		if(StateManager.Loaded == false)
		{
			return;
		}
		
		foreach(string boolString in StateManager.GetBoolKeys())
		{
			m_stateVarList.Add(new TypedStateVar(boolString, StateVarType.Bool));
		}
		
		foreach(string intString in StateManager.GetIntKeys())
		{
			m_stateVarList.Add(new TypedStateVar(intString, StateVarType.Int));
		}

		foreach(string stringString in StateManager.GetStringKeys())
		{
			m_stateVarList.Add(new TypedStateVar(stringString, StateVarType.String));
		}
		
		// Sorted by name with string.CompareTo, which compares by culture, so bool, int and string
		// variables are interleaved.
		m_stateVarList.Sort
		(
			delegate(TypedStateVar x, TypedStateVar y)
			{
        		return x.varName.CompareTo(y.varName);
    		}
		);
	}
	
	// Updates the list of existing state dumps
	protected void RefreshStateLoader()
	{
		// Searches only the top level of GameAppDataPath.
		m_stateDumps = Directory.GetFiles(Paths.GameAppDataPath, "*.dmp");	
	}
	
	protected void GetAllHiddenObjects()
	{
		Debug.Log("Cheated: Getting all hidden objects");
		
		// Outside a hidden-object scene this only logs.
		if(HiddenObjectScene.InHiddenObjectScene())
		{
			HiddenObjectScene.GetAllObjects();
		}
	}	

	protected void PlaceAllDetails()
	{
		Debug.Log("Cheated: Placing all details");
		
		if(DetailPlacementScene.InDetailPlacementScene())
		{
			DetailPlacementScene.PlaceAllDetails();
		}
	}	
	
	protected void RefillHint()
	{
		Debug.Log("Cheated: Refilling Hint Meter");
		
		HintStatus.Fullness = 1.0f;
		if(Puzzle.m_activePuzzle != null)
		{
			Puzzle.m_activePuzzle.Cheat();
		}
	}
}
