using UnityEngine;

/// <summary>
/// A build option kept in an asset, such as the full version; false unless the asset says otherwise.
/// </summary>
public class OptionBool : ScriptableObject
{
	[SerializeField]
	protected bool m_value;

	public bool Value
	{
		get
		{
			return m_value;
		}
	}
}
