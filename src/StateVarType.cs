/// <summary>
/// The types a state variable can have.
/// </summary>
public enum StateVarType
{
	Bool,
	Int,
	String,
}
