using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A challenge of the story, kept as an asset: complete when all its bool state variables are set.
/// Its prerequisites are the challenges that lead to it.
/// </summary>
public class ChallengeNode : ScriptableObject
{
	[SerializeField]
	protected string m_location;
	// Comma-separated bool state variables.
	[SerializeField]
	protected string m_vars;
	// Comma-separated names of the challenges that it leads to.
	[SerializeField]
	protected string m_children;

	protected List<ChallengeNode> m_childNodes = new List<ChallengeNode>();
	protected List<ChallengeNode> m_prerequisites = new List<ChallengeNode>();

	public string Name
	{
		get
		{
			return name;
		}
	}

	// The scene it takes place in, or null.
	public string Location
	{
		get
		{
			return string.IsNullOrEmpty(m_location) ? null : m_location;
		}
	}

	public List<string> Vars
	{
		get
		{
			return SplitList(m_vars);
		}
	}

	public List<string> ChildNames
	{
		get
		{
			return SplitList(m_children);
		}
	}

	public List<ChallengeNode> Children
	{
		get
		{
			return m_childNodes;
		}
	}

	public List<ChallengeNode> Prerequisites
	{
		get
		{
			return m_prerequisites;
		}
	}

	public bool Complete
	{
		get
		{
			return Vars.TrueForAll(StateManager.GetBool);
		}
	}

	public bool PrerequisitesComplete()
	{
		return m_prerequisites.TrueForAll(delegate(ChallengeNode prerequisite) { return prerequisite.Complete; });
	}

	public void ForceComplete()
	{
		foreach(string variable in Vars)
		{
			StateManager.Set(variable, true);
		}
	}

	private static List<string> SplitList(string list)
	{
		return new List<string>(list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
	}
}
