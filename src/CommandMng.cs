using System;
using System.Collections.Generic;

/// <summary>
/// Commands queued for one AI (from other systems or the network) and run on the AI's own update,
/// one Tick per frame, in the order they came.
/// </summary>
public class CommandMng
{
	private readonly AI ai;
	private readonly Queue<Action<AI>> commands = new Queue<Action<AI>>();

	public CommandMng(AI ai)
	{
		this.ai = ai;
	}

	public void Add(Action<AI> command)
	{
		if (command != null)
		{
			commands.Enqueue(command);
		}
	}

	/// <summary>
	/// Runs the commands queued before this frame; ones added while running wait for the next.
	/// </summary>
	public void Tick()
	{
		int count = commands.Count;
		for (int i = 0; i < count; i++)
		{
			commands.Dequeue()(ai);
		}
	}
}
