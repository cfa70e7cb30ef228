using System;
using System.Collections.Generic;

/// <summary>
/// Named values handed to a panel by UIManager.ShowPanel, for example "Tab" or "MinigameID".
/// Contexts are pooled: take one with Get inside a using block; Dispose clears it and puts it back.
/// </summary>
public class Context : IDisposable
{
	private static Stack<Context> pool = new Stack<Context>();

	private Dictionary<string, object> values = new Dictionary<string, object>();

	public static Context Get()
	{
		return (pool.Count > 0) ? pool.Pop() : new Context();
	}

	/// <summary>
	/// Reading a name that was never set throws, as the panels expect every value they read.
	/// </summary>
	public object this[string key]
	{
		get { return values[key]; }
		set { values[key] = value; }
	}

	public void Dispose()
	{
		values.Clear();
		pool.Push(this);
	}
}
