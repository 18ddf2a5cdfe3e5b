using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The story's challenges as a graph, from Resources/Challenges: an asset a challenge, each naming
/// the challenges that it leads to.
/// </summary>
public class ChallengeGraph
{
	protected const string kChallengesFolder = "Challenges/";
	protected const string kRootChallenge = "Dolphin Medallion";

	private static ChallengeNode s_root;
	private static Dictionary<string, ChallengeNode> s_nodes = new Dictionary<string, ChallengeNode>();

	public static ChallengeNode Root
	{
		get
		{
			if(s_root == null)
			{
				s_nodes.Clear();
				s_root = Load(kRootChallenge);
			}
			return s_root;
		}
	}

	// A challenge reached by more than one path is loaded once.
	private static ChallengeNode Load(string name)
	{
		ChallengeNode node;
		if(!s_nodes.TryGetValue(name, out node))
		{
			node = (ChallengeNode)Resources.Load(kChallengesFolder + name, typeof(ChallengeNode));
			s_nodes[name] = node;
			foreach(string childName in node.ChildNames)
			{
				ChallengeNode child = Load(childName);
				node.Children.Add(child);
				child.Prerequisites.Add(node);
			}
		}
		return node;
	}
}
