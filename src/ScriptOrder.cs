using System;

// The order in which the engine starts and updates a script: lower first.
public class ScriptOrder : Attribute
{
	public int order;

	public ScriptOrder(int order)
	{
		this.order = order;
	}
}
